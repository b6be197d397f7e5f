/*
 * Supplies the reduction actions for the control-flow statements of an FSharp.Text.Parsing
 * grammar. Each action is a stateless FSharpFunc over IParseState, exposed through a static
 * Instance field. When a production is reduced, Invoke fetches the values of the right-hand-side
 * symbols by 1-based position with GetInput, casts them to statement, expression, QName or list
 * types, and wraps them in a UtyStmts.UtyStmt union case whose first tuple item is ParsedLineNo.
 * Paired "named" and plain rules build the same union case: where the plain production has no
 * QName symbol, its slot is filled with NewLabelName(), so later stages always receive the same
 * tuple shape.
 */
using System;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;

namespace Cyvenia.Quartz
{
    public static partial class Parser
    {
        /// <summary>
        /// Serializable permits binary serialization of the action object, and DebuggerNonUserCode
        /// makes the debugger step over it. Every rule below follows the same pattern, so a grammar
        /// change that moves a symbol must be matched by a change to the GetInput index here.
        /// </summary>
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class AbortRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Builds UtyAbort from the statement at right-hand-side position 2 and the expression
            /// at position 4. Positions 1 and 3 are not read, so they can hold keywords or
            /// punctuation only. The tuple order is (line, statement, expression).
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(2);
                // If the symbol at this position is not a UtyExpr, the cast throws
                // InvalidCastException during the reduction. This is how a mismatch between the
                // grammar and this index shows up.
                UtyExprs.UtyExpr x2 = (UtyExprs.UtyExpr)parseState.GetInput(4);

                return UtyStmts.UtyStmt.NewUtyAbort(new System.Tuple<int, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(
                        ParsedLineNo, x1, x2
                    ));
            }
            /// <summary>
            /// The action holds no fields, so one shared instance can serve every reduction. Each
            /// call gets all of its state from the parseState argument.
            /// </summary>
            internal static readonly AbortRule Instance = new AbortRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class DuringRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Builds UtyDuring from two statements, read from positions 2 and 4. They are placed
            /// in the tuple in source order after the line number.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(2);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(4);

