// Typed Quartz statements (Cyvenia.Quartz.Statements): the result of the elaboration of the
// untyped syntax trees (UtyStmts.Uty2Module) and the input of Compiler.Compile and of the teaching
// step semantics (TeachingTools.Quartz.FrontTrans).
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using QName = Cyvenia.Core.Names.QName;
using Decl = Cyvenia.Core.Declarations.Decl;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using Expr = Cyvenia.Core.Expressions.Expr;
using ProofGoal = Cyvenia.Core.Specifications.ProofGoal;

namespace Cyvenia.Quartz.Statements
{
    /// <summary>
    /// Typed statements: nothing, an action, a pause with its label, conditionals, sequences,
    /// synchronous parallel (terminating when both sides have terminated), do-while and while-do
    /// loops, the four suspensions (SuspendI/SuspendWI carry the label of their immediate form),
    /// the four aborts, during, local declarations, module calls (module name, instance name,
    /// arguments; None for an omitted one) and continuous flows (label, next label, flow actions,
    /// optional termination condition).
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class Stmt : IEquatable<Stmt>, IStructuralEquatable, IComparable<Stmt>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number from 0 to 19. The base constructor of each case class fixes it, and it
        /// matches both the constant in Tags and the index in that case's UnionCase attribute. It
        /// decides the first step of ordering, hashing and equality.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// The constructor is internal, so only the nested case classes can derive from Stmt, and
        /// each one passes its own fixed tag.
        /// </summary>
        internal Stmt(int _tag) { this._tag = _tag; }

        /// <summary>
        /// Names for the values of Tag, so a switch on Tag can say Tags.Sequence instead of 4.
        /// These numbers must stay equal to the ones each case class passes to the base constructor
        /// and the ones the Is properties test.
        /// </summary>
        public static class Tags
        {
            public const int Nothing = 0;
            public const int Action = 1;
            public const int Pause = 2;
            public const int Conditional = 3;
            public const int Sequence = 4;
            public const int Parallel = 5;
            public const int DoWhile = 6;
            public const int WhileDo = 7;
            public const int Suspend = 8;
            public const int SuspendW = 9;
            public const int SuspendI = 10;
            public const int SuspendWI = 11;
            public const int Abort = 12;
            public const int AbortW = 13;
            public const int AbortI = 14;
            public const int AbortWI = 15;
            public const int During = 16;
            public const int LocDec = 17;
            public const int ModuleCall = 18;
            public const int ContFlow = 19;
        }

        /// <summary>
        /// Read-only view of _tag for switches outside the assembly; compare it against the Tags
        /// constants.
        /// </summary>
        public int Tag => _tag;

        /// <summary>The payload of a case (null for Nothing); order, hash and equality go through it.</summary>
        internal abstract object Payload { get; }

