/*
 * Builds statements for the Quartz representation. Two abort constructors collapse Nothing to
 * Nothing, and CombineParallel drops a Nothing operand. Generic factories wrap their arguments in
 * F# function objects over tuples. BuildTransfer reads ts.transferMap without changing it and
 * returns a new Transfer that the caller has to store.
 */
using static Cyvenia.Core.Declarations;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using Cyvenia.Quartz.Statements;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using static Cyvenia.Systems.Aif;

namespace Cyvenia.TeachingTools
{
    public static partial class Quartz
    {
        /// <summary>
        /// Equality uses F# structural comparison. CombineParallel(Nothing, x) returns x, and
        /// CombineParallel(x, Nothing) returns x. Only when both operands are something else is a
        /// Parallel node built.
        /// </summary>
        internal static Stmt CombineParallel(Stmt s1, Stmt s2) => s1.Equals(Stmt.Nothing, LanguagePrimitives.GenericEqualityComparer) ? s2 : s2.Equals(Stmt.Nothing, LanguagePrimitives.GenericEqualityComparer) ? s1 : Stmt.NewParallel(new Tuple<Stmt, Stmt>(s1, s2));

        /// <summary>
        /// An empty body needs no abort, so Nothing is returned unwrapped. Any other statement is
        /// wrapped with its condition.
        /// </summary>
        internal static Stmt AbortIf(Stmt s, BoolExpr b) => s.Equals(Stmt.Nothing, LanguagePrimitives.GenericEqualityComparer) ? Stmt.Nothing : Stmt.NewAbortI(new Tuple<Stmt, BoolExpr>(s, b));

        /// <summary>
        /// Works like AbortIf but builds the AbortWI case instead of AbortI.
        /// </summary>
        internal static Stmt AbortWeakly(Stmt s, BoolExpr b) => s.Equals(Stmt.Nothing, LanguagePrimitives.GenericEqualityComparer) ? Stmt.Nothing : Stmt.NewAbortWI(new Tuple<Stmt, BoolExpr>(s, b));

        /// <summary>
        /// Each factory in this group only passes its arguments to a wrapper constructor. T1 and T2
        /// are carried in the tuple type and never inspected here.
        /// </summary>
        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeSequenceFunc<T1, T2>(Stmt s2) => new StmtSequencer<T1, T2>(s2);

        internal static FSharpFunc<Tuple<BoolExpr, T1, T2>, Tuple<BoolExpr, T1, T2>> MakeGuardFunc<T1, T2>(BoolExpr c) => new ConditionConjoiner<T1, T2>(c);

        /// <summary>
        /// This and the Later variant take the same arguments but build different wrapper classes.
        /// </summary>
        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeSequenceWithGuard<T1, T2>(Stmt s, BoolExpr c) => new WhileDoStmtWrapper<T1, T2>(s, c);

        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeSequenceWithGuardLater<T1, T2>(Stmt s, BoolExpr c) => new WhileDoStmtWrapperAlt<T1, T2>(s, c);

        /// <summary>
        /// Argument order differs between the Guard and Branch factories, (c, l) versus (l, c), to
        /// match each constructor.
        /// </summary>
        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeLabelledGuard<T1, T2>(BoolExpr c, QName l) => new InterruptWrapper<T1, T2>(c, l);

        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeLabelledGuardLater<T1, T2>(BoolExpr c, QName l) => new WeakInterruptWrapper<T1, T2>(c, l);

        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeLabelledBranch<T1, T2>(QName l, BoolExpr c) => new LabelledInterruptWrapper<T1, T2>(l, c);

        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeLabelledBranchLater<T1, T2>(QName l, BoolExpr c) => new LabelledWeakInterruptWrapper<T1, T2>(l, c);

        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeGuardedDelay<T1, T2>(BoolExpr c) => new AssumeWrapper<T1, T2>(c);

        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeGuardedSkip<T1, T2>(BoolExpr c) => new AssertWrapper<T1, T2>(c);

        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeGuardedPause<T1, T2>(BoolExpr c) => new AssumeWrapperAlt<T1, T2>(c);

        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeGuardedWait<T1, T2>(BoolExpr c) => new AssertWrapperAlt<T1, T2>(c);

        internal static FSharpFunc<Tuple<T1, T2, Stmt>, Tuple<T1, T2, Stmt>> MakeDeclarationScope<T1, T2>(FSharpList<Tuple<QName, Decl>> xdcl) => new LocalDeclWrapper<T1, T2>(xdcl);

        /// <summary>
        /// Returns qn's transfer with one more edge, guarded by goDepth, to qnNew. The type and storage
        /// fields come from qnD, not from the stored transfer.
        /// </summary>
        internal static Transfer BuildTransfer(FrontSOS ts, BoolExpr goDepth, QName qn, Decl qnD, QName qnNew)
        {
            FSharpList<Tuple<BoolExpr, QName>> xxs;
            try
            {
                // MapModule.Find throws when qn has no entry. The catch turns that, or any other
                // failure, into an empty list, so the first edge for a name starts a fresh list.
                xxs = MapModule.Find<QName, Transfer>(qn, ts.transferMap).selections;
            }
            catch (Exception)
            {
                xxs = FSharpList<Tuple<BoolExpr, QName>>.Empty;
            }
            FSharpList<Tuple<BoolExpr, QName>> xycs = xxs;
            // The new edge is consed at the head. For example, [(b1,q1)] becomes
            // [(goDepth,qnNew),(b1,q1)].
            return new Transfer(qn, qnD.type, qnD.storage, FSharpList<Tuple<BoolExpr, QName>>.Cons(new Tuple<BoolExpr, QName>(goDepth, qnNew), xycs));
        }
    }
}
