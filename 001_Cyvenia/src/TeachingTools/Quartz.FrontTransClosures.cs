/*
 * Supplies the small function objects and the lazy sequence used to build and rewrite step
 * results, where each step is a tuple of a condition, a set of names and a residual statement.
 * Most classes are one-argument functions that keep the first two tuple items and rebuild only one
 * item: they sequence a statement after the residual, re-enter a while loop, wrap the residual in
 * a suspend or abort form, conjoin a stored condition or simplify the condition.
 * ParallelStepSequence pairs the steps of two FrontSOS values lazily. NonFalseFilter removes steps
 * whose condition is the constant false. TransferMapMerger folds transfers into an immutable map
 * keyed by name.
 */
using static Cyvenia.Core.Actions;
using static Cyvenia.Core.Names;
using Cyvenia.Quartz.Statements;
using static Cyvenia.Systems.Aif;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using static Cyvenia.Core.Expressions;
using Action = Cyvenia.Core.Actions.Action;

namespace Cyvenia.TeachingTools
{
    public static partial class Quartz
    {
        /// <summary>
        /// A three-argument fold step (map, key, transfer) that returns a new map. The map passed
        /// in is not modified, because FSharpMap.Add returns a new map. A key with no entry gets tf
        /// as given.
        /// </summary>
        [System.Serializable]
        internal sealed class TransferMapMerger<b> : OptimizedClosures.FSharpFunc<FSharpMap<b, Transfer>, b, Transfer,
  FSharpMap<b, Transfer>>
        {
            /// <summary>
            /// One shared instance is enough, because the merger holds no state.
            /// </summary>
            internal static readonly TransferMapMerger<b> Instance = new TransferMapMerger<b>();

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal TransferMapMerger()
            { }

            public override FSharpMap<b, Transfer> Invoke(FSharpMap<b, Transfer> m, b qn, Transfer tf)
            {
                // TryFind returns an F# option, and None is represented as null, so the null test
                // below means the key is absent.
                var exists = m.TryFind(qn);
                if (exists == null)
                {
                    // Example: folding key k into an empty map gives a map with the single binding
                    // k to tf, with tf's selections unchanged.
                    return m.Add(qn, tf);
                }
                else
                {
                    // On a duplicate key, name, type and storage are taken from the transfer already
                    // stored, and those of tf are dropped. Only the selections are combined.
                    var t = exists.Value;
                    // tf's selections come first, then the stored ones. Merging [a] into a stored
                    // [b, c] gives [a, b, c]. Duplicates are not removed.
                    var newVij = ListModule.Append(tf.selections, t.selections);
                    // A new Transfer is built rather than changing the stored one, so any earlier
                    // map that holds t is unaffected.
                    var newTransfer = new Transfer(
                        t.name,
                        t.type,
                        t.storage,
                        newVij
                    );
                    // Add on an existing key replaces its binding, so the map still has exactly
                    // one entry for qn.
                    return m.Add(qn, newTransfer);
                }
            }
        }

        /// <summary>
        /// Maps a step to the same step with SecondStmt run after its residual statement. The
        /// condition and the second item pass through untouched.
        /// </summary>
        [System.Serializable]
        internal sealed class StmtSequencer<a, b> : FSharpFunc<Tuple<a, b, Stmt>, Tuple<a, b, Stmt>>
        {
            /// <summary>
            /// Set once by the constructor and reused for every step this function is applied to.
            /// </summary>
            public Stmt SecondStmt;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StmtSequencer(Stmt s2)
            {
                this.SecondStmt = s2;
            }

            public override Tuple<a, b, Stmt> Invoke(Tuple<a, b, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s1 = tupledArg.Item3;
                // If a step leaves residual x, the result holds SequenceStmts(x, SecondStmt), so
                // the stored statement always comes second.
                return new Tuple<a, b, Stmt>(e, n, SequenceStmts(s1, SecondStmt));
            }
        }

        /// <summary>
        /// Strengthens each step's condition with a fixed condition and leaves the other two items
        /// as they are.
        /// </summary>
        [System.Serializable]
        internal sealed class
  ConditionConjoiner<a, b> : FSharpFunc<Tuple<BoolExpr, a, b>, Tuple<BoolExpr, a, b>>
        {
            public BoolExpr Condition;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConditionConjoiner(BoolExpr c)
            {
                this.Condition = c;
            }

            public override Tuple<BoolExpr, a, b> Invoke(Tuple<BoolExpr, a, b> tupledArg)
            {
                var b1 = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                // The stored Condition is the left operand of the conjunction and the step's own
                // condition is the right operand.
                return new Tuple<BoolExpr, a, b>(
                    Cyvenia.Core.Expressions.MkBoolConj(Condition, b1), n, s);
            }
        }

