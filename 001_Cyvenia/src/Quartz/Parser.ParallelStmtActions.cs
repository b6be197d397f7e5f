/*
 * Reduction actions for a parser built on FSharp.Text.Parsing. Each nested class is a stateless
 * function object that the parse tables call when a grammar rule is reduced. It reads the
 * already-built values of the rule's symbols through IParseState.GetInput by 1-based position and
 * returns either a new UtyStmt node or a VerifTask value. Most actions unpack a generator tuple
 * (line number, index name, low bound, high bound) and regroup it with a body statement, while the
 * binary actions join a left and a right statement stamped with ParsedLineNo. The positions each
 * action reads must match the symbol order of the rule it is attached to.
 */
using System;
using FSharp.Text.Parsing;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Reflection;
using static Cyvenia.Core.Names;
using QName = Cyvenia.Core.Names.QName;
using UtyExpr = Cyvenia.Quartz.UtyExprs.UtyExpr;
using UtyStmt = Cyvenia.Quartz.UtyStmts.UtyStmt;
using UtyAction = Cyvenia.Quartz.UtyStmts.UtyAction;
using VerifTask = Cyvenia.Core.Specifications.VerifTask;

namespace Cyvenia.Quartz;

public static partial class Parser
{
    internal sealed partial class GenSyncParOrAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Reads the generator at position 2 and the body at position 5; positions 1, 3 and 4 are
        /// not read. The as-casts with ! yield null rather than throwing when a slot holds another
        /// type, so a mismatch between these indices and the grammar rule only shows up later, when
        /// the node is used.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {

            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(2)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            UtyStmt body =
                ((parseState.GetInput(5)) as UtyStmt)!;
            int lineNo =
                generator.Item1;
            QName indexName =
                generator.Item2;
            UtyExpr lowBound =
                generator.Item3;
            UtyExpr highBound =
                generator.Item4;
            // The generator's own Item1 becomes the node's line number, so the statement is
            // reported at the generator's line rather than at ParsedLineNo. The remaining three
            // items are regrouped into a nested (index, low, high) triple, the shape the
            // UtyGenSyncParOr case takes.
            return UtyStmt.NewUtyGenSyncParOr(new Tuple<int, Tuple<QName, UtyExpr, UtyExpr>, UtyStmt>(lineNo, new Tuple<QName, UtyExpr, UtyExpr>(indexName, lowBound, highBound), body));
        }

        /// <summary>
        /// Shared instance handed to the parse tables; the class has no fields, so one object can
        /// serve every reduction of this rule.
        /// </summary>
        internal static readonly GenSyncParOrAction Singleton = new GenSyncParOrAction();
    }
    [Serializable]
    internal sealed class GenSyncParAndAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Uses the same slots as GenSyncParOrAction (generator at 2, body at 5) and the same
        /// regrouping; only the UtyStmt case that is built differs.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {

            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(2)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            UtyStmt body =
                ((parseState.GetInput(5)) as UtyStmt)!;
            int lineNo =
                generator.Item1;
            QName indexName =
                generator.Item2;
            UtyExpr lowBound =
                generator.Item3;
            UtyExpr highBound =
                generator.Item4;
            // Line number again comes from generator.Item1, not from ParsedLineNo.
            return UtyStmt.NewUtyGenSyncParAnd(new Tuple<int, Tuple<QName, UtyExpr, UtyExpr>, UtyStmt>(lineNo, new Tuple<QName, UtyExpr, UtyExpr>(indexName, lowBound, highBound), body));
        }

        internal static readonly GenSyncParAndAction Singleton = new GenSyncParAndAction();
    }
    [Serializable]
    internal sealed class GenAsyncParOrAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// For example, if position 2 holds (12, i, lo, hi) and position 5 holds S, the result is
        /// UtyGenAsyncParOr(12, (i, lo, hi), S).
        /// </summary>
        public override object Invoke(IParseState parseState)
        {

            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(2)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            UtyStmt body =
                ((parseState.GetInput(5)) as UtyStmt)!;
            int lineNo =
                generator.Item1;
            QName indexName =
                generator.Item2;
            UtyExpr lowBound =
                generator.Item3;
            UtyExpr highBound =
                generator.Item4;
            return UtyStmt.NewUtyGenAsyncParOr(new Tuple<int, Tuple<QName, UtyExpr, UtyExpr>, UtyStmt>(lineNo, new Tuple<QName, UtyExpr, UtyExpr>(indexName, lowBound, highBound), body));
        }

        internal static readonly GenAsyncParOrAction Singleton = new GenAsyncParOrAction();
    }
    [Serializable]
    internal sealed class GenAsyncParAndAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Same layout as the other generator actions (generator at 2, body at 5), producing the
        /// UtyGenAsyncParAnd case.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {

            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(2)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            UtyStmt body =
                ((parseState.GetInput(5)) as UtyStmt)!;
            int lineNo =
                generator.Item1;
            QName indexName =
                generator.Item2;
            UtyExpr lowBound =
                generator.Item3;
            UtyExpr highBound =
                generator.Item4;
            return UtyStmt.NewUtyGenAsyncParAnd(new Tuple<int, Tuple<QName, UtyExpr, UtyExpr>, UtyStmt>(lineNo, new Tuple<QName, UtyExpr, UtyExpr>(indexName, lowBound, highBound), body));
        }

        internal static readonly GenAsyncParAndAction Singleton = new GenAsyncParAndAction();
    }
    [Serializable]
    internal sealed class GenInterleaveOrAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Same slot layout as the parallel generator actions; builds UtyGenInterleaveOr with the
        /// generator's own line number.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(2)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            UtyStmt body =
                ((parseState.GetInput(5)) as UtyStmt)!;
            int lineNo =
                generator.Item1;
            QName indexName =
                generator.Item2;
            UtyExpr lowBound =
                generator.Item3;
            UtyExpr highBound =
                generator.Item4;


            return UtyStmt.NewUtyGenInterleaveOr(new Tuple<int, Tuple<QName, UtyExpr, UtyExpr>, UtyStmt>(lineNo, new Tuple<QName, UtyExpr, UtyExpr>(indexName, lowBound, highBound), body));
        }

        internal static readonly GenInterleaveOrAction Singleton = new GenInterleaveOrAction();
    }
    [Serializable]
    internal sealed class GenInterleaveAndAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Same slot layout again, producing UtyGenInterleaveAnd; Item1 of the generator supplies
        /// the line.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {

            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(2)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            UtyStmt body =
                ((parseState.GetInput(5)) as UtyStmt)!;
            int lineNo =
                generator.Item1;
            QName indexName =
                generator.Item2;
            UtyExpr lowBound =
                generator.Item3;
            UtyExpr highBound =
                generator.Item4;
            return UtyStmt.NewUtyGenInterleaveAnd(new Tuple<int, Tuple<QName, UtyExpr, UtyExpr>, UtyStmt>(lineNo, new Tuple<QName, UtyExpr, UtyExpr>(indexName, lowBound, highBound), body));
        }

        internal static readonly GenInterleaveAndAction Singleton = new GenInterleaveAndAction();
    }
    [Serializable]
    internal sealed class GenChoiceAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Unlike the parallel and interleave generator actions, the body is read from position 3,
        /// not 5. If the rule's symbol order changes, this index must change with it.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(2)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            UtyStmt body =
                ((parseState.GetInput(3)) as UtyStmt)!;
            int lineNo =
                generator.Item1;
            QName indexName =
                generator.Item2;
            UtyExpr lowBound =
                generator.Item3;
            UtyExpr highBound =
                generator.Item4;
            return UtyStmt.NewUtyGenChoice(new Tuple<int, Tuple<QName, UtyExpr, UtyExpr>, UtyStmt>(lineNo, new Tuple<QName, UtyExpr, UtyExpr>(indexName, lowBound, highBound), body));
        }

        internal static readonly GenChoiceAction Singleton = new GenChoiceAction();
    }
    [Serializable]
    internal sealed class GenContFlowAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Reads the first label at position 1, the second label at 3, the generator at 6, the
        /// action list at 8 and the condition at 11. The generator's Item1 line number is dropped
        /// here and ParsedLineNo is used instead.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            QName firstLabel =
                ((parseState.GetInput(1)) as QName)!;
            QName secondLabel =
                ((parseState.GetInput(3)) as QName)!;
            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(6)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            FSharpList<UtyAction> actions =
                ((parseState.GetInput(8)) as FSharpList<UtyAction>)!;
            UtyExpr condExpr =
                ((parseState.GetInput(11)) as UtyExpr)!;
            // Only Item2 to Item4 of the generator are kept, as the (index, low, high) triple. The
            // condition is wrapped in Some, so this form always carries a guard.
            return UtyStmt.NewUtyGenContFlow(new Tuple<int, QName, QName, Tuple<QName, UtyExpr, UtyExpr>, FSharpList<UtyAction>, FSharpOption<UtyExpr>>(ParsedLineNo, firstLabel, secondLabel, new Tuple<QName, UtyExpr, UtyExpr>(generator.Item2, generator.Item3, generator.Item4), actions, new FSharpOption<UtyExpr>(condExpr)));
        }

        internal static readonly GenContFlowAction Singleton = new GenContFlowAction();
    }
    [Serializable]
    internal sealed class GenContFlowNewLabelAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Only the first label comes from the input, at position 1. The second label is produced
        /// by NewLabelName(). The generator is read at position 4 and the actions at 6, each two
        /// places earlier than in GenContFlowAction.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            QName firstLabel =
                ((parseState.GetInput(1)) as QName)!;
            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(4)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            FSharpList<UtyAction> actions =
                ((parseState.GetInput(6)) as FSharpList<UtyAction>)!;
            // The null cast to FSharpOption is how F# represents None, so the built statement has
            // no condition.
            return UtyStmt.NewUtyGenContFlow(new Tuple<int, QName, QName, Tuple<QName, UtyExpr, UtyExpr>, FSharpList<UtyAction>, FSharpOption<UtyExpr>>(ParsedLineNo, firstLabel, NewLabelName(), new Tuple<QName, UtyExpr, UtyExpr>(generator.Item2, generator.Item3, generator.Item4), actions, (FSharpOption<UtyExpr>?)null));
        }

        internal static readonly GenContFlowNewLabelAction Singleton = new GenContFlowNewLabelAction();
    }
    [Serializable]
    internal sealed class GenContFlowSomeAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Neither label comes from the input. NewLabelName() is called twice, and because C#
        /// evaluates arguments left to right, the first call's result fills the first label. The
        /// generator is read at position 2, the actions at 4 and the condition at 7.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {

            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(2)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            FSharpList<UtyAction> actions =
                ((parseState.GetInput(4)) as FSharpList<UtyAction>)!;
            UtyExpr condExpr =
                ((parseState.GetInput(7)) as UtyExpr)!;
            // The condition is wrapped in Some, so this form keeps a guard even though both labels
            // are generated.
            return UtyStmt.NewUtyGenContFlow(new Tuple<int, QName, QName, Tuple<QName, UtyExpr, UtyExpr>, FSharpList<UtyAction>, FSharpOption<UtyExpr>>(ParsedLineNo, NewLabelName(), NewLabelName(), new Tuple<QName, UtyExpr, UtyExpr>(generator.Item2, generator.Item3, generator.Item4), actions, new FSharpOption<UtyExpr>(condExpr)));
        }

        internal static readonly GenContFlowSomeAction Singleton = new GenContFlowSomeAction();
    }
    [Serializable]
    internal sealed class GenContFlowNoneAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Same as GenContFlowSomeAction minus the condition. Both labels come from NewLabelName(),
        /// the generator is read at position 2 and the actions at 4.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            Tuple<int, QName, UtyExpr, UtyExpr> generator =
                ((parseState.GetInput(2)) as Tuple<int, QName, UtyExpr, UtyExpr>)!;
            FSharpList<UtyAction> actions =
                ((parseState.GetInput(4)) as FSharpList<UtyAction>)!;
            // The null option stands for None, so no guard is attached.
            return UtyStmt.NewUtyGenContFlow(new Tuple<int, QName, QName, Tuple<QName, UtyExpr, UtyExpr>, FSharpList<UtyAction>, FSharpOption<UtyExpr>>(ParsedLineNo, NewLabelName(), NewLabelName(), new Tuple<QName, UtyExpr, UtyExpr>(generator.Item2, generator.Item3, generator.Item4), actions, (FSharpOption<UtyExpr>?)null));
        }

        internal static readonly GenContFlowNoneAction Singleton = new GenContFlowNoneAction();
    }
    [Serializable]
    internal sealed class LetDecAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Reads the bound name at position 3, its value at 5 and the body at 7.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            QName name =
               ((parseState.GetInput(3)) as QName)!;
            UtyExpr value =
                ((parseState.GetInput(5)) as UtyExpr)!;
            UtyStmt body =
                ((parseState.GetInput(7)) as UtyStmt)!;
            // UtyLetDec takes a list of bindings, so the single (name, value) pair is consed onto
            // Empty to form a one-element list [(name, value)], paired with ParsedLineNo and the
            // body.
            return UtyStmt.NewUtyLetDec(new Tuple<int, FSharpList<Tuple<QName, UtyExpr>>, UtyStmt>(ParsedLineNo, FSharpList<Tuple<QName, UtyExpr>>.Cons(new Tuple<QName, UtyExpr>(name, value), FSharpList<Tuple<QName, UtyExpr>>.Empty), body));
        }

        internal static readonly LetDecAction Singleton = new LetDecAction();
    }
    [Serializable]
    internal sealed class SyncParOrStmtAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Binary form: the left statement is read at position 1 and the right at 3, while position
        /// 2 is not read. Operand order is kept, so the left input stays the first statement in the
        /// tuple.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            UtyStmt left =
                ((parseState.GetInput(1)) as UtyStmt)!;
            UtyStmt right =
                ((parseState.GetInput(3)) as UtyStmt)!;
            return UtyStmt.NewUtySyncParOr(new Tuple<int, UtyStmt, UtyStmt>(ParsedLineNo, left, right));
        }

        internal static readonly SyncParOrStmtAction Singleton = new SyncParOrStmtAction();
    }

    [Serializable]
    internal sealed class AsyncParOrStmtAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Same left-at-1, right-at-3 layout as SyncParOrStmtAction, producing UtyAsyncParOr
        /// stamped with ParsedLineNo.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            UtyStmt left =
                ((parseState.GetInput(1)) as UtyStmt)!;
            UtyStmt right =
                ((parseState.GetInput(3)) as UtyStmt)!;
            return UtyStmt.NewUtyAsyncParOr(new Tuple<int, UtyStmt, UtyStmt>(ParsedLineNo, left, right));
        }

        internal static readonly AsyncParOrStmtAction Singleton = new AsyncParOrStmtAction();
    }
    [Serializable]
    internal sealed class InterleaveOrStmtAction : FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Same binary layout, producing UtyInterleaveOr; the left and right operands are not
        /// reordered.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            UtyStmt left =
                ((parseState.GetInput(1)) as UtyStmt)!;
            UtyStmt right =
                ((parseState.GetInput(3)) as UtyStmt)!;
            return UtyStmt.NewUtyInterleaveOr(new Tuple<int, UtyStmt, UtyStmt>(ParsedLineNo, left, right));
        }

        internal static readonly InterleaveOrStmtAction Singleton = new InterleaveOrStmtAction();
    }
    [Serializable]
    internal sealed class SyncParAndStmtAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Same binary layout, producing UtySyncParAnd with ParsedLineNo as its line.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            UtyStmt left =
               ((parseState.GetInput(1)) as UtyStmt)!;
            UtyStmt right =
                ((parseState.GetInput(3)) as UtyStmt)!;
            return UtyStmt.NewUtySyncParAnd(new Tuple<int, UtyStmt, UtyStmt>(ParsedLineNo, left, right));
        }

        internal static readonly SyncParAndStmtAction Singleton = new SyncParAndStmtAction();
    }
    [Serializable]
    internal sealed class AsyncParAndStmtAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Same binary layout, producing UtyAsyncParAnd.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            UtyStmt left =
               ((parseState.GetInput(1)) as UtyStmt)!;
            UtyStmt right =
                ((parseState.GetInput(3)) as UtyStmt)!;
            return UtyStmt.NewUtyAsyncParAnd(new Tuple<int, UtyStmt, UtyStmt>(ParsedLineNo, left, right));
        }

        internal static readonly AsyncParAndStmtAction Singleton = new AsyncParAndStmtAction();
    }
    [Serializable]
    internal sealed class InterleaveAndStmtAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Same binary layout, producing UtyInterleaveAnd.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            UtyStmt left =
              ((parseState.GetInput(1)) as UtyStmt)!;
            UtyStmt right =
                ((parseState.GetInput(3)) as UtyStmt)!;
            return UtyStmt.NewUtyInterleaveAnd(new Tuple<int, UtyStmt, UtyStmt>(ParsedLineNo, left, right));
        }

        internal static readonly InterleaveAndStmtAction Singleton = new InterleaveAndStmtAction();
    }
    [Serializable]
    internal sealed class ParenthesizedStmtAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Returns the inner statement at position 2 unchanged. The surrounding symbols only affect
        /// grouping, so no extra node is added and the inner statement keeps its own line number.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            return (parseState.GetInput(2) as UtyStmt)!;
        }

        internal static readonly ParenthesizedStmtAction Singleton = new ParenthesizedStmtAction();
    }
    [Serializable]
    internal sealed class ProveEValueAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Returns a fixed VerifTask case and reads nothing from the parse state; ProveAValueAction
        /// and DisProveEValueAction below follow the same pattern with their own cases.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            return VerifTask.ProveE;
        }

        internal static readonly ProveEValueAction Singleton = new ProveEValueAction();
    }
    [Serializable]
    internal sealed class ProveAValueAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Yields VerifTask.ProveA regardless of the rule's symbols.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            return VerifTask.ProveA;
        }

        internal static readonly ProveAValueAction Singleton = new ProveAValueAction();
    }
    [Serializable]
    internal sealed class DisProveEValueAction : FSharpFunc<IParseState, object>
    {

        /// <summary>
        /// Yields VerifTask.DisProveE regardless of the rule's symbols.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            return VerifTask.DisProveE;
        }

        internal static readonly DisProveEValueAction Singleton = new DisProveEValueAction();
    }
}
