/*
 * Supplies the semantic actions a parser runs when it reduces a grammar rule. Each action reads
 * the values of the rule's right-hand-side symbols from IParseState.GetInput, using the 1-based
 * position of each symbol, and unboxes them to the expected expression, statement, name or list
 * type. It then returns a value or builds a UtyStmt node, usually tagged with the value of
 * Parser.ParsedLineNo at the moment of reduction. Most actions keep no state and are reached
 * through a shared static Instance. The "Fresh" variants mirror the labeled forms, but instead of
 * reading a label from the input they ask Names.NewLabelName for one, so their later positions sit
 * two slots earlier.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;
using Cyvenia.Core;

using QName = Cyvenia.Core.Names.QName;
using Decl = Cyvenia.Core.Declarations.Decl;
using ST = Cyvenia.Quartz.UtyStmts.UtyStmt;
using AC = Cyvenia.Quartz.UtyStmts.UtyAction;
using EX = Cyvenia.Quartz.UtyExprs.UtyExpr;
using val = Microsoft.FSharp.Core;

namespace Cyvenia.Quartz
{
    public static partial class Parser
    {
        internal sealed partial class CaseListConsBuilder : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Takes a case expression from position 1 and a statement from position 3, and puts
            /// the pair at the head of the already-reduced list from position 4. Because each
            /// reduction prepends, the list keeps source order. For example, if the tail holds
            /// [(e2,s2)], the result is [(e1,s1),(e2,s2)]. If any input is not of the unboxed type,
            /// UnboxGeneric throws InvalidCastException, so the positions here must match the
            /// grammar rule exactly.
            /// </summary>
            public override object Invoke(IParseState parseState) =>
                FSharpList<Tuple<EX, ST>>.Cons(new Tuple<EX,ST>(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(3))), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<EX, ST>>>(parseState.GetInput(4)));

            /// <summary>
            /// One shared instance is enough because Invoke reads only the parse state passed to
            /// it.
            /// </summary>
            internal static readonly CaseListConsBuilder Instance = new CaseListConsBuilder();
        }

        [Serializable]
        internal sealed class PassThroughExpr2 : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal PassThroughExpr2()
            {
            }
            /// <summary>
            /// Returns the value at position 2 unchanged, so the symbols around it add nothing to
            /// the result.
            /// </summary>
            public override object Invoke(IParseState parseState) => LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(2));

            internal static readonly PassThroughExpr2 Instance = new PassThroughExpr2();
        }

        [Serializable]
        internal sealed class PassThroughExpr1 : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal PassThroughExpr1()
            {
            }
            /// <summary>
            /// Returns the expression at position 1 unchanged. It differs from PassThroughExpr2
            /// only in which position it reads.
            /// </summary>
            public override object Invoke(IParseState parseState) => LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(1));

            internal static readonly PassThroughExpr1 Instance = new PassThroughExpr1();
        }

        [Serializable]
        internal sealed class LocatedQNameExprsBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LocatedQNameExprsBuilder()
            {
            }
            /// <summary>
            /// Builds a plain four-part tuple rather than a statement: the current
            /// Parser.ParsedLineNo, a name from position 2, and expressions from positions 4 and 6.
            /// Positions 1, 3 and 5 are read by no part of the action.
            /// </summary>
            public override object Invoke(IParseState parseState) => new Tuple<int, QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(2)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(4)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(6)));

            internal static readonly LocatedQNameExprsBuilder Instance = new LocatedQNameExprsBuilder();
        }

        [Serializable]
        internal sealed class LocalInterfaceMapper : FSharpFunc<Tuple<QName, Decl>, Tuple<QName, Decl>>
        {
            /// <summary>
            /// Line number captured when the mapper is built. Every pair mapped by one instance
            /// gets this same value, even if Parser.ParsedLineNo changes later.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int LineNo;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LocalInterfaceMapper(int ln)
            {
                this.LineNo = ln;
            }
            /// <summary>
            /// Runs once for each (name, declaration) pair in a list. It unpacks the tuple and
            /// passes both parts, with the stored line number, to Parser.MkLocalInterface, whose
            /// result replaces the pair.
            /// </summary>
            public override Tuple<QName, Decl> Invoke(Tuple<QName, Decl> tupledArg)
            {
                var p1 = tupledArg.Item1;
                var p2 = tupledArg.Item2;
                return Parser.MkLocalInterface<int,QName>(LineNo, p1, p2);
            }
        }

        [Serializable]
        internal sealed class LocalDeclBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LocalDeclBuilder()
            {
            }
            /// <summary>
            /// Builds a local-declaration statement from three parts: the declaration list at
            /// position 1, rewritten pair by pair through a LocalInterfaceMapper, and the body
            /// statement at position 3. The line number is read once for the node and once for the
            /// mapper, so both carry the value current at this reduction. An empty declaration list
            /// stays empty, and the body is still wrapped.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyLocDec(new Tuple<int, FSharpList<Tuple<QName, Decl>>, UtyStmts.UtyStmt>(Parser.@ParsedLineNo, ListModule.Map<Tuple<QName, Decl>, Tuple<QName, Decl>>(new LocalInterfaceMapper(Parser.@ParsedLineNo), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<QName, Decl>>>(parseState.GetInput(1))), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(3))));

            internal static readonly LocalDeclBuilder Instance = new LocalDeclBuilder();
        }

        [Serializable]
        internal sealed class SingleStmtPass : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SingleStmtPass()
            {
            }
            /// <summary>
            /// Returns the statement at position 1 unchanged, letting a rule with a single
            /// statement pass its value up without building a new node.
            /// </summary>
            public override object Invoke(IParseState parseState) => LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(1));

            internal static readonly SingleStmtPass Instance = new SingleStmtPass();
        }

        [Serializable]
        internal sealed class SingleStmtPassAlt : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SingleStmtPassAlt()
            {
            }
            /// <summary>
            /// Behaves the same as SingleStmtPass, as a separate instance, and also returns the
            /// statement at position 1 unchanged.
            /// </summary>
            public override object Invoke(IParseState parseState) => LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(1));

            internal static readonly SingleStmtPassAlt Instance = new SingleStmtPassAlt();
        }

        [Serializable]
        internal sealed class SequenceBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SequenceBuilder()
            {
            }
            /// <summary>
            /// Joins two consecutive statements into one sequence node. The first statement comes
            /// from position 1 and the second from position 2, in that order. A chain of three
            /// statements therefore nests, with its shape set by how the grammar groups its
            /// reductions.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtySequence(new Tuple<int, UtyStmts.UtyStmt, UtyStmts.UtyStmt>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(2))));

            internal static readonly SequenceBuilder Instance = new SequenceBuilder();
        }

        [Serializable]
        internal sealed class NothingBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NothingBuilder()
            {
            }
            /// <summary>
            /// Reads no symbols at all, so it fits an empty or keyword-only rule. It produces a
            /// nothing-statement that carries only the line number.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyNothing(Parser.@ParsedLineNo);

            internal static readonly NothingBuilder Instance = new NothingBuilder();
        }

        [Serializable]
        internal sealed class ActionBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ActionBuilder()
            {
            }
            /// <summary>
            /// Wraps the UtyAction at position 1 in a statement node, adding the line number as the
            /// only extra data.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyAction(new Tuple<int, UtyStmts.UtyAction>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyAction>(parseState.GetInput(1))));

            internal static readonly ActionBuilder Instance = new ActionBuilder();
        }

        [Serializable]
        internal sealed class PauseBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal PauseBuilder()
            {
            }
            /// <summary>
            /// Labeled pause: the label name is taken from position 1 of the rule.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyPause(new Tuple<int, QName>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(1))));

            internal static readonly PauseBuilder Instance = new PauseBuilder();
        }

        [Serializable]
        internal sealed class FreshPauseBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FreshPauseBuilder()
            {
            }
            /// <summary>
            /// Unlabeled pause. Because NewLabelName is called on every reduction, each such
            /// statement gets a label produced at that moment instead of one read from the input.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyPause(new Tuple<int, QName>(Parser.@ParsedLineNo, Cyvenia.Core.Names.NewLabelName()));

            internal static readonly FreshPauseBuilder Instance = new FreshPauseBuilder();
        }

        [Serializable]
        internal sealed class HaltBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal HaltBuilder()
            {
            }
            /// <summary>
            /// Labeled halt: the label is read from position 1, in the same way as PauseBuilder.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyHalt(new Tuple<int, QName>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(1))));

            internal static readonly HaltBuilder Instance = new HaltBuilder();
        }

        [Serializable]
        internal sealed class FreshHaltBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FreshHaltBuilder()
            {
            }
            /// <summary>
            /// Unlabeled halt. Its label comes from Names.NewLabelName, called on each reduction.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyHalt(new Tuple<int, QName>(Parser.@ParsedLineNo, Cyvenia.Core.Names.NewLabelName()));

            internal static readonly FreshHaltBuilder Instance = new FreshHaltBuilder();
        }

        [Serializable]
        internal sealed class ModuleCallBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ModuleCallBuilder()
            {
            }
            /// <summary>
            /// Module call with an explicit name: the name at position 1 is wrapped in Some, the
            /// module name comes from position 3, and the argument list from position 5. Each
            /// argument is an FSharpOption, so some arguments can be absent as None.
            /// Parser.MkModuleCall builds the resulting node.
            /// </summary>
            public override object Invoke(IParseState parseState) => Parser.@MkModuleCall(val.FSharpOption<QName>.Some(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(1))), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(3)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Microsoft.FSharp.Core.FSharpOption<UtyExprs.UtyExpr>>>(parseState.GetInput(5)));

            internal static readonly ModuleCallBuilder Instance = new ModuleCallBuilder();
        }

        [Serializable]
        internal sealed class AnonModuleCallBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AnonModuleCallBuilder()
            {
            }
            /// <summary>
            /// Anonymous module call. It passes null, which is how F# represents None for an
            /// option, so MkModuleCall receives no instance name. The module name and argument list
            /// move up to positions 1 and 3.
            /// </summary>
            public override object Invoke(IParseState parseState) => Parser.@MkModuleCall(null, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Microsoft.FSharp.Core.FSharpOption<UtyExprs.UtyExpr>>>(parseState.GetInput(3)));

            internal static readonly AnonModuleCallBuilder Instance = new AnonModuleCallBuilder();
        }

        [Serializable]
        internal sealed class AwaitBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AwaitBuilder()
            {
            }
            /// <summary>
            /// Labeled await: the label is read from position 1 and the awaited expression from
            /// position 4.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyAwait(new Tuple<int, QName, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(4))));

            internal static readonly AwaitBuilder Instance = new AwaitBuilder();
        }

        [Serializable]
        internal sealed class FreshAwaitBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FreshAwaitBuilder()
            {
            }
            /// <summary>
            /// Unlabeled await with a generated label. With no label symbol, the expression sits
            /// two positions earlier, at 2 instead of 4.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyAwait(new Tuple<int, QName, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, Cyvenia.Core.Names.NewLabelName(), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(2))));

            internal static readonly FreshAwaitBuilder Instance = new FreshAwaitBuilder();
        }

        [Serializable]
        internal sealed class AwaitIBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AwaitIBuilder()
            {
            }
            /// <summary>
            /// Builds the UtyAwaitI variant: the label is read from position 1 and the expression
            /// from position 5. That is one position later than plain await, so the rule has one
            /// more symbol before the expression.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyAwaitI(new Tuple<int, QName, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(5))));

            internal static readonly AwaitIBuilder Instance = new AwaitIBuilder();
        }

        [Serializable]
        internal sealed class FreshAwaitIBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FreshAwaitIBuilder()
            {
            }
            /// <summary>
            /// Unlabeled form of AwaitIBuilder. The label is generated, and the expression is read
            /// from position 3, two earlier than in the labeled rule.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyAwaitI(new Tuple<int, QName, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, Cyvenia.Core.Names.NewLabelName(), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(3))));

            internal static readonly FreshAwaitIBuilder Instance = new FreshAwaitIBuilder();
        }

        [Serializable]
        internal sealed class SuspendWhenBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SuspendWhenBuilder()
            {
            }
            /// <summary>
            /// Labeled suspend built as UtySuspendWI. The label comes from position 1, the body
            /// statement from position 6 and the condition expression from position 8. The node
            /// stores them in the order label, body, condition.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtySuspendWI(new Tuple<int, QName, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(6)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(8))));

            internal static readonly SuspendWhenBuilder Instance = new SuspendWhenBuilder();
        }

        [Serializable]
        internal sealed class FreshSuspendWhenBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FreshSuspendWhenBuilder()
            {
            }
            /// <summary>
            /// Generated-label form of SuspendWhenBuilder. The body and the condition shift from
            /// positions 6 and 8 to positions 4 and 6.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtySuspendWI(new Tuple<int, QName, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, Cyvenia.Core.Names.NewLabelName(), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(4)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(6))));

            internal static readonly FreshSuspendWhenBuilder Instance = new FreshSuspendWhenBuilder();
        }

        [Serializable]
        internal sealed class SuspendWhileBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SuspendWhileBuilder()
            {
            }
            /// <summary>
            /// Builds UtySuspendW with no label. The body statement comes from position 3 and the
            /// expression from position 5.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtySuspendW(new Tuple<int, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(3)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(5))));

            internal static readonly SuspendWhileBuilder Instance = new SuspendWhileBuilder();
        }

        [Serializable]
        internal sealed class SuspendIBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SuspendIBuilder()
            {
            }
            /// <summary>
            /// Labeled UtySuspendI. The label comes from position 1, the body from position 5 and
            /// the expression from position 7.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtySuspendI(new Tuple<int, QName, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(5)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(7))));

            internal static readonly SuspendIBuilder Instance = new SuspendIBuilder();
        }

        [Serializable]
        internal sealed class FreshSuspendIBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FreshSuspendIBuilder()
            {
            }
            /// <summary>
            /// Generated-label form of SuspendIBuilder. The body is read from position 3 and the
            /// expression from position 5, each two earlier than in the labeled rule.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtySuspendI(new Tuple<int, QName, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, Cyvenia.Core.Names.NewLabelName(), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(3)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(5))));

            internal static readonly FreshSuspendIBuilder Instance = new FreshSuspendIBuilder();
        }

        [Serializable]
        internal sealed class SuspendBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SuspendBuilder()
            {
            }
            /// <summary>
            /// Plain UtySuspend without a label. The body is read from position 2 and the
            /// expression from position 4, the shortest of the suspend rules here.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtySuspend(new Tuple<int, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(2)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(4))));

            internal static readonly SuspendBuilder Instance = new SuspendBuilder();
        }

        [Serializable]
        internal sealed class AbortWhenBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AbortWhenBuilder()
            {
            }
            /// <summary>
            /// UtyAbortWI node. It takes the body from position 4 and the expression from position
            /// 6, and carries no label, unlike the suspend counterpart.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyAbortWI(new Tuple<int, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(4)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(6))));

            internal static readonly AbortWhenBuilder Instance = new AbortWhenBuilder();
        }

        [Serializable]
        internal sealed class AbortWhileBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AbortWhileBuilder()
            {
            }
            /// <summary>
            /// UtyAbortW node. The body is read from position 3 and the expression from position 5.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyAbortW(new Tuple<int, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(3)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(5))));

            internal static readonly AbortWhileBuilder Instance = new AbortWhileBuilder();
        }

        [Serializable]
        internal sealed class AbortIBuilder : FSharpFunc<IParseState, object>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AbortIBuilder()
            {
            }
            /// <summary>
            /// Reads the same positions as AbortWhileBuilder, 3 and 5, but builds a UtyAbortI node.
            /// Only the chosen constructor tells the two results apart.
            /// </summary>
            public override object Invoke(IParseState parseState) => UtyStmts.UtyStmt.@NewUtyAbortI(new Tuple<int, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(Parser.@ParsedLineNo, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(3)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(5))));

            internal static readonly AbortIBuilder Instance = new AbortIBuilder();
        }
    }
}