        /// <summary>
        /// Lazily enumerates every pair of a step from LeftSos and a step from RightSos, in
        /// left-major order. For example, with 2 left steps and 3 right steps, it yields 6 tuples:
        /// both pairs of the first left step come before any pair of the second.
        /// </summary>
        [System.Serializable]
        internal sealed class ParallelStepSequence :
        Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<
            Tuple<BoolExpr, FSharpSet<QName>, Stmt>>
        {
            /// <summary>
            /// Only stmtSet is read from these two. The right set is enumerated again for each left
            /// step, so it must give the same steps each time.
            /// </summary>
            public FrontSOS LeftSos;
            public FrontSOS RightSos;

            /// <summary>
            /// These three hold the left step that is currently being paired. They are valid only
            /// while the inner enumerator is open.
            /// </summary>
            public Stmt LeftStmt;
            public BoolExpr LeftCondition;
            public FSharpSet<QName> LeftLabels;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> @enum;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> enum0;
            /// <summary>
            /// StateCounter follows the states listed on the constructor. current is the tuple that
            /// LastGenerated returns after a yield.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int StateCounter; [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Tuple<BoolExpr, FSharpSet<QName>, Stmt> current;

            /// <summary>
            /// Lazy cross product of the two step sets. Each left step is paired with every right
            /// step: the conditions are conjoined, the label sets united and the statements
            /// combined by CombineParallel. If either set is empty, nothing is produced. States: 0 not started,
            /// 2 inner enumerator open, 3 just yielded an item, 1 inner enumerator finished, 4
            /// done.
            /// </summary>
            public ParallelStepSequence(FrontSOS ts1,
            FrontSOS ts2,
            Stmt r1, BoolExpr phi1,
            FSharpSet<QName> lbls1,
            IEnumerator<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> enum1,
            IEnumerator<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> enum0,
            int pc,
            Tuple<BoolExpr, FSharpSet<QName>, Stmt> current)
            {
                this.LeftSos = ts1;
                this.RightSos = ts2;
                this.LeftStmt = r1;
                this.LeftCondition = phi1;
                this.LeftLabels = lbls1;
                this.@enum = enum1;
                this.enum0 = enum0;
                this.StateCounter = pc;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 after storing a new tuple in current, or 0 when the sequence is finished.
            /// The switch restores the position reached on the previous call.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> next)
            {
                bool resumeInner = false;
                switch (StateCounter)
                {
                    // First call: open the outer enumerator, then go on to the loop to fetch the
                    // first left step.
                    case 0:
                        IEnumerable<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> leftSteps = LeftSos.stmtSet;
                        @enum = leftSteps.GetEnumerator();
                        StateCounter = 1;
                        break;
                    // Entering in state 1 means the outer walk already ended, so the outer
                    // enumerator is released and nothing more is yielded.
                    case 1:
                        FinishOuter();
                        current = null;
                        return 0;
                    // The inner enumerator is closed and the loop moves on to the next left step.
                    case 2:
                        FinishInner();
                        break;
                    // The previous call yielded a pair, so the loop skips the outer advance and
                    // continues with the same left step's inner enumerator.
                    case 3:
                        resumeInner = true;
                        break;
                    default:
                        current = null;
                        return 0;
                }

                while (true)
                {
                    // The outer enumerator advances only when no inner walk is in progress.
                    // Otherwise the remaining right steps would be skipped.
                    if (!resumeInner)
                    {
                        if (!@enum.MoveNext())
                        {
                            FinishOuter();
                            current = null;
                            return 0;
                        }
                        var tupledArg = @enum.Current;
                        LeftStmt = tupledArg.Item3;
                        LeftCondition = tupledArg.Item1;
                        LeftLabels = tupledArg.Item2;
                        IEnumerable<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> rightSteps = RightSos.stmtSet;
                        // A fresh inner enumerator is opened for each left step. If RightSos has
                        // no steps, MoveNext fails at once and the left step yields nothing.
                        enum0 = rightSteps.GetEnumerator();
                        StateCounter = 2;
                    }
                    resumeInner = false;

                    if (enum0.MoveNext())
                    {
                        var tupledArg1 = enum0.Current;
                        var s2 = tupledArg1.Item3;
                        var phi2 = tupledArg1.Item1;
                        var lbls2 = tupledArg1.Item2;
                        // The left condition is the first operand, matching the order of the
                        // statements given to CombineParallel.
                        var conj = Cyvenia.Core.Expressions.MkBoolConj(LeftCondition, phi2);
                        // The + operator on FSharpSet is union. For example, names {a} and {a, b}
                        // give {a, b}.
                        var labels = LeftLabels + lbls2;
                        var stmt = CombineParallel(LeftStmt, s2);
                        // State 3 makes the next call resume the inner loop here instead of
                        // advancing the left steps.
                        StateCounter = 3;
                        current = new Tuple<BoolExpr, FSharpSet<QName>, Stmt>(conj, labels, stmt);
                        return 1;
                    }
                    // The right steps are used up for this left step. The inner enumerator is
                    // closed, state falls back to 1, and the loop tries the next left step.
                    FinishInner();
                }
            }

            /// <summary>
            /// Disposes the inner enumerator and clears the left-step fields, so the finished
            /// step's objects are no longer referenced.
            /// </summary>
            private void FinishInner()
            {
                StateCounter = 1;
                enum0?.Dispose();
                enum0 = null;
                LeftLabels = null;
                LeftCondition = null;
                LeftStmt = null;
            }

            /// <summary>
            /// Releases the outer enumerator and marks the sequence as done.
            /// </summary>
            private void FinishOuter()
            {
                StateCounter = 4;
                @enum?.Dispose();
                @enum = null;
                StateCounter = 4;
            }

            /// <summary>
            /// Releases whichever enumerators are still open, the inner before the outer, and
            /// leaves the state at 4. An exception from a Dispose is kept and thrown again after
            /// cleanup.
            /// </summary>
            public override void Close()
            {
                System.Exception e = null;

                while (StateCounter != 4)
                {
                    try
                    {
                        // In states 2 and 3 both enumerators are open. After the inner one is
                        // disposed, state 1 lets the next check dispose the outer one.
                        if (StateCounter == 2 || StateCounter == 3)
                        {
                            StateCounter = 1;
                            enum0?.Dispose();
                        }
                        if (StateCounter == 1)
                        {
                            StateCounter = 4;
                            @enum?.Dispose();
                        }
                        StateCounter = 4;
                        current = null;
                    }
                    catch (System.Exception exn)
                    {
                        e = exn;
                    }
                }
                if ((object)e != null)
                {
                    throw e;
                }
            }

            /// <summary>
            /// States 0 and 4 hold no open enumerator, so Close is needed only in states 1 to 3.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (StateCounter)
                    {
                        case 0:
                        case 4:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override Tuple<BoolExpr, FSharpSet<QName>, Stmt> LastGenerated => current;

            /// <summary>
            /// Each new enumeration starts from state 0 with empty fields and shares only the two
            /// step sources. Two enumerations of one instance therefore do not disturb each other.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override IEnumerator<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> GetFreshEnumerator() =>
                new ParallelStepSequence(LeftSos, RightSos, null, null, null, null, null, 0, null);
        }

        /// <summary>
        /// Predicate that keeps a step unless its condition equals the constant false.
        /// </summary>
        [System.Serializable]
        internal sealed class NonFalseFilter :
  FSharpFunc<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, bool>
        {
            internal static readonly NonFalseFilter Instance = new NonFalseFilter();

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NonFalseFilter()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, FSharpSet<QName>, Stmt> tupledArg)
            {
                var b = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                // The comparison is structural equality against BoolConst false, so only that
                // exact constant is rejected. A condition that means false but has a different
                // form, such as a conjunction with false inside, is kept unless it was reduced to
                // the constant beforehand.
                return !b.Equals(BoolExpr.NewBoolConst(false),
                    LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Replaces each step's condition with simpBool of it. The name set and the statement are
        /// carried over unchanged.
        /// </summary>
        [System.Serializable]
        internal sealed class SimplifyConditionMapper :
            FSharpFunc<
                Tuple<BoolExpr, FSharpSet<QName>, Stmt>,
                    Tuple<BoolExpr, FSharpSet<QName>, Stmt>>
        {
            internal static readonly SimplifyConditionMapper Instance = new SimplifyConditionMapper();

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SimplifyConditionMapper()
            {
            }

            public override Tuple<BoolExpr, FSharpSet<QName>, Stmt> Invoke(
                Tuple<BoolExpr, FSharpSet<QName>, Stmt> tupledArg)
            {
                var b = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                return new Tuple<BoolExpr, FSharpSet<QName>, Stmt>(simpBool(b), n, s);
            }
        }

        /// <summary>
        /// After a step of a loop body, this keeps the loop going. The residual statement is
        /// followed by a new WhileDo built from the stored Body and Guard.
        /// </summary>
        [System.Serializable]
        internal sealed class WhileDoStmtWrapper<a, T1> :
  FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public Stmt Body;
            public BoolExpr Guard;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal WhileDoStmtWrapper(Stmt s, BoolExpr b)
            {
                this.Body = s;
                this.Guard = b;
            }

            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var b1 = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s2 = tupledArg.Item3;
                // The WhileDo tuple takes Body first and Guard second, the same order in which the
                // constructor stores them.
                return new Tuple<a, T1, Stmt>(b1, n, SequenceStmts(s2,
                    Stmt.NewWhileDo(new Tuple<Stmt, BoolExpr>(Body, Guard))));
            }
        }

        /// <summary>
        /// Builds the same statement as WhileDoStmtWrapper. The only difference is the name given
        /// to the first tuple item.
        /// </summary>
        [System.Serializable]
        internal sealed class
  WhileDoStmtWrapperAlt<a, T1> : FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public Stmt Body;
            public BoolExpr Guard;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal WhileDoStmtWrapperAlt(Stmt s, BoolExpr b)
            {
                this.Body = s;
                this.Guard = b;
            }

            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s2 = tupledArg.Item3;
                return new Tuple<a, T1, Stmt>(e, n, SequenceStmts(s2, Stmt.NewWhileDo(new Tuple<Stmt, BoolExpr>(Body, Guard))));
            }
        }

