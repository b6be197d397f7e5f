// The missing parts of the untyped statements of UtyStmts: the UtyStmt cases (48, tags as GetHashCode and
// StmtTagEquals number them), the action union UtyAction, the proof goals UtyProofGoal, the observer/driver
// record UtyDeclStmt and the parsed module UtyQModule that Parser.QrzModule returns.
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Declarations;
using static Cyvenia.Core.Specifications;

namespace Cyvenia.Quartz
{
  public static partial class UtyStmts
  {
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class UtyStmt
    {
      /// <summary>
      /// Case numbers for the statement union. Each number must equal the value its case class
      /// passes to the base constructor and the index in its UnionCase attribute. The Is
      /// properties, CompareTo and Equals all switch on the stored tag and then cast to the
      /// matching subclass, so a mismatch would make those casts throw. The numbers also set the
      /// order between different cases, because CompareTo puts the lower tag first. Renumbering a
      /// case therefore reorders any sorted collection of statements.
      /// </summary>
      public static class Tags
      {
        public const int UtyNothing = 0;
        public const int UtyAction = 1;
        public const int UtyPause = 2;
        public const int UtyConditional = 3;
        /// <summary>
        /// Tags 4, 5, 6, 17 and 31 to 39 all carry the same (int, statement, statement) payload.
        /// Between two of them, only the tag decides order and equality.
        /// </summary>
        public const int UtySequence = 4;
        public const int UtySyncParOr = 5;
        public const int UtySyncParAnd = 6;
        public const int UtyDoWhile = 7;
        public const int UtyWhileDo = 8;
        public const int UtySuspend = 9;
        public const int UtySuspendW = 10;
        /// <summary>
        /// Tags 11 and 12 carry a QName ahead of the statement. The abort cases 13 to 16 keep the
        /// plain (int, statement, expression) shape of tag 9.
        /// </summary>
        public const int UtySuspendI = 11;
        public const int UtySuspendWI = 12;
        public const int UtyAbort = 13;
        public const int UtyAbortW = 14;
        public const int UtyAbortI = 15;
        public const int UtyAbortWI = 16;
        public const int UtyDuring = 17;
        public const int UtyLetDec = 18;
        public const int UtyLocDec = 19;
        public const int UtyModuleCall = 20;
        public const int UtyContFlow = 21;
        /// <summary>
        /// Tags 22 to 29 share one shape: an int, an inner triple of a QName and two expressions,
        /// and a statement. Tag 30 wraps the same inner triple with two QNames, an action list and
        /// an optional expression.
        /// </summary>
        public const int UtyGenSequence = 22;
        public const int UtyGenSyncParOr = 23;
        public const int UtyGenSyncParAnd = 24;
        public const int UtyGenAsyncParOr = 25;
        public const int UtyGenAsyncParAnd = 26;
        public const int UtyGenInterleaveOr = 27;
        public const int UtyGenInterleaveAnd = 28;
        public const int UtyGenChoice = 29;
        public const int UtyGenContFlow = 30;
        public const int UtyDuringF = 31;
        public const int UtyDuringI = 32;
        public const int UtyDuringIF = 33;
        public const int UtyCaseStmt = 34;
        public const int UtyAsyncParOr = 35;
        public const int UtyAsyncParAnd = 36;
        public const int UtyInterleaveOr = 37;
        public const int UtyInterleaveAnd = 38;
        public const int UtyChoice = 39;
        /// <summary>
        /// Tag 40 has the same (int, QName) payload as tag 2, so only the tag separates a halt from
        /// a pause.
        /// </summary>
        public const int UtyHalt = 40;
        public const int UtyLoop = 41;
        public const int UtyLoopEach = 42;
        public const int UtyEveryDo = 43;
        public const int UtyAwait = 44;
        public const int UtyAwaitI = 45;
        public const int UtyAlways = 46;
        public const int UtyAlwaysI = 47;
      }

      /// <summary>
      /// The case number, written once by the constructor and never changed afterwards. Every Is
      /// property and both switches below read it. A subclass passing a number other than its own
      /// would make those switches cast to the wrong class and throw InvalidCastException.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Internal, so statement objects can be created only from inside this assembly. Each case
      /// class calls this constructor with its own hard-coded tag.
      /// </summary>
      internal UtyStmt(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Factory for tag 0; attribute index 0 must stay equal to Tags.UtyNothing. The result is
      /// typed as the base class, so callers test IsUtyNothing (or the tag) before casting to reach
      /// Item.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static UtyStmt NewUtyNothing(int item) => new UtyNothing(item);
      /// <summary>
      /// Tests the stored tag rather than the runtime type, which keeps it consistent with the
      /// switches in CompareTo and Equals.
      /// </summary>
      public bool IsUtyNothing => _tag == 0;
      /// <summary>
      /// Factory for tag 1. The payload's second element is the top-level action union declared
      /// later in this file. Its type is spelled UtyStmts.UtyAction because, inside this class, the
      /// simple name UtyAction binds to the nested case class.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static UtyStmt NewUtyAction(Tuple<int, UtyStmts.UtyAction> item) => new UtyAction(item);
      public bool IsUtyAction => _tag == 1;
      /// <summary>
      /// Factory for tag 2, pairing an int with a QName. The caller builds the Tuple and it is
      /// stored as given.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      public static UtyStmt NewUtyPause(Tuple<int, QName> item) => new UtyPause(item);
      public bool IsUtyPause => _tag == 2;
      /// <summary>
      /// Factory for tag 3. It takes the four-part payload as a single Tuple, not as four
      /// arguments, and stores that Tuple unchanged.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      public static UtyStmt NewUtyConditional(Tuple<int, UtyExprs.UtyExpr, UtyStmt, UtyStmt> item) => new UtyConditional(item);

      /// <summary>
      /// Tag 0 case. Its payload is a bare int, the only statement case whose item is not a Tuple,
      /// so comparing two of them compares just that int.
      /// </summary>
      [Serializable]
      public class UtyNothing : UtyStmt
      {
        /// <summary>
        /// Hidden from debugger views; the public Item property exposes the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item;
        /// <summary>
        /// Passes 0, which matches Tags.UtyNothing and the case 0 branches that cast to this class.
        /// </summary>
        internal UtyNothing(int item) : base(0)
        {
          this.item = item;
        }
        /// <summary>
        /// Mapping attribute: the first number is the case index and the second is the field's
        /// position within that case. The case index must match the tag passed to the base
        /// constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public int Item => item;
      }

      /// <summary>
      /// Tag 1 case wrapping an (int, action) pair. Two of these compare by the int first and then
      /// by the action, whose own CompareTo orders actions by action tag before payload.
      /// </summary>
      [Serializable]
      public class UtyAction : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmts.UtyAction> item;
        /// <summary>
        /// Passes 1, matching Tags.UtyAction and the case 1 branches below.
        /// </summary>
        internal UtyAction(Tuple<int, UtyStmts.UtyAction> item) : base(1)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Tuple<int, UtyStmts.UtyAction> Item => item;
      }

      /// <summary>
      /// Tag 2 case with an (int, QName) payload. Two pauses compare by the int and, when the ints
      /// match, by the QName.
      /// </summary>
      [Serializable]
      public class UtyPause : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName> item;
        /// <summary>
        /// Passes 2; the case 2 branches of CompareTo and Equals cast to this class on that number.
        /// </summary>
        internal UtyPause(Tuple<int, QName> item) : base(2)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Tuple<int, QName> Item => item;
      }