        /// <summary>
        /// One shared instance serves every use of Nothing, so the Nothing property returns the
        /// same object every time instead of allocating.
        /// </summary>
        internal static readonly Stmt _unique_Nothing = new _Nothing();
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Stmt Nothing => _unique_Nothing;
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static Stmt NewAction(Cyvenia.Core.Actions.Action item) => new Action(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static Stmt NewPause(QName item) => new Pause(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static Stmt NewConditional(Tuple<BoolExpr, Stmt, Stmt> item) => new Conditional(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static Stmt NewSequence(Tuple<Stmt, Stmt> item) => new Sequence(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        public static Stmt NewParallel(Tuple<Stmt, Stmt> item) => new Parallel(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        public static Stmt NewDoWhile(Tuple<Stmt, BoolExpr> item) => new DoWhile(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        public static Stmt NewWhileDo(Tuple<Stmt, BoolExpr> item) => new WhileDo(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        public static Stmt NewSuspend(Tuple<Stmt, BoolExpr> item) => new Suspend(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
        public static Stmt NewSuspendW(Tuple<Stmt, BoolExpr> item) => new SuspendW(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
        public static Stmt NewSuspendI(Tuple<QName, Stmt, BoolExpr> item) => new SuspendI(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
        public static Stmt NewSuspendWI(Tuple<QName, Stmt, BoolExpr> item) => new SuspendWI(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
        public static Stmt NewAbort(Tuple<Stmt, BoolExpr> item) => new Abort(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
        public static Stmt NewAbortW(Tuple<Stmt, BoolExpr> item) => new AbortW(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
        public static Stmt NewAbortI(Tuple<Stmt, BoolExpr> item) => new AbortI(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
        public static Stmt NewAbortWI(Tuple<Stmt, BoolExpr> item) => new AbortWI(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
        public static Stmt NewDuring(Tuple<Stmt, Stmt> item) => new During(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
        public static Stmt NewLocDec(Tuple<FSharpList<Tuple<QName, Decl>>, Stmt> item) => new LocDec(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
        public static Stmt NewModuleCall(Tuple<QName, QName, FSharpList<FSharpOption<Expr>>> item) => new ModuleCall(item);
        [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
        public static Stmt NewContFlow(Tuple<QName, QName, FSharpList<Cyvenia.Core.Actions.Action>, FSharpOption<BoolExpr>> item) => new ContFlow(item);

        /// <summary>
        /// Each Is property tests only the tag and never casts. After a true result, cast to the
        /// matching nested class to read Item.
        /// </summary>
        public bool IsNothing => _tag == 0;
        public bool IsAction => _tag == 1;
        public bool IsPause => _tag == 2;
        public bool IsConditional => _tag == 3;
        public bool IsSequence => _tag == 4;
        public bool IsParallel => _tag == 5;
        public bool IsDoWhile => _tag == 6;
        public bool IsWhileDo => _tag == 7;
        public bool IsSuspend => _tag == 8;
        public bool IsSuspendW => _tag == 9;
        public bool IsSuspendI => _tag == 10;
        public bool IsSuspendWI => _tag == 11;
        public bool IsAbort => _tag == 12;
        public bool IsAbortW => _tag == 13;
        public bool IsAbortI => _tag == 14;
        public bool IsAbortWI => _tag == 15;
        public bool IsDuring => _tag == 16;
        public bool IsLocDec => _tag == 17;
        public bool IsModuleCall => _tag == 18;
        public bool IsContFlow => _tag == 19;

        /// <summary>
        /// The hidden case class for Nothing has no data. The base comparison, hash and equality
        /// all see its null payload.
        /// </summary>
        [Serializable] internal sealed class _Nothing : Stmt { internal _Nothing() : base(0) { } internal override object Payload => null; }
        /// <summary>
        /// Every case class keeps its payload in one readonly field, exposes it as Item and returns
        /// it as Payload. That lets the base class order, hash and compare all twenty cases without
        /// per-case code.
        /// </summary>
        [Serializable] public class Action : Stmt { internal readonly Cyvenia.Core.Actions.Action item; internal Action(Cyvenia.Core.Actions.Action item) : base(1) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 1, 0)] public Cyvenia.Core.Actions.Action Item => item; internal override object Payload => item; }
        [Serializable] public class Pause : Stmt { internal readonly QName item; internal Pause(QName item) : base(2) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 2, 0)] public QName Item => item; internal override object Payload => item; }
        /// <summary>
        /// Conditional, Sequence, Parallel and During keep their child statements inside the
        /// payload tuple. The comparer passed down therefore reaches the children through the
        /// tuple's own structural comparison.
        /// </summary>
        [Serializable] public class Conditional : Stmt { internal readonly Tuple<BoolExpr, Stmt, Stmt> item; internal Conditional(Tuple<BoolExpr, Stmt, Stmt> item) : base(3) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 3, 0)] public Tuple<BoolExpr, Stmt, Stmt> Item => item; internal override object Payload => item; }
        [Serializable] public class Sequence : Stmt { internal readonly Tuple<Stmt, Stmt> item; internal Sequence(Tuple<Stmt, Stmt> item) : base(4) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 4, 0)] public Tuple<Stmt, Stmt> Item => item; internal override object Payload => item; }
        [Serializable] public class Parallel : Stmt { internal readonly Tuple<Stmt, Stmt> item; internal Parallel(Tuple<Stmt, Stmt> item) : base(5) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 5, 0)] public Tuple<Stmt, Stmt> Item => item; internal override object Payload => item; }
        [Serializable] public class DoWhile : Stmt { internal readonly Tuple<Stmt, BoolExpr> item; internal DoWhile(Tuple<Stmt, BoolExpr> item) : base(6) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 6, 0)] public Tuple<Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class WhileDo : Stmt { internal readonly Tuple<Stmt, BoolExpr> item; internal WhileDo(Tuple<Stmt, BoolExpr> item) : base(7) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 7, 0)] public Tuple<Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class Suspend : Stmt { internal readonly Tuple<Stmt, BoolExpr> item; internal Suspend(Tuple<Stmt, BoolExpr> item) : base(8) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 8, 0)] public Tuple<Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class SuspendW : Stmt { internal readonly Tuple<Stmt, BoolExpr> item; internal SuspendW(Tuple<Stmt, BoolExpr> item) : base(9) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 9, 0)] public Tuple<Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class SuspendI : Stmt { internal readonly Tuple<QName, Stmt, BoolExpr> item; internal SuspendI(Tuple<QName, Stmt, BoolExpr> item) : base(10) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 10, 0)] public Tuple<QName, Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class SuspendWI : Stmt { internal readonly Tuple<QName, Stmt, BoolExpr> item; internal SuspendWI(Tuple<QName, Stmt, BoolExpr> item) : base(11) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 11, 0)] public Tuple<QName, Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class Abort : Stmt { internal readonly Tuple<Stmt, BoolExpr> item; internal Abort(Tuple<Stmt, BoolExpr> item) : base(12) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 12, 0)] public Tuple<Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class AbortW : Stmt { internal readonly Tuple<Stmt, BoolExpr> item; internal AbortW(Tuple<Stmt, BoolExpr> item) : base(13) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 13, 0)] public Tuple<Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class AbortI : Stmt { internal readonly Tuple<Stmt, BoolExpr> item; internal AbortI(Tuple<Stmt, BoolExpr> item) : base(14) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 14, 0)] public Tuple<Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class AbortWI : Stmt { internal readonly Tuple<Stmt, BoolExpr> item; internal AbortWI(Tuple<Stmt, BoolExpr> item) : base(15) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 15, 0)] public Tuple<Stmt, BoolExpr> Item => item; internal override object Payload => item; }
        [Serializable] public class During : Stmt { internal readonly Tuple<Stmt, Stmt> item; internal During(Tuple<Stmt, Stmt> item) : base(16) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 16, 0)] public Tuple<Stmt, Stmt> Item => item; internal override object Payload => item; }
        [Serializable] public class LocDec : Stmt { internal readonly Tuple<FSharpList<Tuple<QName, Decl>>, Stmt> item; internal LocDec(Tuple<FSharpList<Tuple<QName, Decl>>, Stmt> item) : base(17) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 17, 0)] public Tuple<FSharpList<Tuple<QName, Decl>>, Stmt> Item => item; internal override object Payload => item; }
        [Serializable] public class ModuleCall : Stmt { internal readonly Tuple<QName, QName, FSharpList<FSharpOption<Expr>>> item; internal ModuleCall(Tuple<QName, QName, FSharpList<FSharpOption<Expr>>> item) : base(18) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 18, 0)] public Tuple<QName, QName, FSharpList<FSharpOption<Expr>>> Item => item; internal override object Payload => item; }
        [Serializable] public class ContFlow : Stmt { internal readonly Tuple<QName, QName, FSharpList<Cyvenia.Core.Actions.Action>, FSharpOption<BoolExpr>> item; internal ContFlow(Tuple<QName, QName, FSharpList<Cyvenia.Core.Actions.Action>, FSharpOption<BoolExpr>> item) : base(19) { this.item = item; } [CompilationMapping(SourceConstructFlags.Field, 19, 0)] public Tuple<QName, QName, FSharpList<Cyvenia.Core.Actions.Action>, FSharpOption<BoolExpr>> Item => item; internal override object Payload => item; }

        /// <summary>
        /// Target of the DebuggerDisplay attribute, so the debugger shows the same text as
        /// ToString.
        /// </summary>
        [SpecialName]
        internal object __DebugDisplay() => ToString();

        /// <summary>
        /// Orders first by case number, then by payload. Example: Pause (2) against Sequence (4)
        /// returns 2 - 4 = -2, so cases sort in the order of Tags. Two Nothing values have equal
        /// tags and null payloads.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The direct cast throws InvalidCastException when obj is some other type. A null obj
            // passes the cast and is handled on the next line.
            Stmt that = (Stmt)obj;
            // Any statement sorts after null.
            if (that == null) return 1;
            // The tag difference lies between -19 and 19, so this subtraction cannot overflow.
            if (_tag != that._tag) return _tag - that._tag;
            // Same case, so the payloads are compared with comp, whether each is a single value or
            // a tuple.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<object>(comp, Payload, that.Payload);
        }
        /// <summary>
        /// Both one-argument CompareTo overloads pass the F# generic comparer as the default comp.
        /// </summary>
        public int CompareTo(Stmt obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        /// <summary>
        /// Casts first, so an argument that is not a Stmt throws here before any comparison takes
        /// place.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((Stmt)obj, LanguagePrimitives.GenericComparer);
        /// <summary>
        /// Mixes the tag into the payload hash, so equal payloads under different cases can hash
        /// apart.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int num = _tag;
            // Only Nothing has a null payload, so its hash is its tag, 0.
            if (Payload == null) return num;
            // Example for a Sequence (tag 4): 4 << 6 is 256 and 4 >> 2 is 1, so the result is
            // -1640531527 plus the payload hash plus 257.
            return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, Payload) + ((num << 6) + (num >> 2)));
        }
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Returns true only when obj is a Stmt of the same case whose payload is equal under comp.
        /// A null obj or another type gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            Stmt that = obj as Stmt;
            return that != null && _tag == that._tag && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, Payload, that.Payload);
        }
        /// <summary>
        /// Uses the F# equivalence-relation comparer, under which a NaN value counts as equal to
        /// itself.
        /// </summary>
        public bool Equals(Stmt obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        /// <summary>
        /// Routes through the typed Equals. The as cast turns a non-Stmt into null, which then
        /// compares unequal.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as Stmt);
        /// <summary>
        /// Formats with the F# %+A pattern, which prints the case name and the structure of its
        /// payload. The text is built again on each call.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Stmt, string>>(new PrintfFormat<FSharpFunc<Stmt, string>, Unit, string, string, Stmt>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A statement with its declarations: the name index of the module, observer or driver,
    /// its declarations and its statement.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DeclStmt : IEquatable<DeclStmt>, IStructuralEquatable, IComparable<DeclStmt>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Integer index for the name of the module, observer or driver. It is boxed into the
        /// Fields array for comparison.
        /// </summary>
        internal readonly int name_;
        internal readonly FSharpList<Tuple<QName, Decl>> decls_;
        internal readonly Stmt stmt_;
        /// <summary>
        /// Stores the three parts as given, without checks; the record does not change after
        /// construction.
        /// </summary>
        public DeclStmt(int name, FSharpList<Tuple<QName, Decl>> decls, Stmt stmt) { name_ = name; decls_ = decls; stmt_ = stmt; }
        public int name => name_;
        public FSharpList<Tuple<QName, Decl>> decls => decls_;
        public Stmt stmt => stmt_;
        /// <summary>
        /// Packs the fields in a fixed order: name, decls, stmt. Both sides of every comparison,
        /// hash or equality come from this same method, so positions line up. A new array is
        /// allocated on each call.
        /// </summary>
        object[] Fields() => new object[] { name_, decls_, stmt_ };
        /// <summary>
        /// A null argument makes this record sort after it, giving 1. An argument of another type
        /// makes the cast throw.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : Cyvenia.Systems.Aif.CompareFields(comp, Fields(), ((DeclStmt)obj).Fields());
        public int CompareTo(DeclStmt obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        /// <summary>
        /// Hashes the same field array that Equals inspects, passing the caller's comp along.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => Cyvenia.Systems.Aif.HashFields(comp, Fields());
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// The pattern test makes null and any other type unequal without throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => obj is DeclStmt that && Cyvenia.Systems.Aif.EqualFields(comp, Fields(), that.Fields());
        public bool Equals(DeclStmt obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as DeclStmt);
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DeclStmt, string>>(new PrintfFormat<FSharpFunc<DeclStmt, string>, Unit, string, string, DeclStmt>("%+A")).Invoke(this);
    }

    /// <summary>
    /// An elaborated Quartz module: its name, its interface (decls), its body with the local
    /// declarations made at module level, its observers with their proof goals and its
    /// drivers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class QModule : IEquatable<QModule>, IStructuralEquatable, IComparable<QModule>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The module name is a plain string, unlike the int index that DeclStmt uses.
        /// </summary>
        internal readonly string name_;
        internal readonly FSharpList<Tuple<QName, Decl>> decls_;
        internal readonly DeclStmt body_;
        /// <summary>
        /// Each observer entry pairs an optional DeclStmt with its list of proof goals. An entry
        /// may carry goals with None, which is null, in place of a statement.
        /// </summary>
        internal readonly FSharpList<Tuple<FSharpOption<DeclStmt>, FSharpList<ProofGoal>>> observers_;
        internal readonly FSharpList<DeclStmt> drivers_;
        /// <summary>
        /// Keeps all five parts as given, with no null or consistency checks.
        /// </summary>
        public QModule(string name, FSharpList<Tuple<QName, Decl>> decls, DeclStmt body, FSharpList<Tuple<FSharpOption<DeclStmt>, FSharpList<ProofGoal>>> observers, FSharpList<DeclStmt> drivers)
        {
            name_ = name; decls_ = decls; body_ = body; observers_ = observers; drivers_ = drivers;
        }
        public string name => name_;
        public FSharpList<Tuple<QName, Decl>> decls => decls_;
        public DeclStmt body => body_;
        public FSharpList<Tuple<FSharpOption<DeclStmt>, FSharpList<ProofGoal>>> observers => observers_;
        public FSharpList<DeclStmt> drivers => drivers_;
        /// <summary>
        /// Same scheme as DeclStmt: the five fields, in declaration order, form the array that
        /// comparison, hashing and equality walk.
        /// </summary>
        object[] Fields() => new object[] { name_, decls_, body_, observers_, drivers_ };
        /// <summary>
        /// Null sorts first. Comparing with an object that is not a QModule throws on the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : Cyvenia.Systems.Aif.CompareFields(comp, Fields(), ((QModule)obj).Fields());
        public int CompareTo(QModule obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int GetHashCode(IEqualityComparer comp) => Cyvenia.Systems.Aif.HashFields(comp, Fields());
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is QModule that && Cyvenia.Systems.Aif.EqualFields(comp, Fields(), that.Fields());
        public bool Equals(QModule obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as QModule);
        /// <summary>
        /// %+A recurses into the body, the observers and the drivers, so the text for a large
        /// module can be long.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QModule, string>>(new PrintfFormat<FSharpFunc<QModule, string>, Unit, string, string, QModule>("%+A")).Invoke(this);
    }
}