        /// <summary>
        /// Wraps the residual statement in SuspendI together with the stored label and guard. The
        /// condition and the names are unchanged.
        /// </summary>
        [System.Serializable]
        internal sealed class
  InterruptWrapper<a, T1> : FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public BoolExpr Guard;
            public QName Label;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal InterruptWrapper(BoolExpr b, QName l)
            {
                this.Guard = b;
                this.Label = l;
            }

            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                // The SuspendI tuple order is label, then statement, then guard.
                return new Tuple<a, T1, Stmt>(e, n,
                    Stmt.NewSuspendI(new Tuple<QName, Stmt, BoolExpr>(Label, s, Guard)));
            }
        }

        /// <summary>
        /// Does the same as InterruptWrapper, except that the residual is wrapped in SuspendWI
        /// instead of SuspendI.
        /// </summary>
        [System.Serializable]
        internal sealed class WeakInterruptWrapper<a, T1> :
            FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public BoolExpr Guard;
            public QName Label;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal WeakInterruptWrapper(BoolExpr b, QName l)
            {
                this.Guard = b;
                this.Label = l;
            }

            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                return new Tuple<a, T1, Stmt>(e, n,
                    Stmt.NewSuspendWI(new Tuple<QName, Stmt, BoolExpr>(Label, s, Guard)));
            }
        }

        /// <summary>
        /// Maps a name to a pair of a condition and an action, for use in a map over a set or list
        /// of names.
        /// </summary>
        [System.Serializable]
        internal sealed class
  StartActionFactory : FSharpFunc<QName, Tuple<BoolExpr, Action>>
        {
            public BoolExpr StartCondition;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StartActionFactory(BoolExpr strtCF)
            {
                this.StartCondition = strtCF;
            }

            /// <summary>
            /// Every name is given the same StartCondition; only the action, built by ResumeLabelAction, depends
            /// on the name.
            /// </summary>
            public override Tuple<BoolExpr, Action> Invoke(QName x)
            {
                return new Tuple<BoolExpr, Action>(StartCondition, ResumeLabelAction(x));
            }
        }

        /// <summary>
        /// Builds the same SuspendI statement as InterruptWrapper. Only the constructor's argument
        /// order differs: label first, then guard.
        /// </summary>
        [System.Serializable]
        internal sealed class
  LabelledInterruptWrapper<a, T1> : FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public QName Label;
            public BoolExpr Guard;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LabelledInterruptWrapper(QName l, BoolExpr b)
            {
                this.Label = l;
                this.Guard = b;
            }

            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                return new Tuple<a, T1, Stmt>(e, n, Stmt.NewSuspendI(new Tuple<QName, Stmt, BoolExpr>(Label, s, Guard)));
            }
        }

        /// <summary>
        /// The weak counterpart of StartActionFactory, with the same shared StartCondition for
        /// every name.
        /// </summary>
        [System.Serializable]
        internal sealed class
  StartActionLabelFactory : FSharpFunc<QName, Tuple<BoolExpr, Action>>
        {
            public BoolExpr StartCondition;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StartActionLabelFactory(BoolExpr strtCF)
            {
                this.StartCondition = strtCF;
            }

            /// <summary>
            /// Like StartActionFactory, but the action is built by WeakResumeLabelAction.
            /// </summary>
            public override Tuple<BoolExpr, Action> Invoke(QName x)
            {
                return new Tuple<BoolExpr, Action>(StartCondition, WeakResumeLabelAction(x));
            }
        }

        /// <summary>
        /// Builds the same SuspendWI statement as WeakInterruptWrapper. The constructor takes the
        /// label first, then the guard.
        /// </summary>
        [System.Serializable]
        internal sealed class
  LabelledWeakInterruptWrapper<a, T1> : FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public QName Label;
            public BoolExpr Guard;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LabelledWeakInterruptWrapper(QName l, BoolExpr b)
            {
                this.Label = l;
                this.Guard = b;
            }

            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                return new Tuple<a, T1, Stmt>(e, n, Stmt.NewSuspendWI(new Tuple<QName, Stmt, BoolExpr>(Label, s, Guard)));
            }
        }

        /// <summary>
        /// Wraps a step's residual statement with AbortIf using a guard that is fixed at
        /// construction.
        /// </summary>
        [System.Serializable]
        internal sealed class
  AssumeWrapper<a, T1> : FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public BoolExpr Guard;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AssumeWrapper(BoolExpr b)
            {
                this.Guard = b;
            }

            /// <summary>
            /// The residual statement is passed to AbortIf with the stored guard. The other tuple items
            /// are unchanged.
            /// </summary>
            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                return new Tuple<a, T1, Stmt>(e, n, AbortIf(s, Guard));
            }
        }

        /// <summary>
        /// Wraps a step's residual statement with AbortWeakly using a guard that is fixed at
        /// construction.
        /// </summary>
        [System.Serializable]
        internal sealed class
  AssertWrapper<a, T1> : FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public BoolExpr Guard;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AssertWrapper(BoolExpr b)
            {
                this.Guard = b;
            }

            /// <summary>
            /// The residual statement is passed to AbortWeakly with the stored guard. The other tuple items
            /// are unchanged.
            /// </summary>
            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                return new Tuple<a, T1, Stmt>(e, n, AbortWeakly(s, Guard));
            }
        }

        /// <summary>
        /// Gives the same result as AssumeWrapper for the same guard and step.
        /// </summary>
        [System.Serializable]
        internal sealed class
  AssumeWrapperAlt<a, T1> : FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public BoolExpr Guard;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AssumeWrapperAlt(BoolExpr b)
            {
                this.Guard = b;
            }

            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                return new Tuple<a, T1, Stmt>(e, n, AbortIf(s, Guard));
            }
        }

        /// <summary>
        /// Gives the same result as AssertWrapper for the same guard and step.
        /// </summary>
        [System.Serializable]
        internal sealed class
  AssertWrapperAlt<a, T1> : FSharpFunc<Tuple<a, T1, Stmt>, Tuple<a, T1, Stmt>>
        {
            public BoolExpr Guard;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AssertWrapperAlt(BoolExpr b)
            {
                this.Guard = b;
            }

            public override Tuple<a, T1, Stmt> Invoke(Tuple<a, T1, Stmt> tupledArg)
            {
                var e = tupledArg.Item1;
                var n = tupledArg.Item2;
                var s = tupledArg.Item3;
                return new Tuple<a, T1, Stmt>(e, n, AbortWeakly(s, Guard));
            }
        }
    }
}