                return UtyStmts.UtyStmt.NewUtyDuring(new System.Tuple<int, UtyStmts.UtyStmt, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2
                    ));
            }
            internal static readonly DuringRule Instance = new DuringRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class DuringInputRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the same pair of statements as DuringRule, but each is one position later (3
            /// and 5). This allows for one extra leading symbol in the production. The result is
            /// the UtyDuringI case.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(3);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(5);

                return UtyStmts.UtyStmt.NewUtyDuringI(new System.Tuple<int, UtyStmts.UtyStmt, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2
                    ));
            }
            internal static readonly DuringInputRule Instance = new DuringInputRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class DuringFinallyRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the same positions 3 and 5 as DuringInputRule but produces the UtyDuringF
            /// case. The two rules differ only in the union case, so the shape of the production
            /// alone decides which one is chosen.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(3);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(5);

                return UtyStmts.UtyStmt.NewUtyDuringF(new System.Tuple<int, UtyStmts.UtyStmt, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2
                    ));
            }
            internal static readonly DuringFinallyRule Instance = new DuringFinallyRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class DuringInputFinallyRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads positions 4 and 6, two places later than DuringRule. This matches a production
            /// with two extra leading symbols, and the result is UtyDuringIF. For example, a
            /// production of six symbols puts the two statements at slots 4 and 6, and slots 1 to 3
            /// and 5 are ignored.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(4);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(6);

                return UtyStmts.UtyStmt.NewUtyDuringIF(new System.Tuple<int, UtyStmts.UtyStmt, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2
                    ));
            }
            internal static readonly DuringInputFinallyRule Instance = new DuringInputFinallyRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class DoWhileRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads a statement at position 2 and an expression at position 4, like AbortRule, and
            /// builds UtyDoWhile. The body comes before the condition in both the symbols and the
            /// tuple.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(2);
                UtyExprs.UtyExpr x2 = (UtyExprs.UtyExpr)parseState.GetInput(4);

                return UtyStmts.UtyStmt.NewUtyDoWhile(new System.Tuple<int, UtyStmts.UtyStmt, UtyExprs.UtyExpr>(
                        ParsedLineNo, x1, x2
                    ));
            }
            internal static readonly DoWhileRule Instance = new DoWhileRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class WhileDoRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the condition expression at position 2 and the body statement right after it
            /// at position 3, and builds UtyWhileDo. Here the tuple is ordered (line, expression,
            /// statement), the reverse of DoWhileRule.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyExprs.UtyExpr x1 = (UtyExprs.UtyExpr)parseState.GetInput(2);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(3);

                return UtyStmts.UtyStmt.NewUtyWhileDo(new System.Tuple<int, UtyExprs.UtyExpr, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2
                    ));
            }
            internal static readonly WhileDoRule Instance = new WhileDoRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class LoopRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Only the statement at position 2 is read, giving a UtyLoop with no condition or
            /// label.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(2);

                return UtyStmts.UtyStmt.NewUtyLoop(new System.Tuple<int, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1
                    ));
            }
            internal static readonly LoopRule Instance = new LoopRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class LoopEachNamedRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The label comes from position 1, so the QName is the first symbol of the production.
            /// The iterated expression is read at position 4 and the body at position 5.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName x1 = (QName)parseState.GetInput(1);
                UtyExprs.UtyExpr x2 = (UtyExprs.UtyExpr)parseState.GetInput(4);
                UtyStmts.UtyStmt x3 = (UtyStmts.UtyStmt)parseState.GetInput(5);

                return UtyStmts.UtyStmt.NewUtyLoopEach(new System.Tuple<int, QName, UtyExprs.UtyExpr, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2, x3
                    ));
            }
            internal static readonly LoopEachNamedRule Instance = new LoopEachNamedRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class LoopEachRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Builds the same UtyLoopEach case as LoopEachNamedRule. The label slot is filled by
            /// NewLabelName() because this production has no QName symbol. The expression and body
            /// are read from positions 2 and 3.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyExprs.UtyExpr x1 = (UtyExprs.UtyExpr)parseState.GetInput(2);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(3);

                return UtyStmts.UtyStmt.NewUtyLoopEach(new System.Tuple<int, QName, UtyExprs.UtyExpr, UtyStmts.UtyStmt>(
                        ParsedLineNo, NewLabelName(), x1, x2
                    ));
            }
            internal static readonly LoopEachRule Instance = new LoopEachRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class AlwaysNamedRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the label at position 1 and the body at position 4, and builds UtyAlways.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName x1 = (QName)parseState.GetInput(1);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(4);

                return UtyStmts.UtyStmt.NewUtyAlways(new System.Tuple<int, QName, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2
                    ));
            }
            internal static readonly AlwaysNamedRule Instance = new AlwaysNamedRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class AlwaysRule2 : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The unlabelled form of AlwaysNamedRule. NewLabelName() supplies the label, and the
            /// body is read from position 2, so consumers of UtyAlways always receive a QName.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(2);

                return UtyStmts.UtyStmt.NewUtyAlways(new System.Tuple<int, QName, UtyStmts.UtyStmt>(
                        ParsedLineNo, NewLabelName(), x1
                    ));
            }
            internal static readonly AlwaysRule2 Instance = new AlwaysRule2();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class AlwaysInputNamedRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the label at position 1 and the body at position 5, one later than
            /// AlwaysNamedRule, and builds the UtyAlwaysI case.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName x1 = (QName)parseState.GetInput(1);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(5);

                return UtyStmts.UtyStmt.NewUtyAlwaysI(new System.Tuple<int, QName, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2
                    ));
            }
            internal static readonly AlwaysInputNamedRule Instance = new AlwaysInputNamedRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class AlwaysInputRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The unlabelled form of AlwaysInputNamedRule. The body is read from position 3 and
            /// the label comes from NewLabelName().
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(3);

                return UtyStmts.UtyStmt.NewUtyAlwaysI(new System.Tuple<int, QName, UtyStmts.UtyStmt>(
                        ParsedLineNo, NewLabelName(), x1
                    ));
            }
            internal static readonly AlwaysInputRule Instance = new AlwaysInputRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class EveryDoNamedRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Two separate QNames are read, from positions 1 and 3. The expression is read at
            /// position 6 and the body at position 7. All four are passed to UtyEveryDo in that
            /// order.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName x1 = (QName)parseState.GetInput(1);
                QName x2 = (QName)parseState.GetInput(3);
                UtyExprs.UtyExpr x3 = (UtyExprs.UtyExpr)parseState.GetInput(6);
                UtyStmts.UtyStmt x4 = (UtyStmts.UtyStmt)parseState.GetInput(7);

                return UtyStmts.UtyStmt.NewUtyEveryDo(new System.Tuple<int, QName, QName, UtyExprs.UtyExpr, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2, x3, x4
                    ));
            }
            internal static readonly EveryDoNamedRule Instance = new EveryDoNamedRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class EveryDoRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Both QName slots are filled by separate NewLabelName() calls. C# evaluates arguments
            /// left to right, so the first call fills the first slot and the second call fills the
            /// second.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyExprs.UtyExpr x1 = (UtyExprs.UtyExpr)parseState.GetInput(2);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(3);

                return UtyStmts.UtyStmt.NewUtyEveryDo(new System.Tuple<int, QName, QName, UtyExprs.UtyExpr, UtyStmts.UtyStmt>(
                        ParsedLineNo, NewLabelName(), NewLabelName(), x1, x2
                    ));
            }
            internal static readonly EveryDoRule Instance = new EveryDoRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class IfRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The else branch is filled with UtyNothing, using the same ParsedLineNo. This way
            /// every UtyConditional carries a condition and two branches, whether or not the source
            /// had an else part.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyExprs.UtyExpr x1 = (UtyExprs.UtyExpr)parseState.GetInput(2);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(3);

                return UtyStmts.UtyStmt.NewUtyConditional(new System.Tuple<int, UtyExprs.UtyExpr, UtyStmts.UtyStmt, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2, UtyStmts.UtyStmt.NewUtyNothing(ParsedLineNo)
                    ));
            }
            internal static readonly IfRule Instance = new IfRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class IfElseRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the condition at position 2, the then branch at position 3 and the else branch
            /// at position 5. They are passed in that order, so position 4 is skipped.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyExprs.UtyExpr x1 = (UtyExprs.UtyExpr)parseState.GetInput(2);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(3);
                UtyStmts.UtyStmt x3 = (UtyStmts.UtyStmt)parseState.GetInput(5);

                return UtyStmts.UtyStmt.NewUtyConditional(new System.Tuple<int, UtyExprs.UtyExpr, UtyStmts.UtyStmt, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2, x3
                    ));
            }
            internal static readonly IfElseRule Instance = new IfElseRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class CaseRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the list of (expression, statement) pairs at position 2 and passes it to
            /// UtyCaseStmt unchanged, so an empty list stays empty. The statement at position 4 is
            /// the tuple's third item.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
        	    FSharpList<System.Tuple<UtyExprs.UtyExpr, UtyStmts.UtyStmt>> x1 = 
                    (FSharpList<System.Tuple<UtyExprs.UtyExpr, UtyStmts.UtyStmt>>)parseState.GetInput(2);
			    UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(4);

                return UtyStmts.UtyStmt.NewUtyCaseStmt(new System.Tuple<int, 
                        FSharpList<System.Tuple<UtyExprs.UtyExpr, UtyStmts.UtyStmt>>, UtyStmts.UtyStmt>(
                            ParsedLineNo, x1, x2
                        ));
            }
            internal static readonly CaseRule Instance = new CaseRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class ChoiceRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the statements at positions 2 and 4 and builds UtyChoice, keeping them in
            /// source order.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                UtyStmts.UtyStmt x1 = (UtyStmts.UtyStmt)parseState.GetInput(2);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(4);

                return UtyStmts.UtyStmt.NewUtyChoice(new System.Tuple<int, UtyStmts.UtyStmt, UtyStmts.UtyStmt>(
                        ParsedLineNo, x1, x2
                    ));
            }
            internal static readonly ChoiceRule Instance = new ChoiceRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class ContFlowNamedConditionRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The longest production here: two QNames at positions 1 and 3, the action list at
            /// position 7 and the condition at position 10. The condition is wrapped in
            /// FSharpOption.Some, so UtyContFlow receives a present option.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName x1 = (QName)parseState.GetInput(1);
                QName x2 = (QName)parseState.GetInput(3);
                FSharpList<UtyStmts.UtyAction> x3 = (FSharpList<UtyStmts.UtyAction>)parseState.GetInput(7);
                UtyExprs.UtyExpr x4 = (UtyExprs.UtyExpr)parseState.GetInput(10);

                return UtyStmts.UtyStmt.NewUtyContFlow(new System.Tuple<int, QName, QName, 
                        FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>>(
                        ParsedLineNo, x1, x2, x3, FSharpOption<UtyExprs.UtyExpr>.Some(x4)
                    ));
            }
            internal static readonly ContFlowNamedConditionRule Instance = new ContFlowNamedConditionRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class ContFlowNamedRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the label at position 1 and the action list at position 5. The second QName
            /// slot is filled by NewLabelName().
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                QName x1 = (QName)parseState.GetInput(1);
                FSharpList<UtyStmts.UtyAction> x2 = (FSharpList<UtyStmts.UtyAction>)parseState.GetInput(5);

                // The null passed as the last item is the F# None, because F# represents None of
                // an option as null. F# code that matches on this field therefore sees None.
                return UtyStmts.UtyStmt.NewUtyContFlow(new System.Tuple<int, QName, QName, 
                        FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>>(
                        ParsedLineNo, x1, NewLabelName(), x2, null
                    ));
            }
            internal static readonly ContFlowNamedRule Instance = new ContFlowNamedRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class ContFlowConditionRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Reads the action list at position 3 and the condition at position 6. Both QName
            /// slots are filled by NewLabelName(), and the condition is wrapped in Some.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                FSharpList<UtyStmts.UtyAction> x1 = (FSharpList<UtyStmts.UtyAction>)parseState.GetInput(3);
                UtyExprs.UtyExpr x2 = (UtyExprs.UtyExpr)parseState.GetInput(6);

                return UtyStmts.UtyStmt.NewUtyContFlow(new System.Tuple<int, QName, QName, 
                        FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>>(
                        ParsedLineNo, NewLabelName(), NewLabelName(), x1, FSharpOption<UtyExprs.UtyExpr>.Some(x2)
                    ));
            }
            internal static readonly ContFlowConditionRule Instance = new ContFlowConditionRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class ContFlowRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The plainest UtyContFlow form. Both labels come from NewLabelName(), the actions
            /// come from position 3, and the condition is null, which is None.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                FSharpList<UtyStmts.UtyAction> x1 = (FSharpList<UtyStmts.UtyAction>)parseState.GetInput(3);

                return UtyStmts.UtyStmt.NewUtyContFlow(new System.Tuple<int, QName, QName, 
                        FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>>(
                        ParsedLineNo, NewLabelName(), NewLabelName(), x1, null
                    ));
            }
            internal static readonly ContFlowRule Instance = new ContFlowRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed class GenSequenceRule : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Symbol 2 is already a 4-tuple carrying its own line number. Its Item1 is used as the
            /// line number instead of ParsedLineNo, so the statement is tagged with the line stored
            /// in that tuple.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                System.Tuple<int, QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> 
                    tuple = (System.Tuple<int, QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>)parseState.GetInput(2);
                UtyStmts.UtyStmt x2 = (UtyStmts.UtyStmt)parseState.GetInput(3);

                int x1 = tuple.Item1;
                QName x3 = tuple.Item2;
                UtyExprs.UtyExpr x4 = tuple.Item3;
                UtyExprs.UtyExpr x5 = tuple.Item4;

                // Reshapes the flat tuple into a nested one. For example, a symbol (7, q, a, b)
                // with body s becomes (7, (q, a, b), s). The local names x1 to x5 do not follow
                // tuple order, so x2 is the body and x3 is the QName.
                return UtyStmts.UtyStmt.NewUtyGenSequence(new System.Tuple<int, 
                    System.Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt>(
                            x1, new System.Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>(x3, x4, x5), x2
                        ));
            }
            /// <summary>
            /// A single shared instance, like those of the other rules. The action holds no fields.
            /// </summary>
            internal static readonly GenSequenceRule Instance = new GenSequenceRule();
        }
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal sealed partial class GenSyncParOrAction : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The constructor is internal and empty, so only code in this assembly can create the
            /// action. Unlike the rules above, this class declares no Instance field and no Invoke.
            /// </summary>
            internal GenSyncParOrAction()
            {
            }
        }
    }
};
