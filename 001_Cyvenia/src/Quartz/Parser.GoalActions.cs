/*
 * Supplies parser reduction actions: each nested class is a function from the parse state to a
 * boxed value. It reads the values of a production's right-hand-side symbols by 1-based position
 * with GetInput and unboxes them to the types it expects. Leaf actions return fixed values such as
 * a verification-task flag, an empty list or an auxiliary root name, while the larger ones
 * assemble proof goals and declaration-statement entries. The "Single" style actions yield a
 * one-element goal list, and the "Chain" style ones cons a new goal onto the list already built
 * for a later symbol, so a right-recursive rule yields goals in source order. Each class exposes
 * one static instance holding no state, so the same object serves every reduction.
 */
using System;
using System.Diagnostics;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Quartz
{
    using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;
    using static Cyvenia.Core.Names;
    using VerifTask = Cyvenia.Core.Specifications.VerifTask;
    using Decl = Cyvenia.Core.Declarations.Decl;
    using UtyExpr = UtyExprs.UtyExpr;
    using UtyProofGoal = UtyStmts.UtyProofGoal;
    using UtyDeclStmt = UtyStmts.UtyDeclStmt;
    using UtyStmt = UtyStmts.UtyStmt;

    public static partial class Parser
    {
        [Serializable]
        internal sealed class DisProveSemanticAction : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// DebuggerNonUserCode makes the debugger step over this empty constructor; the static
            /// readonly field at the end of each class creates the instance the parser tables use.
            /// </summary>
            [DebuggerNonUserCode]
            internal DisProveSemanticAction()
            {
            }

            /// <summary>
            /// Ignores the parse state and returns the DisProveA task value, so the production's
            /// symbols contribute nothing to the result.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                return VerifTask.DisProveA;
            }

            /// <summary>
            /// Shared instance; with no instance fields, reusing it across reductions carries
            /// nothing from one call to the next.
            /// </summary>
            internal static readonly DisProveSemanticAction DisProveSemanticInstance = new DisProveSemanticAction();
        }

        [Serializable]
        internal sealed class QNameListInputAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal QNameListInputAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Passes through the name list from symbol 2 unchanged, and symbol 1 is not read.
                // UnboxGeneric raises a cast exception if the grammar gives that symbol a value of
                // another type.
                return UnboxGeneric<FSharpList<QName>>(parseState.GetInput(2));
            }

            internal static readonly QNameListInputAction QNameListInputInstance = new QNameListInputAction();
        }

        [Serializable]
        internal sealed class EmptyQNameListAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EmptyQNameListAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Yields the empty list rather than null, so an empty name-list production
                // produces the same list type as the pass-through actions.
                return FSharpList<QName>.Empty;
            }

            internal static readonly EmptyQNameListAction EmptyQNameListInstance = new EmptyQNameListAction();
        }

        [Serializable]
        internal sealed class SecondQNameListInputAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SecondQNameListInputAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Same pass-through as QNameListInputAction, but from symbol 3, for a production
                // with one more leading symbol.
                return UnboxGeneric<FSharpList<QName>>(parseState.GetInput(3));
            }

            internal static readonly SecondQNameListInputAction SecondQNameListInputInstance = new SecondQNameListInputAction();
        }

        [Serializable]
        internal sealed class SpecAssumeSingleAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal SpecAssumeSingleAction()
            {
            }

            /// <summary>
            /// Reads the name from symbol 1 and the expression from symbol 4; symbols 2 and 3 are
            /// not read.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(4));
                // A one-element list is returned, rather than a bare goal, so this result has the
                // same type as the list the chain form extends.
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssume(obsName, utyExpr), FSharpList<UtyProofGoal>.Empty);
            }

            internal static readonly SpecAssumeSingleAction SpecAssumeSingleInstance = new SpecAssumeSingleAction();
        }

        [Serializable]
        internal sealed class SpecAssumeChainAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal SpecAssumeChainAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(4));
                // Symbol 6 holds the goals already reduced for the rest of the sequence. For
                // source goals A then B, the inner reduction yields [B], and consing here yields
                // [A; B], keeping source order.
                FSharpList<UtyProofGoal> proofConstr = UnboxGeneric<FSharpList<UtyProofGoal>>(parseState.GetInput(6));
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssume(obsName, utyExpr), proofConstr);
            }

            internal static readonly SpecAssumeChainAction SpecAssumeChainInstance = new SpecAssumeChainAction();
        }

        [Serializable]
        internal sealed class SpecAssertSingleAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal SpecAssertSingleAction()
            {
            }

            /// <summary>
            /// Symbols 1, 2, 3, 6 and 7 give the name, task flag, assume names, expression and
            /// second name list, passed to NewUtySpecAssert in that order; symbols 4 and 5 are not
            /// read.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                VerifTask verifTask = UnboxGeneric<VerifTask>(parseState.GetInput(2));
                FSharpList<QName> assumes = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(3));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(6));
                FSharpList<QName> reqires = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(7));
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssert(obsName, verifTask, assumes, utyExpr, reqires), FSharpList<UtyProofGoal>.Empty);
            }

            internal static readonly SpecAssertSingleAction SpecAssertSingleInstance = new SpecAssertSingleAction();
        }

        [Serializable]
        internal sealed class SpecAssertChainAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal SpecAssertChainAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                VerifTask verifTask = UnboxGeneric<VerifTask>(parseState.GetInput(2));
                FSharpList<QName> assumes = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(3));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(6));
                FSharpList<QName> reqires = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(7));
                // The tail goals come from symbol 9, and symbol 8 is not read; the fields before
                // it use the same positions as SpecAssertSingleAction.
                FSharpList<UtyProofGoal> proofConstr = UnboxGeneric<FSharpList<UtyProofGoal>>(parseState.GetInput(9));
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssert(obsName, verifTask, assumes, utyExpr, reqires), proofConstr);
            }

            internal static readonly SpecAssertChainAction SpecAssertChainInstance = new SpecAssertChainAction();
        }

        [Serializable]
        internal sealed class ProveAssertNoFlagAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal ProveAssertNoFlagAction()
            {
            }

            /// <summary>
            /// With no task symbol, the task is fixed to ProveA and each later index shifts down by
            /// one relative to SpecAssertSingleAction: assume names come from symbol 2, the
            /// expression from 5 and the second list from 6.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                FSharpList<QName> assumes = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(2));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(5));
                FSharpList<QName> reqires = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(6));
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssert(obsName, VerifTask.ProveA, assumes, utyExpr, reqires), FSharpList<UtyProofGoal>.Empty);
            }

            internal static readonly ProveAssertNoFlagAction ProveAssertNoFlagInstance = new ProveAssertNoFlagAction();
        }

        [Serializable]
        internal sealed class ProveAssertChainAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal ProveAssertChainAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                FSharpList<QName> assumes = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(2));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(5));
                FSharpList<QName> reqires = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(6));
                // Tail goals come from symbol 8 here, versus 9 in SpecAssertChainAction, because
                // the task symbol is absent.
                FSharpList<UtyProofGoal> proofConstr = UnboxGeneric<FSharpList<UtyProofGoal>>(parseState.GetInput(8));
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssert(obsName, VerifTask.ProveA, assumes, utyExpr, reqires), proofConstr);
            }

            internal static readonly ProveAssertChainAction ProveAssertChainInstance = new ProveAssertChainAction();
        }

        [Serializable]
        internal sealed class AssertWithoutQNamesAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal AssertWithoutQNamesAction()
            {
            }

            /// <summary>
            /// The production has no assume-list symbol, so NewUtySpecAssert gets an empty assume
            /// list while the task still comes from symbol 2. The expression sits at 5 and the
            /// second list at 6.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                VerifTask verifTask = UnboxGeneric<VerifTask>(parseState.GetInput(2));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(5));
                FSharpList<QName> reqires = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(6));
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssert(obsName, verifTask, FSharpList<QName>.Empty, utyExpr, reqires), FSharpList<UtyProofGoal>.Empty);
            }

            internal static readonly AssertWithoutQNamesAction AssertWithoutQNamesInstance = new AssertWithoutQNamesAction();
        }

        [Serializable]
        internal sealed class AssertWithoutQNamesChainAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal AssertWithoutQNamesChainAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                VerifTask verifTask = UnboxGeneric<VerifTask>(parseState.GetInput(2));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(5));
                FSharpList<QName> reqires = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(6));
                // The tail comes from symbol 8, with symbol 7 not read; the new assert goal is put
                // in front of it.
                FSharpList<UtyProofGoal> proofConstr = UnboxGeneric<FSharpList<UtyProofGoal>>(parseState.GetInput(8));
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssert(obsName, verifTask, FSharpList<QName>.Empty, utyExpr, reqires), proofConstr);
            }

            internal static readonly AssertWithoutQNamesChainAction AssertWithoutQNamesChainInstance = new AssertWithoutQNamesChainAction();
        }

        [Serializable]
        internal sealed class ProveAssumeAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal ProveAssumeAction()
            {
            }

            /// <summary>
            /// Despite the class name, this builds an assert goal through NewUtySpecAssert with
            /// task ProveA and no assume names. With neither a task symbol nor an assume-list
            /// symbol, the expression is at symbol 4 and the second list at 5.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(4));
                FSharpList<QName> reqires = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(5));
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssert(obsName, VerifTask.ProveA, FSharpList<QName>.Empty, utyExpr, reqires), FSharpList<UtyProofGoal>.Empty);
            }

            internal static readonly ProveAssumeAction ProveAssumeInstance = new ProveAssumeAction();
        }

        [Serializable]
        internal sealed class ProveAssumeChainAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal ProveAssumeChainAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                QName obsName = UnboxGeneric<QName>(parseState.GetInput(1));
                UtyExpr utyExpr = UnboxGeneric<UtyExpr>(parseState.GetInput(4));
                FSharpList<QName> reqires = UnboxGeneric<FSharpList<QName>>(parseState.GetInput(5));
                // Tail goals sit at symbol 7, and symbol 6 is not read; the new goal is consed in
                // front of them, as in the other chain actions.
                FSharpList<UtyProofGoal> proofConstr = UnboxGeneric<FSharpList<UtyProofGoal>>(parseState.GetInput(7));
                return FSharpList<UtyProofGoal>.Cons(UtyProofGoal.NewUtySpecAssert(obsName, VerifTask.ProveA, FSharpList<QName>.Empty, utyExpr, reqires), proofConstr);
            }

            internal static readonly ProveAssumeChainAction ProveAssumeChainInstance = new ProveAssumeChainAction();
        }

        [Serializable]
        internal sealed class IntInputAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal IntInputAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Returns the int from symbol 1. It is unboxed and then boxed again because Invoke
                // returns object, and the unbox checks that the symbol really carries an int.
                return UnboxGeneric<int>(parseState.GetInput(1));
            }

            internal static readonly IntInputAction IntInputInstance = new IntInputAction();
        }

        [Serializable]
        internal sealed class ObserverNameAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal ObserverNameAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Reads no symbol; it derives a root QName from NewAuxName applied to the literal,
                // so the result does not depend on the parsed text.
                return RootOfQName(NewAuxName("observer"));
            }

            internal static readonly ObserverNameAction ObserverNameInstance = new ObserverNameAction();
        }

        [Serializable]
        internal sealed class SecondIntInputAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal SecondIntInputAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Same body as IntInputAction: the int from symbol 1 is passed through.
                return UnboxGeneric<int>(parseState.GetInput(1));
            }

            internal static readonly SecondIntInputAction SecondIntInputInstance = new SecondIntInputAction();
        }

        [Serializable]
        internal sealed class DriverNameAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal DriverNameAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Like ObserverNameAction, but with the driver literal; no symbol is read.
                return RootOfQName(NewAuxName("driver"));
            }

            internal static readonly DriverNameAction DriverNameInstance = new DriverNameAction();
        }

        [Serializable]
        internal sealed class EmptyDeclListAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal EmptyDeclListAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Returns an empty list of (declaration statement, goal list) pairs. The DeclStmt
                // actions below cons onto a list of exactly this type taken from their last
                // symbol, so this value can end that recursion.
                return FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>.Empty;
            }

            internal static readonly EmptyDeclListAction EmptyDeclListInstance = new EmptyDeclListAction();
        }

        [Serializable]
        internal sealed class DeclStmtWithBodyAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal DeclStmtWithBodyAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Takes the line number from symbol 2, declarations from 6, statement from 9,
                // goals from 11 and the rest of the entry list from 13; the other symbols are not
                // read.
                int lineNumber = UnboxGeneric<int>(parseState.GetInput(2));
                FSharpList<System.Tuple<QName, Decl>> decls = UnboxGeneric<FSharpList<System.Tuple<QName, Decl>>>(parseState.GetInput(6));
                UtyStmt stmt = UnboxGeneric<UtyStmt>(parseState.GetInput(9));
                FSharpList<UtyProofGoal> proofConstr = UnboxGeneric<FSharpList<UtyProofGoal>>(parseState.GetInput(11));
                FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>> usList = UnboxGeneric<FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>>(parseState.GetInput(13));
                // The new pair, a UtyDeclStmt with its goal list, is consed onto the rest, so for
                // two entries in source order the inner reduction yields [second] and this one
                // yields [first; second].
                return FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>.Cons(new System.Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>(new UtyDeclStmt(lineNumber, decls, stmt), proofConstr), usList);
            }

            internal static readonly DeclStmtWithBodyAction DeclStmtWithBodyInstance = new DeclStmtWithBodyAction();
        }

        [Serializable]
        internal sealed class DeclStmtWithGoalsAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal DeclStmtWithGoalsAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Uses the same line, declaration and statement positions as
                // DeclStmtWithBodyAction, but reads no goal list.
                int lineNumber = UnboxGeneric<int>(parseState.GetInput(2));
                FSharpList<System.Tuple<QName, Decl>> decls = UnboxGeneric<FSharpList<System.Tuple<QName, Decl>>>(parseState.GetInput(6));
                UtyStmt stmt = UnboxGeneric<UtyStmt>(parseState.GetInput(9));
                FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>> usList = UnboxGeneric<FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>>(parseState.GetInput(12));
                // The pair carries an empty goal list, and the rest of the entry list comes from
                // symbol 12 instead of 13.
                return FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>.Cons(new System.Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>(new UtyDeclStmt(lineNumber, decls, stmt), FSharpList<UtyProofGoal>.Empty), usList);
            }

            internal static readonly DeclStmtWithGoalsAction DeclStmtWithGoalsInstance = new DeclStmtWithGoalsAction();
        }

        [Serializable]
        internal sealed class DeclStmtNothingAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal DeclStmtNothingAction()
            {
            }

            /// <summary>
            /// Reads no declaration or statement symbols. Goals come from symbol 4 and the rest of
            /// the entry list from 6.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                int lineNumber = UnboxGeneric<int>(parseState.GetInput(2));
                FSharpList<UtyProofGoal> proofConstr = UnboxGeneric<FSharpList<UtyProofGoal>>(parseState.GetInput(4));
                FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>> usList = UnboxGeneric<FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>>(parseState.GetInput(6));
                // The entry gets an empty declaration list and a UtyNothing statement built from
                // ParsedLineNo, while the UtyDeclStmt itself takes the line number read from
                // symbol 2.
                return FSharpList<Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>>.Cons(new System.Tuple<UtyDeclStmt, FSharpList<UtyProofGoal>>(new UtyDeclStmt(lineNumber, FSharpList<System.Tuple<QName, Decl>>.Empty, UtyStmt.NewUtyNothing(ParsedLineNo)), proofConstr), usList);
            }

            internal static readonly DeclStmtNothingAction DeclStmtNothingInstance = new DeclStmtNothingAction();
        }

        [Serializable]
        internal sealed class EmptyDeclStmtListAction : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCodeAttribute]
            internal EmptyDeclStmtListAction()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Returns an empty list of bare UtyDeclStmt values, a different type from
                // EmptyDeclListAction's list of pairs. A production unboxing the pair-list type
                // from this value would fail at the cast.
                return FSharpList<UtyDeclStmt>.Empty;
            }

            internal static readonly EmptyDeclStmtListAction EmptyDeclStmtListInstance = new EmptyDeclStmtListAction();
        }
    }
}