      /// <summary>
      /// Tag 3 case: an int, an expression and two statements. Tuple comparison runs left to right.
      /// So when the int and expression are equal, the first statement decides the order, and the
      /// second is looked at only when the first statements also compare equal.
      /// </summary>
      [Serializable]
      public class UtyConditional : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyExprs.UtyExpr, UtyStmt, UtyStmt> item;
        /// <summary>
        /// Passes 3, matching Tags.UtyConditional; the payload is stored as the given Tuple.
        /// </summary>
        internal UtyConditional(Tuple<int, UtyExprs.UtyExpr, UtyStmt, UtyStmt> item) : base(3)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public Tuple<int, UtyExprs.UtyExpr, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 4 case holding an int and two statements. CompareTo orders by the int, then the first
      /// statement, then the second.
      /// </summary>
      [Serializable]
      public class UtySequence : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtySequence(Tuple<int, UtyStmt, UtyStmt> item) : base(4)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 5 case with the same payload shape as tag 4. A tag 4 and a tag 5 statement over
      /// identical payloads differ only by tag, and the tag check puts the tag 4 one first.
      /// </summary>
      [Serializable]
      public class UtySyncParOr : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtySyncParOr(Tuple<int, UtyStmt, UtyStmt> item) : base(5)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 6 case, the same shape as tags 4 and 5. Only the tag distinguishes the three.
      /// </summary>
      [Serializable]
      public class UtySyncParAnd : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtySyncParAnd(Tuple<int, UtyStmt, UtyStmt> item) : base(6)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 7 case. The statement comes before the expression, so comparison checks the statement
      /// before the expression.
      /// </summary>
      [Serializable]
      public class UtyDoWhile : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyExprs.UtyExpr> item;
        internal UtyDoWhile(Tuple<int, UtyStmt, UtyExprs.UtyExpr> item) : base(7)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public Tuple<int, UtyStmt, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 8 case. The expression comes before the statement, the reverse of tag 7, so here the
      /// expression decides the order first.
      /// </summary>
      [Serializable]
      public class UtyWhileDo : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyExprs.UtyExpr, UtyStmt> item;
        internal UtyWhileDo(Tuple<int, UtyExprs.UtyExpr, UtyStmt> item) : base(8)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        public Tuple<int, UtyExprs.UtyExpr, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 9 case of (int, statement, expression). Tags 10, 13, 14, 15 and 16 use exactly this
      /// shape, so equality among them depends on the tag as well as the payload.
      /// </summary>
      [Serializable]
      public class UtySuspend : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyExprs.UtyExpr> item;
        internal UtySuspend(Tuple<int, UtyStmt, UtyExprs.UtyExpr> item) : base(9)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        public Tuple<int, UtyStmt, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 10 case, the same payload shape as tag 9.
      /// </summary>
      [Serializable]
      public class UtySuspendW : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyExprs.UtyExpr> item;
        internal UtySuspendW(Tuple<int, UtyStmt, UtyExprs.UtyExpr> item) : base(10)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        public Tuple<int, UtyStmt, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 11 case. A QName sits between the int and the statement, so two of these with equal
      /// ints are ordered by the QName before the statement is looked at.
      /// </summary>
      [Serializable]
      public class UtySuspendI : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr> item;
        internal UtySuspendI(Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr> item) : base(11)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        public Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 12 case, the same four-part shape as tag 11.
      /// </summary>
      [Serializable]
      public class UtySuspendWI : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr> item;
        internal UtySuspendWI(Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr> item) : base(12)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        public Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 13 case of (int, statement, expression). It has no QName, unlike tags 11 and 12.
      /// </summary>
      [Serializable]
      public class UtyAbort : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyExprs.UtyExpr> item;
        internal UtyAbort(Tuple<int, UtyStmt, UtyExprs.UtyExpr> item) : base(13)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        public Tuple<int, UtyStmt, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 14 case, the same shape as tag 13.
      /// </summary>
      [Serializable]
      public class UtyAbortW : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyExprs.UtyExpr> item;
        internal UtyAbortW(Tuple<int, UtyStmt, UtyExprs.UtyExpr> item) : base(14)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        public Tuple<int, UtyStmt, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 15 case, the same shape as tag 13. The tag alone separates it from tags 13, 14 and 16.
      /// </summary>
      [Serializable]
      public class UtyAbortI : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyExprs.UtyExpr> item;
        internal UtyAbortI(Tuple<int, UtyStmt, UtyExprs.UtyExpr> item) : base(15)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        public Tuple<int, UtyStmt, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 16 case, the last of the four cases sharing the (int, statement, expression) shape
      /// with tag 13.
      /// </summary>
      [Serializable]
      public class UtyAbortWI : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyExprs.UtyExpr> item;
        internal UtyAbortWI(Tuple<int, UtyStmt, UtyExprs.UtyExpr> item) : base(16)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        public Tuple<int, UtyStmt, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 17 case with two statements. Tags 31, 32 and 33 reuse this payload shape.
      /// </summary>
      [Serializable]
      public class UtyDuring : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtyDuring(Tuple<int, UtyStmt, UtyStmt> item) : base(17)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 18 case: an F# list of (QName, expression) pairs followed by a statement. Lists
      /// compare element by element, and a list that is a prefix of another sorts first. So with
      /// equal ints, an empty list sorts before any non-empty one, and the statement is compared
      /// only when the lists are equal.
      /// </summary>
      [Serializable]
      public class UtyLetDec : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, FSharpList<Tuple<QName, UtyExprs.UtyExpr>>, UtyStmt> item;
        internal UtyLetDec(Tuple<int, FSharpList<Tuple<QName, UtyExprs.UtyExpr>>, UtyStmt> item) : base(18)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
        public Tuple<int, FSharpList<Tuple<QName, UtyExprs.UtyExpr>>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 19 case with the same layout as tag 18, but with Decl values in place of expressions
      /// in the paired list.
      /// </summary>
      [Serializable]
      public class UtyLocDec : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, FSharpList<Tuple<QName, Decl>>, UtyStmt> item;
        internal UtyLocDec(Tuple<int, FSharpList<Tuple<QName, Decl>>, UtyStmt> item) : base(19)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        public Tuple<int, FSharpList<Tuple<QName, Decl>>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 20 case: three ints and a list of optional expressions. An absent entry is None, which
      /// F# comparison places before any Some. So when all earlier parts match, a list whose first
      /// differing entry is None sorts first.
      /// </summary>
      [Serializable]
      public class UtyModuleCall : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, int, int, FSharpList<FSharpOption<UtyExprs.UtyExpr>>> item;
        internal UtyModuleCall(Tuple<int, int, int, FSharpList<FSharpOption<UtyExprs.UtyExpr>>> item) : base(20)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        public Tuple<int, int, int, FSharpList<FSharpOption<UtyExprs.UtyExpr>>> Item => item;
      }

      /// <summary>
      /// Tag 21 case: an int, two QNames, a list of actions from the top-level union, and an
      /// optional expression compared last; None sorts before Some.
      /// </summary>
      [Serializable]
      public class UtyContFlow : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, QName, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>> item;
        internal UtyContFlow(Tuple<int, QName, QName, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>> item) : base(21)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        public Tuple<int, QName, QName, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>> Item => item;
      }

      /// <summary>
      /// Tag 22 case. The inner (QName, expression, expression) triple is itself a Tuple and is
      /// compared as one element, after the int and before the statement.
      /// </summary>
      [Serializable]
      public class UtyGenSequence : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item;
        internal UtyGenSequence(Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item) : base(22)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        public Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 23 case, the same shape as tag 22.
      /// </summary>
      [Serializable]
      public class UtyGenSyncParOr : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item;
        internal UtyGenSyncParOr(Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item) : base(23)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
        public Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 24 case, the same shape as tag 22.
      /// </summary>
      [Serializable]
      public class UtyGenSyncParAnd : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item;
        internal UtyGenSyncParAnd(Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item) : base(24)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
        public Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 25 case, the same shape as tag 22.
      /// </summary>
      [Serializable]
      public class UtyGenAsyncParOr : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item;
        internal UtyGenAsyncParOr(Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item) : base(25)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
        public Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 26 case, the same shape as tag 22.
      /// </summary>
      [Serializable]
      public class UtyGenAsyncParAnd : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item;
        internal UtyGenAsyncParAnd(Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item) : base(26)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 26, 0)]
        public Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 27 case, the same shape as tag 22.
      /// </summary>
      [Serializable]
      public class UtyGenInterleaveOr : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item;
        internal UtyGenInterleaveOr(Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item) : base(27)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 27, 0)]
        public Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 28 case, the same shape as tag 22.
      /// </summary>
      [Serializable]
      public class UtyGenInterleaveAnd : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item;
        internal UtyGenInterleaveAnd(Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item) : base(28)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 28, 0)]
        public Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 29 case, the last of the eight cases that share the tag 22 shape.
      /// </summary>
      [Serializable]
      public class UtyGenChoice : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item;
        internal UtyGenChoice(Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> item) : base(29)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 29, 0)]
        public Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 30 case, the widest statement payload with six elements: an int, two QNames, the inner
      /// triple used by tags 22 to 29, an action list and an optional expression. They are compared
      /// in that order.
      /// </summary>
      [Serializable]
      public class UtyGenContFlow : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, QName, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>> item;
        internal UtyGenContFlow(Tuple<int, QName, QName, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>> item) : base(30)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 30, 0)]
        public Tuple<int, QName, QName, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>> Item => item;
      }

      /// <summary>
      /// Tag 31 case with the (int, statement, statement) shape of tag 17.
      /// </summary>
      [Serializable]
      public class UtyDuringF : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtyDuringF(Tuple<int, UtyStmt, UtyStmt> item) : base(31)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 31, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 32 case, the same shape as tag 17.
      /// </summary>
      [Serializable]
      public class UtyDuringI : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtyDuringI(Tuple<int, UtyStmt, UtyStmt> item) : base(32)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 32, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 33 case, the same shape as tag 17.
      /// </summary>
      [Serializable]
      public class UtyDuringIF : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtyDuringIF(Tuple<int, UtyStmt, UtyStmt> item) : base(33)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 33, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 34 case: a list of (expression, statement) pairs and a separate statement after it.
      /// The whole list is compared before that last statement.
      /// </summary>
      [Serializable]
      public class UtyCaseStmt : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, FSharpList<Tuple<UtyExprs.UtyExpr, UtyStmt>>, UtyStmt> item;
        internal UtyCaseStmt(Tuple<int, FSharpList<Tuple<UtyExprs.UtyExpr, UtyStmt>>, UtyStmt> item) : base(34)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 34, 0)]
        public Tuple<int, FSharpList<Tuple<UtyExprs.UtyExpr, UtyStmt>>, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 35 case with two statements, the same shape as tag 4.
      /// </summary>
      [Serializable]
      public class UtyAsyncParOr : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtyAsyncParOr(Tuple<int, UtyStmt, UtyStmt> item) : base(35)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 35, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 36 case, the same shape as tag 35.
      /// </summary>
      [Serializable]
      public class UtyAsyncParAnd : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtyAsyncParAnd(Tuple<int, UtyStmt, UtyStmt> item) : base(36)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 36, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 37 case, the same shape as tag 35.
      /// </summary>
      [Serializable]
      public class UtyInterleaveOr : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtyInterleaveOr(Tuple<int, UtyStmt, UtyStmt> item) : base(37)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 37, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 38 case, the same shape as tag 35.
      /// </summary>
      [Serializable]
      public class UtyInterleaveAnd : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtyInterleaveAnd(Tuple<int, UtyStmt, UtyStmt> item) : base(38)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 38, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 39 case, the same shape as tag 35.
      /// </summary>
      [Serializable]
      public class UtyChoice : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt, UtyStmt> item;
        internal UtyChoice(Tuple<int, UtyStmt, UtyStmt> item) : base(39)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 39, 0)]
        public Tuple<int, UtyStmt, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 40 case with an (int, QName) payload, the same shape as tag 2.
      /// </summary>
      [Serializable]
      public class UtyHalt : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName> item;
        internal UtyHalt(Tuple<int, QName> item) : base(40)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 40, 0)]
        public Tuple<int, QName> Item => item;
      }

      /// <summary>
      /// Tag 41 case, the smallest composite statement payload: an int and one nested statement.
      /// </summary>
      [Serializable]
      public class UtyLoop : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, UtyStmt> item;
        internal UtyLoop(Tuple<int, UtyStmt> item) : base(41)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 41, 0)]
        public Tuple<int, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 42 case: int, QName, expression and statement, compared in that order.
      /// </summary>
      [Serializable]
      public class UtyLoopEach : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, UtyExprs.UtyExpr, UtyStmt> item;
        internal UtyLoopEach(Tuple<int, QName, UtyExprs.UtyExpr, UtyStmt> item) : base(42)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 42, 0)]
        public Tuple<int, QName, UtyExprs.UtyExpr, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 43 case: an int, two QNames, an expression and a statement. The two QNames are
      /// compared before the expression.
      /// </summary>
      [Serializable]
      public class UtyEveryDo : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, QName, UtyExprs.UtyExpr, UtyStmt> item;
        internal UtyEveryDo(Tuple<int, QName, QName, UtyExprs.UtyExpr, UtyStmt> item) : base(43)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 43, 0)]
        public Tuple<int, QName, QName, UtyExprs.UtyExpr, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 44 case: an int, a QName and an expression. Tag 45 uses the same shape.
      /// </summary>
      [Serializable]
      public class UtyAwait : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, UtyExprs.UtyExpr> item;
        internal UtyAwait(Tuple<int, QName, UtyExprs.UtyExpr> item) : base(44)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 44, 0)]
        public Tuple<int, QName, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 45 case, the same shape as tag 44.
      /// </summary>
      [Serializable]
      public class UtyAwaitI : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, UtyExprs.UtyExpr> item;
        internal UtyAwaitI(Tuple<int, QName, UtyExprs.UtyExpr> item) : base(45)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 45, 0)]
        public Tuple<int, QName, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 46 case: an int, a QName and a statement. Tag 47 uses the same shape.
      /// </summary>
      [Serializable]
      public class UtyAlways : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, UtyStmt> item;
        internal UtyAlways(Tuple<int, QName, UtyStmt> item) : base(46)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 46, 0)]
        public Tuple<int, QName, UtyStmt> Item => item;
      }

      /// <summary>
      /// Tag 47 case, the same shape as tag 46, and the highest statement tag.
      /// </summary>
      [Serializable]
      public class UtyAlwaysI : UtyStmt
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<int, QName, UtyStmt> item;
        internal UtyAlwaysI(Tuple<int, QName, UtyStmt> item) : base(47)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 47, 0)]
        public Tuple<int, QName, UtyStmt> Item => item;
      }

      /// <summary>
      /// The typed overload passes F#'s GenericComparer, so nested payload values are compared with
      /// the standard F# structural rules.
      /// </summary>
      public int CompareTo(UtyStmt obj) => CompareTo((object)obj, LanguagePrimitives.GenericComparer);

      /// <summary>
      /// Order: the tag first, then the payload structurally.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // The cast throws InvalidCastException when obj is some other type. A null obj passes
        // through the cast and is handled on the next line.
        UtyStmt that = (UtyStmt)obj;
        // Null sorts before every statement.
        if (that == null) return 1;
        // Different cases are ordered by tag alone, without reading their payloads. For example, a
        // pause (tag 2) against a conditional (tag 3) gives -1.
        if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
        // The tags are equal here, so each branch casts both objects to the same case class.
        switch (_tag)
        {
          // Each branch hands both payloads and comp to F# generic comparison. It compares Tuples
          // element by element and returns the first non-zero result, or 0 when all elements
          // match.
          case 0:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, ((UtyNothing)this).item, ((UtyNothing)that).item);
          case 1:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmts.UtyAction>>(comp, ((UtyAction)this).item, ((UtyAction)that).item);
          case 2:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName>>(comp, ((UtyPause)this).item, ((UtyPause)that).item);
          case 3:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyExprs.UtyExpr, UtyStmt, UtyStmt>>(comp, ((UtyConditional)this).item, ((UtyConditional)that).item);
          case 4:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtySequence)this).item, ((UtySequence)that).item);
          case 5:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtySyncParOr)this).item, ((UtySyncParOr)that).item);
          case 6:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtySyncParAnd)this).item, ((UtySyncParAnd)that).item);
          case 7:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyDoWhile)this).item, ((UtyDoWhile)that).item);
          case 8:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyExprs.UtyExpr, UtyStmt>>(comp, ((UtyWhileDo)this).item, ((UtyWhileDo)that).item);
          case 9:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtySuspend)this).item, ((UtySuspend)that).item);
          case 10:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtySuspendW)this).item, ((UtySuspendW)that).item);
          case 11:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtySuspendI)this).item, ((UtySuspendI)that).item);
          case 12:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtySuspendWI)this).item, ((UtySuspendWI)that).item);
          case 13:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyAbort)this).item, ((UtyAbort)that).item);
          case 14:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyAbortW)this).item, ((UtyAbortW)that).item);
          case 15:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyAbortI)this).item, ((UtyAbortI)that).item);
          case 16:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyAbortWI)this).item, ((UtyAbortWI)that).item);
          case 17:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyDuring)this).item, ((UtyDuring)that).item);
          case 18:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, FSharpList<Tuple<QName, UtyExprs.UtyExpr>>, UtyStmt>>(comp, ((UtyLetDec)this).item, ((UtyLetDec)that).item);
          case 19:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, FSharpList<Tuple<QName, Decl>>, UtyStmt>>(comp, ((UtyLocDec)this).item, ((UtyLocDec)that).item);
          case 20:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, int, int, FSharpList<FSharpOption<UtyExprs.UtyExpr>>>>(comp, ((UtyModuleCall)this).item, ((UtyModuleCall)that).item);
          case 21:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, QName, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>>>(comp, ((UtyContFlow)this).item, ((UtyContFlow)that).item);
          case 22:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenSequence)this).item, ((UtyGenSequence)that).item);
          case 23:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenSyncParOr)this).item, ((UtyGenSyncParOr)that).item);
          case 24:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenSyncParAnd)this).item, ((UtyGenSyncParAnd)that).item);
          case 25:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenAsyncParOr)this).item, ((UtyGenAsyncParOr)that).item);
          case 26:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenAsyncParAnd)this).item, ((UtyGenAsyncParAnd)that).item);
          case 27:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenInterleaveOr)this).item, ((UtyGenInterleaveOr)that).item);
          case 28:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenInterleaveAnd)this).item, ((UtyGenInterleaveAnd)that).item);
          case 29:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenChoice)this).item, ((UtyGenChoice)that).item);
          case 30:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, QName, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>>>(comp, ((UtyGenContFlow)this).item, ((UtyGenContFlow)that).item);
          case 31:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyDuringF)this).item, ((UtyDuringF)that).item);
          case 32:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyDuringI)this).item, ((UtyDuringI)that).item);
          case 33:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyDuringIF)this).item, ((UtyDuringIF)that).item);
          case 34:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, FSharpList<Tuple<UtyExprs.UtyExpr, UtyStmt>>, UtyStmt>>(comp, ((UtyCaseStmt)this).item, ((UtyCaseStmt)that).item);
          case 35:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyAsyncParOr)this).item, ((UtyAsyncParOr)that).item);
          case 36:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyAsyncParAnd)this).item, ((UtyAsyncParAnd)that).item);
          case 37:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyInterleaveOr)this).item, ((UtyInterleaveOr)that).item);
          case 38:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyInterleaveAnd)this).item, ((UtyInterleaveAnd)that).item);
          case 39:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyChoice)this).item, ((UtyChoice)that).item);
          case 40:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName>>(comp, ((UtyHalt)this).item, ((UtyHalt)that).item);
          case 41:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, UtyStmt>>(comp, ((UtyLoop)this).item, ((UtyLoop)that).item);
          case 42:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, UtyExprs.UtyExpr, UtyStmt>>(comp, ((UtyLoopEach)this).item, ((UtyLoopEach)that).item);
          case 43:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, QName, UtyExprs.UtyExpr, UtyStmt>>(comp, ((UtyEveryDo)this).item, ((UtyEveryDo)that).item);
          case 44:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, UtyExprs.UtyExpr>>(comp, ((UtyAwait)this).item, ((UtyAwait)that).item);
          case 45:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, UtyExprs.UtyExpr>>(comp, ((UtyAwaitI)this).item, ((UtyAwaitI)that).item);
          case 46:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, UtyStmt>>(comp, ((UtyAlways)this).item, ((UtyAlways)that).item);
          case 47:
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName, UtyStmt>>(comp, ((UtyAlwaysI)this).item, ((UtyAlwaysI)that).item);
        }
        // Reached only for a tag with no branch above; such statements compare as equal.
        return 0;
      }

      /// <summary>
      /// Structural equality under a caller-supplied comparer. Unlike CompareTo, a null or
      /// non-statement obj gives false instead of throwing. A tag mismatch returns false before any
      /// payload is read.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        UtyStmt that = obj as UtyStmt;
        if (that == null || _tag != that._tag) return false;
        switch (_tag)
        {
          // Each branch tests the two payloads with F# generic equality under comp. For Tuples
          // this checks element by element and stops at the first unequal element.
          case 0:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, ((UtyNothing)this).item, ((UtyNothing)that).item);
          case 1:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmts.UtyAction>>(comp, ((UtyAction)this).item, ((UtyAction)that).item);
          case 2:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName>>(comp, ((UtyPause)this).item, ((UtyPause)that).item);
          case 3:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyExprs.UtyExpr, UtyStmt, UtyStmt>>(comp, ((UtyConditional)this).item, ((UtyConditional)that).item);
          case 4:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtySequence)this).item, ((UtySequence)that).item);
          case 5:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtySyncParOr)this).item, ((UtySyncParOr)that).item);
          case 6:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtySyncParAnd)this).item, ((UtySyncParAnd)that).item);
          case 7:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyDoWhile)this).item, ((UtyDoWhile)that).item);
          case 8:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyExprs.UtyExpr, UtyStmt>>(comp, ((UtyWhileDo)this).item, ((UtyWhileDo)that).item);
          case 9:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtySuspend)this).item, ((UtySuspend)that).item);
          case 10:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtySuspendW)this).item, ((UtySuspendW)that).item);
          case 11:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtySuspendI)this).item, ((UtySuspendI)that).item);
          case 12:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtySuspendWI)this).item, ((UtySuspendWI)that).item);
          case 13:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyAbort)this).item, ((UtyAbort)that).item);
          case 14:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyAbortW)this).item, ((UtyAbortW)that).item);
          case 15:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyAbortI)this).item, ((UtyAbortI)that).item);
          case 16:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyExprs.UtyExpr>>(comp, ((UtyAbortWI)this).item, ((UtyAbortWI)that).item);
          case 17:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyDuring)this).item, ((UtyDuring)that).item);
          case 18:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, FSharpList<Tuple<QName, UtyExprs.UtyExpr>>, UtyStmt>>(comp, ((UtyLetDec)this).item, ((UtyLetDec)that).item);
          case 19:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, FSharpList<Tuple<QName, Decl>>, UtyStmt>>(comp, ((UtyLocDec)this).item, ((UtyLocDec)that).item);
          case 20:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, int, int, FSharpList<FSharpOption<UtyExprs.UtyExpr>>>>(comp, ((UtyModuleCall)this).item, ((UtyModuleCall)that).item);
          case 21:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, QName, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>>>(comp, ((UtyContFlow)this).item, ((UtyContFlow)that).item);
          case 22:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenSequence)this).item, ((UtyGenSequence)that).item);
          case 23:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenSyncParOr)this).item, ((UtyGenSyncParOr)that).item);
          case 24:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenSyncParAnd)this).item, ((UtyGenSyncParAnd)that).item);
          case 25:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenAsyncParOr)this).item, ((UtyGenAsyncParOr)that).item);
          case 26:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenAsyncParAnd)this).item, ((UtyGenAsyncParAnd)that).item);
          case 27:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenInterleaveOr)this).item, ((UtyGenInterleaveOr)that).item);
          case 28:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenInterleaveAnd)this).item, ((UtyGenInterleaveAnd)that).item);
          case 29:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmt>>(comp, ((UtyGenChoice)this).item, ((UtyGenChoice)that).item);
          case 30:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, QName, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>>>(comp, ((UtyGenContFlow)this).item, ((UtyGenContFlow)that).item);
          case 31:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyDuringF)this).item, ((UtyDuringF)that).item);
          case 32:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyDuringI)this).item, ((UtyDuringI)that).item);
          case 33:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyDuringIF)this).item, ((UtyDuringIF)that).item);
          case 34:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, FSharpList<Tuple<UtyExprs.UtyExpr, UtyStmt>>, UtyStmt>>(comp, ((UtyCaseStmt)this).item, ((UtyCaseStmt)that).item);
          case 35:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyAsyncParOr)this).item, ((UtyAsyncParOr)that).item);
          case 36:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyAsyncParAnd)this).item, ((UtyAsyncParAnd)that).item);
          case 37:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyInterleaveOr)this).item, ((UtyInterleaveOr)that).item);
          case 38:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyInterleaveAnd)this).item, ((UtyInterleaveAnd)that).item);
          case 39:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt, UtyStmt>>(comp, ((UtyChoice)this).item, ((UtyChoice)that).item);
          case 40:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName>>(comp, ((UtyHalt)this).item, ((UtyHalt)that).item);
          case 41:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, UtyStmt>>(comp, ((UtyLoop)this).item, ((UtyLoop)that).item);
          case 42:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, UtyExprs.UtyExpr, UtyStmt>>(comp, ((UtyLoopEach)this).item, ((UtyLoopEach)that).item);
          case 43:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, QName, UtyExprs.UtyExpr, UtyStmt>>(comp, ((UtyEveryDo)this).item, ((UtyEveryDo)that).item);
          case 44:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, UtyExprs.UtyExpr>>(comp, ((UtyAwait)this).item, ((UtyAwait)that).item);
          case 45:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, UtyExprs.UtyExpr>>(comp, ((UtyAwaitI)this).item, ((UtyAwaitI)that).item);
          case 46:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, UtyStmt>>(comp, ((UtyAlways)this).item, ((UtyAlways)that).item);
          case 47:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName, UtyStmt>>(comp, ((UtyAlwaysI)this).item, ((UtyAlwaysI)that).item);
        }
        // A tag with no branch above compares unequal, even to a statement with the same tag.
        return false;
      }

      /// <summary>
      /// Short-circuits on null and on different tags, so StmtTagEquals is only called with two
      /// non-null statements of the same case. Its third argument is passed as null.
      /// </summary>
      public bool Equals(UtyStmt obj) => obj != null && _tag == obj._tag && StmtTagEquals(this, obj, null);

      /// <summary>
      /// Object equality goes through the typed overload, not the comparer overload above.
      /// Equals(object) and Equals(object, comparer) therefore take different routes for the same
      /// pair.
      /// </summary>
      public override bool Equals(object obj) => obj is UtyStmt that && Equals(that);

      /// <summary>
      /// Delegates to the comparer overload with F#'s GenericEqualityComparer. Any two statements
      /// that Equals accepts must hash to the same value, or hash-based collections will miss them.
      /// </summary>
      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class UtyAction : IEquatable<UtyAction>, IStructuralEquatable, IComparable<UtyAction>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Action case numbers 0 to 7. As with statements, each must equal the base-constructor
      /// argument of its case class, and CompareTo orders actions of different cases by these
      /// numbers.
      /// </summary>
      public static class Tags
      {
        public const int UtyAssignNow = 0;
        public const int UtyAssignNxt = 1;
        public const int UtyAssert = 2;
        public const int UtyAssume = 3;
        public const int UtyAssignFlw = 4;
        public const int UtyAssignDrv = 5;
        public const int UtyConstrain = 6;
        public const int UtyRelease = 7;
      }

      /// <summary>
      /// The action's case number, set once by the constructor and read by the Is properties, Tag
      /// and every switch.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Internal, so action objects come only from code in this assembly, through the case classes
      /// that each pass their own tag.
      /// </summary>
      internal UtyAction(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Public read of the case number, for switching on the case without type tests.
      /// </summary>
      public int Tag => _tag;

      /// <summary>
      /// Factory for tag 0; the payload is a pair of expressions. Tags 1, 4 and 5 take the same
      /// pair shape.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static UtyAction NewUtyAssignNow(Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item) => new UtyAssignNow(item);
      public bool IsUtyAssignNow => _tag == 0;
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static UtyAction NewUtyAssignNxt(Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item) => new UtyAssignNxt(item);
      public bool IsUtyAssignNxt => _tag == 1;
      /// <summary>
      /// Factory for tag 2; the payload pairs a QName with an expression. Tags 3 and 7 share this
      /// shape.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      public static UtyAction NewUtyAssert(Tuple<QName, UtyExprs.UtyExpr> item) => new UtyAssert(item);
      public bool IsUtyAssert => _tag == 2;
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      public static UtyAction NewUtyAssume(Tuple<QName, UtyExprs.UtyExpr> item) => new UtyAssume(item);
      public bool IsUtyAssume => _tag == 3;
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      public static UtyAction NewUtyAssignFlw(Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item) => new UtyAssignFlw(item);
      public bool IsUtyAssignFlw => _tag == 4;
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      public static UtyAction NewUtyAssignDrv(Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item) => new UtyAssignDrv(item);
      public bool IsUtyAssignDrv => _tag == 5;
      /// <summary>
      /// Factory for tag 6. The payload nests a triple of bools between the QName and the
      /// expression. Comparing two such actions therefore checks the bools first to last, false
      /// before true, before it reaches the expression.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      public static UtyAction NewUtyConstrain(Tuple<QName, Tuple<bool, bool, bool>, UtyExprs.UtyExpr> item) => new UtyConstrain(item);
      public bool IsUtyConstrain => _tag == 6;
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      public static UtyAction NewUtyRelease(Tuple<QName, UtyExprs.UtyExpr> item) => new UtyRelease(item);
      public bool IsUtyRelease => _tag == 7;

      /// <summary>
      /// Tag 0 case holding a pair of expressions. Tags 1, 4 and 5 hold the same pair shape, so
      /// only the tag separates them in comparison.
      /// </summary>
      [Serializable]
      public class UtyAssignNow : UtyAction
      {
        internal readonly Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item;
        internal UtyAssignNow(Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item) : base(0)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 1 case with the same expression pair as tag 0.
      /// </summary>
      [Serializable]
      public class UtyAssignNxt : UtyAction
      {
        internal readonly Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item;
        internal UtyAssignNxt(Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item) : base(1)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 2 case pairing a QName with an expression; the QName is compared first.
      /// </summary>
      [Serializable]
      public class UtyAssert : UtyAction
      {
        internal readonly Tuple<QName, UtyExprs.UtyExpr> item;
        internal UtyAssert(Tuple<QName, UtyExprs.UtyExpr> item) : base(2)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Tuple<QName, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 3 case with the same QName and expression pair as tag 2.
      /// </summary>
      [Serializable]
      public class UtyAssume : UtyAction
      {
        internal readonly Tuple<QName, UtyExprs.UtyExpr> item;
        internal UtyAssume(Tuple<QName, UtyExprs.UtyExpr> item) : base(3)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public Tuple<QName, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 4 case with an expression pair, ordered after tags 0 to 3 whatever the payload.
      /// </summary>
      [Serializable]
      public class UtyAssignFlw : UtyAction
      {
        internal readonly Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item;
        internal UtyAssignFlw(Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item) : base(4)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 5 case with an expression pair, the last of the four pair-shaped cases.
      /// </summary>
      [Serializable]
      public class UtyAssignDrv : UtyAction
      {
        internal readonly Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item;
        internal UtyAssignDrv(Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> item) : base(5)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 6 case. The inner bool triple is compared as one Tuple element, between the QName and
      /// the expression.
      /// </summary>
      [Serializable]
      public class UtyConstrain : UtyAction
      {
        internal readonly Tuple<QName, Tuple<bool, bool, bool>, UtyExprs.UtyExpr> item;
        internal UtyConstrain(Tuple<QName, Tuple<bool, bool, bool>, UtyExprs.UtyExpr> item) : base(6)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public Tuple<QName, Tuple<bool, bool, bool>, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 7 case with the QName and expression shape of tags 2 and 3; it sorts after all other
      /// action cases.
      /// </summary>
      [Serializable]
      public class UtyRelease : UtyAction
      {
        internal readonly Tuple<QName, UtyExprs.UtyExpr> item;
        internal UtyRelease(Tuple<QName, UtyExprs.UtyExpr> item) : base(7)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public Tuple<QName, UtyExprs.UtyExpr> Item => item;
      }

      /// <summary>
      /// The typed overload passes F#'s GenericComparer into the object overload.
      /// </summary>
      public int CompareTo(UtyAction obj) => CompareTo((object)obj, LanguagePrimitives.GenericComparer);
      /// <summary>
      /// The non-generic IComparable route, which also uses GenericComparer, so both public
      /// overloads give the same order.
      /// </summary>
      public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
      public int CompareTo(object obj, IComparer comp)
      {
        // A non-action obj throws InvalidCastException; a null obj passes the cast and returns 1
        // on the next line.
        UtyAction that = (UtyAction)obj;
        if (that == null) return 1;
        // Actions of different cases are ordered by tag alone. For example, a tag 2 action sorts
        // before a tag 7 action regardless of their payloads.
        if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
        int c;
        switch (_tag)
        {
          case 0:
            // c holds the payload comparison, and every branch returns it unchanged, zero
            // included.
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>>(comp, ((UtyAssignNow)this).item, ((UtyAssignNow)that).item);
            if (c != 0) return c;
            return 0;
          case 1:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>>(comp, ((UtyAssignNxt)this).item, ((UtyAssignNxt)that).item);
            if (c != 0) return c;
            return 0;
          case 2:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<QName, UtyExprs.UtyExpr>>(comp, ((UtyAssert)this).item, ((UtyAssert)that).item);
            if (c != 0) return c;
            return 0;
          case 3:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<QName, UtyExprs.UtyExpr>>(comp, ((UtyAssume)this).item, ((UtyAssume)that).item);
            if (c != 0) return c;
            return 0;
          case 4:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>>(comp, ((UtyAssignFlw)this).item, ((UtyAssignFlw)that).item);
            if (c != 0) return c;
            return 0;
          case 5:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>>(comp, ((UtyAssignDrv)this).item, ((UtyAssignDrv)that).item);
            if (c != 0) return c;
            return 0;
          case 6:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<QName, Tuple<bool, bool, bool>, UtyExprs.UtyExpr>>(comp, ((UtyConstrain)this).item, ((UtyConstrain)that).item);
            if (c != 0) return c;
            return 0;
          case 7:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<QName, UtyExprs.UtyExpr>>(comp, ((UtyRelease)this).item, ((UtyRelease)that).item);
            if (c != 0) return c;
            return 0;
        }
        // Reached only for a tag without a branch above; such actions compare as equal.
        return 0;
      }

      /// <summary>
      /// Uses F#'s GenericEqualityComparer, the same default the statement union uses for its hash.
      /// </summary>
      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      /// <summary>
      /// Formats with F# %+A structured printing, so the text shows the case name and its payload.
      /// A new format object is built on every call.
      /// </summary>
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UtyAction, string>>(new PrintfFormat<FSharpFunc<UtyAction, string>, Unit, string, string, UtyAction>("%+A")).Invoke(this);

      /// <summary>
      /// The pattern match rejects null and non-actions, and a tag mismatch returns false before
      /// ActionsEqualWithComparer is called.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) => obj is UtyAction that && _tag == that._tag && ActionsEqualWithComparer(this, that, comp, null);

      /// <summary>
      /// Null and different tags return false up front; only same-case pairs reach
      /// ActionsEqualStructural, whose last argument is passed as null.
      /// </summary>
      public bool Equals(UtyAction obj) => obj != null && _tag == obj._tag && ActionsEqualStructural(this, obj, null);

      /// <summary>
      /// Object equality routes to the typed overload, so it uses the structural helper rather than
      /// a caller comparer.
      /// </summary>
      public override bool Equals(object obj) => obj is UtyAction that && Equals(that);

      /// <summary>
      /// Whatever ComputeActionHash returns must be equal for any two actions that the Equals
      /// overloads accept as equal.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) => ComputeActionHash(comp, this, null);
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class UtyProofGoal : IEquatable<UtyProofGoal>, IStructuralEquatable, IComparable<UtyProofGoal>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Proof-goal case numbers; CompareTo puts every tag 0 goal before every tag 1 goal.
      /// </summary>
      public static class Tags
      {
        public const int UtySpecAssume = 0;
        public const int UtySpecAssert = 1;
      }

      /// <summary>
      /// Set once by the constructor; the switches in CompareTo, Equals and GetHashCode read it.
      /// GetHashCode also uses it as the starting hash.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Internal, so goals come only from this assembly through the two case classes.
      /// </summary>
      internal UtyProofGoal(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Public read of the case number.
      /// </summary>
      public int Tag => _tag;

      /// <summary>
      /// Factory for tag 0. Unlike the other unions in this file, the goal factories take separate
      /// arguments, which are stored as separate fields rather than one Tuple.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static UtyProofGoal NewUtySpecAssume(QName item1, UtyExprs.UtyExpr item2) => new UtySpecAssume(item1, item2);
      public bool IsUtySpecAssume => _tag == 0;
      /// <summary>
      /// Factory for tag 1 with five fields: a QName, a VerifTask, a QName list, an expression and
      /// a second QName list, kept in that order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static UtyProofGoal NewUtySpecAssert(QName item1, VerifTask item2, FSharpList<QName> item3, UtyExprs.UtyExpr item4, FSharpList<QName> item5) => new UtySpecAssert(item1, item2, item3, item4, item5);
      public bool IsUtySpecAssert => _tag == 1;

      /// <summary>
      /// Tag 0 case with a QName and an expression, compared, tested and hashed field by field.
      /// </summary>
      [Serializable]
      public class UtySpecAssume : UtyProofGoal
      {
        internal readonly QName item1;
        internal readonly UtyExprs.UtyExpr item2;
        internal UtySpecAssume(QName item1, UtyExprs.UtyExpr item2) : base(0)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public QName Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        public UtyExprs.UtyExpr Item2 => item2;
      }

      /// <summary>
      /// Tag 1 case. Its five fields are kept separately, so CompareTo and Equals can stop at the
      /// first field that differs.
      /// </summary>
      [Serializable]
      public class UtySpecAssert : UtyProofGoal
      {
        internal readonly QName item1;
        internal readonly VerifTask item2;
        internal readonly FSharpList<QName> item3;
        internal readonly UtyExprs.UtyExpr item4;
        internal readonly FSharpList<QName> item5;
        /// <summary>
        /// Passes 1 and stores the five arguments as given, without checks.
        /// </summary>
        internal UtySpecAssert(QName item1, VerifTask item2, FSharpList<QName> item3, UtyExprs.UtyExpr item4, FSharpList<QName> item5) : base(1)
        {
          this.item1 = item1;
          this.item2 = item2;
          this.item3 = item3;
          this.item4 = item4;
          this.item5 = item5;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public QName Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public VerifTask Item2 => item2;
        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        public FSharpList<QName> Item3 => item3;
        [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
        public UtyExprs.UtyExpr Item4 => item4;
        [CompilationMapping(SourceConstructFlags.Field, 1, 4)]
        public FSharpList<QName> Item5 => item5;
      }

      public int CompareTo(UtyProofGoal obj) => CompareTo((object)obj, LanguagePrimitives.GenericComparer);
      public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
      /// <summary>
      /// Orders goals by tag and then field by field, using comp for each field.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // A non-goal obj throws InvalidCastException; a null obj passes the cast and returns 1 on
        // the next line.
        UtyProofGoal that = (UtyProofGoal)obj;
        if (that == null) return 1;
        // Different cases are decided by tag: any tag 0 goal sorts before any tag 1 goal, with -1.
        if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
        int c;
        switch (_tag)
        {
          // Fields are compared in declaration order, stopping at the first non-zero result. With
          // equal QNames, the expression decides.
          case 0:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<QName>(comp, ((UtySpecAssume)this).item1, ((UtySpecAssume)that).item1);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<UtyExprs.UtyExpr>(comp, ((UtySpecAssume)this).item2, ((UtySpecAssume)that).item2);
            if (c != 0) return c;
            return 0;
          // A five-step chain: QName, VerifTask, first list, expression, second list. The lists
          // compare element by element, and a list that is a prefix of the other sorts first.
          case 1:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<QName>(comp, ((UtySpecAssert)this).item1, ((UtySpecAssert)that).item1);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<VerifTask>(comp, ((UtySpecAssert)this).item2, ((UtySpecAssert)that).item2);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<QName>>(comp, ((UtySpecAssert)this).item3, ((UtySpecAssert)that).item3);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<UtyExprs.UtyExpr>(comp, ((UtySpecAssert)this).item4, ((UtySpecAssert)that).item4);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<QName>>(comp, ((UtySpecAssert)this).item5, ((UtySpecAssert)that).item5);
            if (c != 0) return c;
            return 0;
        }
        // Reached only for a tag without a branch; such goals compare as equal.
        return 0;
      }

      /// <summary>
      /// Equality under a caller comparer. A null or non-goal obj and a tag mismatch give false
      /// before any field is read.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        UtyProofGoal that = obj as UtyProofGoal;
        if (that == null || _tag != that._tag) return false;
        switch (_tag)
        {
          // The && chain stops at the first unequal field, so later fields are not evaluated.
          case 0:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QName>(comp, ((UtySpecAssume)this).item1, ((UtySpecAssume)that).item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExprs.UtyExpr>(comp, ((UtySpecAssume)this).item2, ((UtySpecAssume)that).item2);
          case 1:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QName>(comp, ((UtySpecAssert)this).item1, ((UtySpecAssert)that).item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<VerifTask>(comp, ((UtySpecAssert)this).item2, ((UtySpecAssert)that).item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<QName>>(comp, ((UtySpecAssert)this).item3, ((UtySpecAssert)that).item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExprs.UtyExpr>(comp, ((UtySpecAssert)this).item4, ((UtySpecAssert)that).item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<QName>>(comp, ((UtySpecAssert)this).item5, ((UtySpecAssert)that).item5);
        }
        // A tag with no branch above counts as equal once the tags match.
        return true;
      }

      /// <summary>
      /// Uses F#'s equivalence-relation comparer, under which a floating NaN equals itself, so
      /// x.Equals(x) holds whatever the fields contain.
      /// </summary>
      public bool Equals(UtyProofGoal obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

      /// <summary>
      /// A non-goal obj gives false; otherwise this routes to the typed overload and so to the ER
      /// comparer.
      /// </summary>
      public override bool Equals(object obj) => obj is UtyProofGoal that && Equals(that);

      /// <summary>
      /// Seeds h with the tag, so the two cases start from different values before any field is
      /// mixed in: case 0 starts at 0 and case 1 at 1.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int h = _tag;
        switch (_tag)
        {
          case 0:
            // Each step folds one field hash into h as K + (fieldHash + (h << 6) + (h >> 2)), with
            // K the constant shown. With h = 0 the shift terms are 0, so this first step gives K
            // plus the QName hash. Under C#'s default unchecked arithmetic, sums beyond int range
            // wrap around.
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<QName>(comp, ((UtySpecAssume)this).item1) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtyExprs.UtyExpr>(comp, ((UtySpecAssume)this).item2) + ((h << 6) + (h >> 2)));
            break;
          case 1:
            // Here h starts at 1, so the first step also adds (1 << 6) + (1 >> 2) = 64 + 0 = 64.
            // Because >> on int is an arithmetic shift, a negative h stays negative; for example,
            // -8 >> 2 is -2.
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<QName>(comp, ((UtySpecAssert)this).item1) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<VerifTask>(comp, ((UtySpecAssert)this).item2) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<QName>>(comp, ((UtySpecAssert)this).item3) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtyExprs.UtyExpr>(comp, ((UtySpecAssert)this).item4) + ((h << 6) + (h >> 2)));
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<QName>>(comp, ((UtySpecAssert)this).item5) + ((h << 6) + (h >> 2)));
            break;
        }
        // The hash depends on every field that Equals tests. A field added to a case must be added
        // here as well as in Equals and CompareTo.
        return h;
      }

      /// <summary>
      /// The default hash uses F#'s GenericEqualityComparer.
      /// </summary>
      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      /// <summary>
      /// Formats through F# %+A structured printing, showing the case name and its fields.
      /// </summary>
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UtyProofGoal, string>>(new PrintfFormat<FSharpFunc<UtyProofGoal, string>, Unit, string, string, UtyProofGoal>("%+A")).Invoke(this);
    }

    /// <summary>
    /// An observer or a driver: its name index, its declarations and its statement.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UtyDeclStmt : IEquatable<UtyDeclStmt>, IStructuralEquatable, IComparable<UtyDeclStmt>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// The name index, an int that CompareTo and Equals check before the other two fields.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int name_;
      /// <summary>
      /// The declarations as an F# list of (QName, Decl) pairs; its order matters to comparison and
      /// equality.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<Tuple<QName, Decl>> decls_;
      /// <summary>
      /// The statement, compared last. It brings in the statement union's ordering, tag first.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly UtyStmt stmt_;

      /// <summary>
      /// Stores the three values as given, without checks.
      /// </summary>
      public UtyDeclStmt(int name, FSharpList<Tuple<QName, Decl>> decls, UtyStmt stmt)
      {
        this.name_ = name;
        this.decls_ = decls;
        this.stmt_ = stmt;
      }

      /// <summary>
      /// The lowercase properties mirror the record fields. The attribute indices 0, 1 and 2 give
      /// the field order that CompareTo and Equals follow.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int name => name_;
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpList<Tuple<QName, Decl>> decls => decls_;
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public UtyStmt stmt => stmt_;

      public int CompareTo(UtyDeclStmt obj) => CompareTo((object)obj, LanguagePrimitives.GenericComparer);
      public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
      /// <summary>
      /// Orders records field by field with comp: name, then decls, then stmt.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // A non-record obj throws InvalidCastException; a null obj passes the cast and returns 1
        // on the next line.
        UtyDeclStmt that = (UtyDeclStmt)obj;
        if (that == null) return 1;
        int c;
        // The name index decides first. For example, name 3 against name 5 yields a negative
        // result without looking at decls or stmt.
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, name_, that.name_);
        if (c != 0) return c;
        // Reached only for equal names. Lists compare element by element, and the shorter one
        // sorts first when it is a prefix of the other.
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<QName, Decl>>>(comp, decls_, that.decls_);
        if (c != 0) return c;
        // Reached only when names and declaration lists match; the statements then decide.
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<UtyStmt>(comp, stmt_, that.stmt_);
        if (c != 0) return c;
        return 0;
      }

      /// <summary>
      /// True only when all three fields are equal, tested in the order name, decls, stmt and
      /// stopping at the first mismatch. A null or other-typed obj gives false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) => obj is UtyDeclStmt that && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, name_, that.name_) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<QName, Decl>>>(comp, decls_, that.decls_) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyStmt>(comp, stmt_, that.stmt_);
      /// <summary>
      /// Uses the ER comparer, so a NaN anywhere in the fields still equals itself.
      /// </summary>
      public bool Equals(UtyDeclStmt obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      public override bool Equals(object obj) => obj is UtyDeclStmt that && Equals(that);

      /// <summary>
      /// Starts from 0 and folds the fields in reverse declaration order: stmt, decls, name. With h
      /// = 0 the first step gives K plus the statement hash.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int h = 0;
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtyStmt>(comp, stmt_) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<QName, Decl>>>(comp, decls_) + ((h << 6) + (h >> 2)));
        // The name index is folded last. Any change to the fields Equals tests must be made here
        // too, or equal records could hash differently.
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, name_) + ((h << 6) + (h >> 2)));
        return h;
      }
      /// <summary>
      /// The default hash uses F#'s GenericEqualityComparer.
      /// </summary>
      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      /// <summary>
      /// Formats through F# %+A structured printing, listing the three fields.
      /// </summary>
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UtyDeclStmt, string>>(new PrintfFormat<FSharpFunc<UtyDeclStmt, string>, Unit, string, string, UtyDeclStmt>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A parsed Quartz module: package path and imports (name indices; true for a .* import), macros, the module name index, its interface, body, observers with their proof goals, and drivers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UtyQModule : IEquatable<UtyQModule>, IStructuralEquatable, IComparable<UtyQModule>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// The package path as a list of name indices; CompareTo and Equals check it before every
      /// other field.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<int> package_;
      /// <summary>
      /// Each import is a list of name indices with a flag. In comparison, the list is checked
      /// before the flag, and false sorts before true.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<Tuple<FSharpList<int>, bool>> imports_;
      /// <summary>
      /// Macros keyed by QName, each mapping to a QName list and an expression. The whole map is
      /// compared and tested as one value through F#'s map comparison.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpMap<QName, Tuple<FSharpList<QName>, UtyExprs.UtyExpr>> macros_;
      /// <summary>
      /// The module's name index, compared after the package, imports and macros.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int name_;
      /// <summary>
      /// The module's declarations as (QName, Decl) pairs, in list order.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<Tuple<QName, Decl>> decls_;
      /// <summary>
      /// The module body, compared with the statement union's ordering: tag first, then payload.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly UtyStmt body_;
      /// <summary>
      /// Observers, each paired with its list of proof goals. Both the observer record and its goal
      /// list take part in comparison and equality.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>> observers_;
      /// <summary>
      /// Drivers as a plain list of records, the last field compared and the first one hashed.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<UtyDeclStmt> drivers_;

      /// <summary>
      /// Stores the eight values as given, without checks.
      /// </summary>
      public UtyQModule(FSharpList<int> package, FSharpList<Tuple<FSharpList<int>, bool>> imports, FSharpMap<QName, Tuple<FSharpList<QName>, UtyExprs.UtyExpr>> macros, int name, FSharpList<Tuple<QName, Decl>> decls, UtyStmt body, FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>> observers, FSharpList<UtyDeclStmt> drivers)
      {
        this.package_ = package;
        this.imports_ = imports;
        this.macros_ = macros;
        this.name_ = name;
        this.decls_ = decls;
        this.body_ = body;
        this.observers_ = observers;
        this.drivers_ = drivers;
      }

      /// <summary>
      /// The attribute indices 0 to 7 set the field order that CompareTo and Equals follow;
      /// GetHashCode walks the same fields in reverse.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpList<int> package => package_;
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpList<Tuple<FSharpList<int>, bool>> imports => imports_;
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpMap<QName, Tuple<FSharpList<QName>, UtyExprs.UtyExpr>> macros => macros_;
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int name => name_;
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpList<Tuple<QName, Decl>> decls => decls_;
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public UtyStmt body => body_;
      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>> observers => observers_;
      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public FSharpList<UtyDeclStmt> drivers => drivers_;

      public int CompareTo(UtyQModule obj) => CompareTo((object)obj, LanguagePrimitives.GenericComparer);
      public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
      /// <summary>
      /// Orders modules field by field with comp, from package to drivers.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // A non-module obj throws InvalidCastException; a null obj passes the cast and returns 1
        // on the next line.
        UtyQModule that = (UtyQModule)obj;
        if (that == null) return 1;
        int c;
        // The package path decides first, whatever the rest of the module holds. For example, [1]
        // against [1; 2] is a prefix and gives -1.
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<int>>(comp, package_, that.package_);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<FSharpList<int>, bool>>>(comp, imports_, that.imports_);
        if (c != 0) return c;
        // Reached only with equal packages and imports; the maps are compared as whole values.
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<QName, Tuple<FSharpList<QName>, UtyExprs.UtyExpr>>>(comp, macros_, that.macros_);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, name_, that.name_);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<QName, Decl>>>(comp, decls_, that.decls_);
        if (c != 0) return c;
        // Bodies are compared only after everything from package to decls matches.
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<UtyStmt>(comp, body_, that.body_);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>>(comp, observers_, that.observers_);
        if (c != 0) return c;
        // Drivers are compared last, element by element through each record's own field order.
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<UtyDeclStmt>>(comp, drivers_, that.drivers_);
        if (c != 0) return c;
        return 0;
      }

      /// <summary>
      /// True only when all eight fields are equal, tested in declaration order and stopping at the
      /// first mismatch. A null or other-typed obj gives false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) => obj is UtyQModule that && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<int>>(comp, package_, that.package_) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<FSharpList<int>, bool>>>(comp, imports_, that.imports_) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<QName, Tuple<FSharpList<QName>, UtyExprs.UtyExpr>>>(comp, macros_, that.macros_) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, name_, that.name_) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<QName, Decl>>>(comp, decls_, that.decls_) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyStmt>(comp, body_, that.body_) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>>(comp, observers_, that.observers_) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<UtyDeclStmt>>(comp, drivers_, that.drivers_);
      /// <summary>
      /// Uses the ER comparer, so a NaN anywhere in the module still equals itself.
      /// </summary>
      public bool Equals(UtyQModule obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      public override bool Equals(object obj) => obj is UtyQModule that && Equals(that);

      /// <summary>
      /// Starts from 0 and folds the eight fields in reverse order, drivers first. With h = 0 the
      /// first step gives K plus the drivers' hash.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int h = 0;
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<UtyDeclStmt>>(comp, drivers_) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>>(comp, observers_) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UtyStmt>(comp, body_) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<QName, Decl>>>(comp, decls_) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, name_) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<QName, Tuple<FSharpList<QName>, UtyExprs.UtyExpr>>>(comp, macros_) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<FSharpList<int>, bool>>>(comp, imports_) + ((h << 6) + (h >> 2)));
        // The package is folded last. A field added to this record needs matching changes here, in
        // Equals and in CompareTo.
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<int>>(comp, package_) + ((h << 6) + (h >> 2)));
        return h;
      }
      /// <summary>
      /// The default hash uses F#'s GenericEqualityComparer.
      /// </summary>
      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      /// <summary>
      /// Formats through F# %+A structured printing. The whole module tree, body and observers
      /// included, is rendered on each call.
      /// </summary>
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UtyQModule, string>>(new PrintfFormat<FSharpFunc<UtyQModule, string>, Unit, string, string, UtyQModule>("%+A")).Invoke(this);
    }
  }
}
