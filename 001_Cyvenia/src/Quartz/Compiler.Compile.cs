// Compiler.Compile and Compiler.Link: a typed Quartz module to its AIF module of guarded actions
// (control flow and data flow, each split into surface and depth), and an AIF module with its
// drivers to an AIF system of one part per driver. The meaning of each statement is the one of the
// teaching step semantics (TeachingTools.Quartz.FrontTrans): the surface holds what a statement
// does in the instant it is started (under its start condition), the depth what it does when it
// is resumed from its labels, inst is the condition to terminate in the starting instant, insd
// that control rests inside the statement, term the condition to terminate when resumed.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using Cyvenia.Quartz.Statements;
using Cyvenia.Systems;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Expressions;
using Action = Cyvenia.Core.Actions.Action;
using QType = Cyvenia.Core.Types.QType;
using Decl = Cyvenia.Core.Declarations.Decl;
using Flow = Cyvenia.Core.Declarations.Flow;
using Storage = Cyvenia.Core.Declarations.Storage;
using AbbrevTable = Cyvenia.Core.Abbreviations.AbbrevTable;
using AIFModule = Cyvenia.Systems.Aif.AIFModule;
using AIFSystem = Cyvenia.Systems.Aif.AIFSystem;
using SystemPart = Cyvenia.Systems.Aif.SystemPart;
using CompileContext = Cyvenia.Systems.Aif.CompileContext;
using GuardedActions = Cyvenia.Systems.Aif.GuardedActions;
using SurfaceCall = Cyvenia.Systems.Aif.SurfaceCall;
using DepthCall = Cyvenia.Systems.Aif.DepthCall;

namespace Cyvenia.Quartz
{
    public static partial class Compiler
    {
        /// <summary>
        /// Where the guarded actions of a statement go: the control-flow and data-flow lists, each
        /// action guarded by its own guard and the conditions of the preemptions around it (ctrl for
        /// control flow, data for data flow).
        /// </summary>
        internal sealed class GrdActSink
        {
            internal readonly List<Tuple<BoolExpr, Action>> Ctrl, Data;
            internal readonly BoolExpr CtrlCond, DataCond;
            /// <summary>The conditions of the abortions and suspensions around (the strong ones in Strong), which a module call hands to its callee.</summary>
            internal BoolExpr Abrt = BFalse, Susp = BFalse, Strong = BFalse;
            internal GrdActSink(List<Tuple<BoolExpr, Action>> ctrl, List<Tuple<BoolExpr, Action>> data, BoolExpr ctrlCond, BoolExpr dataCond)
            {
                Ctrl = ctrl; Data = data; CtrlCond = ctrlCond; DataCond = dataCond;
            }
            internal GrdActSink() : this(new List<Tuple<BoolExpr, Action>>(), new List<Tuple<BoolExpr, Action>>(), BoolExpr.NewBoolConst(true), BoolExpr.NewBoolConst(true)) { }
            /// <summary>The same lists with the control flow (and the data flow if both) under ¬c, c an abortion or (susp) a suspension.</summary>
            internal GrdActSink Masked(BoolExpr c, bool both, bool susp = false) =>
                new GrdActSink(Ctrl, Data, MkBoolConj(CtrlCond, MkBoolNeg(c)), both ? MkBoolConj(DataCond, MkBoolNeg(c)) : DataCond)
                {
                    Abrt = susp ? Abrt : MkBoolDisj(Abrt, c), Susp = susp ? MkBoolDisj(Susp, c) : Susp, Strong = both ? MkBoolDisj(Strong, c) : Strong
                };
            internal void AddCtrl(BoolExpr g, Action a)
            {
                BoolExpr g2 = MkBoolConj(CtrlCond, g);
                if (!IsBoolConstOf(g2, false)) Ctrl.Add(new Tuple<BoolExpr, Action>(g2, a));
            }
            internal void AddData(BoolExpr g, Action a)
            {
                BoolExpr g2 = MkBoolConj(DataCond, g);
                if (!IsBoolConstOf(g2, false)) Data.Add(new Tuple<BoolExpr, Action>(g2, a));
            }
        }

        /// <summary>
        /// The state of one compilation: the abbreviation table of the module, the local
        /// declarations met (labels, abbreviations, local variables and their incarnations), the
        /// renaming of the locals in scope to their incarnations (Rho) and the number of loops
        /// entered since the instant reached the statement (Loop), as FrontTrans counts depth.
        /// </summary>
        internal sealed class CompileState
        {
            internal readonly AbbrevTable Abbrevs;
            internal readonly List<Tuple<QName, Decl>> Locals = new List<Tuple<QName, Decl>>();
            internal FSharpMap<QName, Expr> Rho = MapModule.Empty<QName, Expr>();
            internal int Loop;
            internal readonly List<SurfaceCall> SurfaceCalls = new List<SurfaceCall>();
            internal readonly List<DepthCall> DepthCalls = new List<DepthCall>();
            internal CompileState(string name)
            {
                Abbrevs = new AbbrevTable(name, 0, new List<QName>(), new Dictionary<BoolExpr, QName>());
            }
            internal void AddLocal(QName x, Decl d)
            {
                foreach (Tuple<QName, Decl> xd in Locals)
                    if (xd.Item1.Equals(x)) return;
                Locals.Add(new Tuple<QName, Decl>(x, d));
            }
        }

        internal static BoolExpr BTrue => BoolExpr.NewBoolConst(true);
        internal static BoolExpr BFalse => BoolExpr.NewBoolConst(false);
        internal static BoolExpr LabelVar(QName l) => BoolExpr.NewBoolVar(l);
        internal static Decl LabelDecl => new Decl(Flow.Label, Storage.Event, QType.Qbool);

        /// <summary>next(l) = true: the label l holds in the next instant.</summary>
        internal static Action SetLabel(QName l) =>
            Action.NewAssignNxt(new Tuple<LhsExpr, QType, Expr>(LhsExpr.NewLhsVar(l, QType.Qbool), QType.Qbool, Expr.NewEbool(BTrue)));

        /// <summary>An action or condition with the locals in scope read (and written) as their incarnations.</summary>
        internal static Action Rename(CompileState cs, Action a) => Cyvenia.TeachingTools.Quartz.RenameAct(cs.Rho, a);
        internal static BoolExpr Subst(CompileState cs, BoolExpr b) => SubstBool(cs.Rho, b);

        /// <summary>A boolean variable or constant as it is; any other formula by its abbreviation.</summary>
        internal static BoolExpr Abbreviate(CompileState cs, BoolExpr b)
        {
            if (b.IsBoolConst || b.IsBoolVar || (b.IsBoolNeg && ((BoolExpr.BoolNeg)b).item.IsBoolVar)) return b;
            QName n;
            if (!cs.Abbrevs.nameOfExpr.TryGetValue(b, out n))
            {
                n = NewAuxName("a");
                cs.Abbrevs.nameOfExpr[b] = n;
                cs.Abbrevs.names.Add(n);
                cs.Abbrevs._size = cs.Abbrevs._size + 1;
                cs.AddLocal(n, new Decl(Flow.LocVar, Storage.Event, QType.Qbool));
            }
            return BoolExpr.NewBoolVar(n);
        }

        /// <summary>
        /// The labels of a statement: those of its pauses, of its immediate suspensions and of its
        /// flows; with calls also the insd flags of its module calls.
        /// </summary>
        internal static FSharpList<QName> StmtLabels(Stmt s, bool calls = false)
        {
            switch (s.Tag)
            {
                case Stmt.Tags.Pause: return FSharpList<QName>.Cons(((Stmt.Pause)s).item, FSharpList<QName>.Empty);
                case Stmt.Tags.Conditional: { var c = ((Stmt.Conditional)s).item; return ListModule.Append(StmtLabels(c.Item2, calls), StmtLabels(c.Item3, calls)); }
                case Stmt.Tags.Sequence: { var c = ((Stmt.Sequence)s).item; return ListModule.Append(StmtLabels(c.Item1, calls), StmtLabels(c.Item2, calls)); }
                case Stmt.Tags.Parallel: { var c = ((Stmt.Parallel)s).item; return ListModule.Append(StmtLabels(c.Item1, calls), StmtLabels(c.Item2, calls)); }
                case Stmt.Tags.During: { var c = ((Stmt.During)s).item; return ListModule.Append(StmtLabels(c.Item1, calls), StmtLabels(c.Item2, calls)); }
                case Stmt.Tags.DoWhile: return StmtLabels(((Stmt.DoWhile)s).item.Item1, calls);
                case Stmt.Tags.WhileDo: return StmtLabels(((Stmt.WhileDo)s).item.Item1, calls);
                case Stmt.Tags.Suspend: return StmtLabels(((Stmt.Suspend)s).item.Item1, calls);
                case Stmt.Tags.SuspendW: return StmtLabels(((Stmt.SuspendW)s).item.Item1, calls);
                case Stmt.Tags.SuspendI: { var c = ((Stmt.SuspendI)s).item; return FSharpList<QName>.Cons(c.Item1, StmtLabels(c.Item2, calls)); }
                case Stmt.Tags.SuspendWI: { var c = ((Stmt.SuspendWI)s).item; return FSharpList<QName>.Cons(c.Item1, StmtLabels(c.Item2, calls)); }
                case Stmt.Tags.Abort: return StmtLabels(((Stmt.Abort)s).item.Item1, calls);
                case Stmt.Tags.AbortW: return StmtLabels(((Stmt.AbortW)s).item.Item1, calls);
                case Stmt.Tags.AbortI: return StmtLabels(((Stmt.AbortI)s).item.Item1, calls);
                case Stmt.Tags.AbortWI: return StmtLabels(((Stmt.AbortWI)s).item.Item1, calls);
                case Stmt.Tags.LocDec: return StmtLabels(((Stmt.LocDec)s).item.Item2, calls);
                case Stmt.Tags.ContFlow: { var c = ((Stmt.ContFlow)s).item; return FSharpList<QName>.Cons(c.Item1, FSharpList<QName>.Cons(c.Item2, FSharpList<QName>.Empty)); }
                case Stmt.Tags.ModuleCall: return calls ? FSharpList<QName>.Cons(CallName(((Stmt.ModuleCall)s).item.Item2, "insd"), FSharpList<QName>.Empty) : FSharpList<QName>.Empty;
                default: return FSharpList<QName>.Empty;
            }
        }

        /// <summary>insd: some label of the statement holds or some module it calls is inside, i.e. control rests inside it.</summary>
        internal static BoolExpr StmtInside(Stmt s) => MkListDisj(ListModule.Map(FSharpFunc<QName, BoolExpr>.FromConverter(LabelVar), StmtLabels(s, true)));

        /// <summary>The flag f (inst, insd or term) of the module instance i in its caller.</summary>
        internal static QName CallName(QName i, string f) => QName.NewPackagedName(FSharpList<int>.Cons(InsertName(QName2Str(i)), FSharpList<int>.Empty), InsertName(f));

        /// <summary>The arguments of a call: each given one with the locals in scope read as their incarnations.</summary>
        static FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> CallArgs(CompileState cs, FSharpList<FSharpOption<Expr>> args) =>
            ListModule.Map(FSharpFunc<FSharpOption<Expr>, FSharpOption<Tuple<Expr, BoolExpr>>>.FromConverter(a => a == null ? null : FSharpOption<Tuple<Expr, BoolExpr>>.Some(new Tuple<Expr, BoolExpr>(SubstExpr(cs.Rho, a.Value), BTrue))), args);

        /// <summary>While the condition c holds, every label of s that holds stays for the next instant.</summary>
        internal static void KeepLabels(Stmt s, BoolExpr c, GrdActSink sink)
        {
            foreach (QName l in StmtLabels(s))
                sink.AddCtrl(MkBoolConj(LabelVar(l), c), SetLabel(l));
        }

        /// <summary>
        /// The surface of s started under strt: its guarded actions go to sink; the result is inst(s).
        /// </summary>
        internal static BoolExpr Surface(CompileState cs, Stmt s, BoolExpr strt, GrdActSink sink)
        {
            switch (s.Tag)
            {
                case Stmt.Tags.Nothing:
                    return BTrue;
                case Stmt.Tags.Action:
                    sink.AddData(strt, Rename(cs, ((Stmt.Action)s).item));
                    return BTrue;
                case Stmt.Tags.Pause:
                    sink.AddCtrl(strt, SetLabel(((Stmt.Pause)s).item));
                    return BFalse;
                case Stmt.Tags.Conditional:
                    {
                        var c = ((Stmt.Conditional)s).item;
                        BoolExpr g = Subst(cs, c.Item1);
                        BoolExpr i1 = Surface(cs, c.Item2, MkBoolConj(strt, g), sink);
                        BoolExpr i2 = Surface(cs, c.Item3, MkBoolConj(strt, MkBoolNeg(g)), sink);
                        return MkBoolDisj(MkBoolConj(g, i1), MkBoolConj(MkBoolNeg(g), i2));
                    }
                case Stmt.Tags.Sequence:
                    {
                        var c = ((Stmt.Sequence)s).item;
                        BoolExpr i1 = Surface(cs, c.Item1, strt, sink);
                        BoolExpr i2 = Surface(cs, c.Item2, MkBoolConj(strt, i1), sink);
                        return MkBoolConj(i1, i2);
                    }
                case Stmt.Tags.Parallel:
                    {
                        var c = ((Stmt.Parallel)s).item;
                        BoolExpr i1 = Surface(cs, c.Item1, strt, sink);
                        BoolExpr i2 = Surface(cs, c.Item2, strt, sink);
                        return MkBoolConj(i1, i2);
                    }
                case Stmt.Tags.DoWhile:
                    // the body must not be instantaneous: the loop never terminates when started
                    LoopSurface(cs, ((Stmt.DoWhile)s).item.Item1, strt, sink);
                    return BFalse;
                case Stmt.Tags.WhileDo:
                    {
                        var c = ((Stmt.WhileDo)s).item;
                        BoolExpr cond = Subst(cs, c.Item2);
                        LoopSurface(cs, c.Item1, MkBoolConj(strt, cond), sink);
                        return MkBoolNeg(cond);
                    }
                case Stmt.Tags.Suspend:
                    return Surface(cs, ((Stmt.Suspend)s).item.Item1, strt, sink);
                case Stmt.Tags.SuspendW:
                    return Surface(cs, ((Stmt.SuspendW)s).item.Item1, strt, sink);
                case Stmt.Tags.SuspendI:
                    {
                        // suspended already when started: control rests at the label of the suspension
                        var c = ((Stmt.SuspendI)s).item;
                        BoolExpr cond = Subst(cs, c.Item3);
                        sink.AddCtrl(MkBoolConj(strt, cond), SetLabel(c.Item1));
                        BoolExpr i = Surface(cs, c.Item2, MkBoolConj(strt, MkBoolNeg(cond)), sink);
                        return MkBoolConj(MkBoolNeg(cond), i);
                    }
                case Stmt.Tags.SuspendWI:
                    {
                        // the body's data flow runs, its control flow is held at the label
                        var c = ((Stmt.SuspendWI)s).item;
                        BoolExpr cond = Subst(cs, c.Item3);
                        sink.AddCtrl(MkBoolConj(strt, cond), SetLabel(c.Item1));
                        BoolExpr i = Surface(cs, c.Item2, strt, sink.Masked(cond, false, true));
                        return MkBoolConj(MkBoolNeg(cond), i);
                    }
                case Stmt.Tags.Abort:
                    return Surface(cs, ((Stmt.Abort)s).item.Item1, strt, sink);
                case Stmt.Tags.AbortW:
                    return Surface(cs, ((Stmt.AbortW)s).item.Item1, strt, sink);
                case Stmt.Tags.AbortI:
                    {
                        var c = ((Stmt.AbortI)s).item;
                        BoolExpr cond = Subst(cs, c.Item2);
                        BoolExpr i = Surface(cs, c.Item1, MkBoolConj(strt, MkBoolNeg(cond)), sink);
                        return MkBoolDisj(cond, i);
                    }
                case Stmt.Tags.AbortWI:
                    {
                        var c = ((Stmt.AbortWI)s).item;
                        BoolExpr cond = Subst(cs, c.Item2);
                        BoolExpr i = Surface(cs, c.Item1, strt, sink.Masked(cond, false));
                        return MkBoolDisj(cond, i);
                    }
                case Stmt.Tags.LocDec:
                    {
                        var c = ((Stmt.LocDec)s).item;
                        return LocalBlock(cs, c.Item1, c.Item2, strt, sink);
                    }
                case Stmt.Tags.ContFlow:
                    {
                        var c = ((Stmt.ContFlow)s).item;
                        BoolExpr g = c.Item4 == null ? BFalse : c.Item4.Value;
                        foreach (Action a in c.Item3) sink.AddData(strt, Rename(cs, a));
                        sink.AddCtrl(MkBoolConj(strt, g), SetLabel(c.Item1));
                        sink.AddCtrl(MkBoolConj(strt, MkBoolNeg(g)), SetLabel(c.Item2));
                        return BFalse;
                    }
                case Stmt.Tags.During:
                    return Surface(cs, ((Stmt.During)s).item.Item1, strt, sink);
                case Stmt.Tags.ModuleCall:
                    {
                        // the callee starts where the call is started (its control flow only where that is not preempted); inst is its inst
                        var c = ((Stmt.ModuleCall)s).item;
                        QName inst = CallName(c.Item2, "inst");
                        cs.AddLocal(inst, new Decl(Flow.LocVar, Storage.Event, QType.Qbool));
                        cs.SurfaceCalls.Add(new SurfaceCall(c.Item1, c.Item2, MkBoolConj(sink.DataCond, strt), sink.CtrlCond, inst, CallArgs(cs, c.Item3)));
                        return LabelVar(inst);
                    }
                default:
                    throw new Global.InternalException("Compile: unknown statement " + s.ToString());
            }
        }

        /// <summary>
        /// The depth of s, resumed from its labels: its guarded actions go to sink; the result is term(s).
        /// </summary>
        internal static BoolExpr Depth(CompileState cs, Stmt s, GrdActSink sink)
        {
            switch (s.Tag)
            {
                case Stmt.Tags.Pause:
                    return LabelVar(((Stmt.Pause)s).item);
                case Stmt.Tags.Conditional:
                    {
                        var c = ((Stmt.Conditional)s).item;
                        return MkBoolDisj(Depth(cs, c.Item2, sink), Depth(cs, c.Item3, sink));
                    }
                case Stmt.Tags.Sequence:
                    {
                        var c = ((Stmt.Sequence)s).item;
                        BoolExpr t1 = Abbreviate(cs, Depth(cs, c.Item1, sink));
                        BoolExpr i2 = Surface(cs, c.Item2, t1, sink);
                        BoolExpr t2 = Depth(cs, c.Item2, sink);
                        return MkBoolDisj(MkBoolConj(t1, i2), t2);
                    }
                case Stmt.Tags.Parallel:
                    {
                        var c = ((Stmt.Parallel)s).item;
                        BoolExpr t1 = Depth(cs, c.Item1, sink);
                        BoolExpr t2 = Depth(cs, c.Item2, sink);
                        BoolExpr in1 = StmtInside(c.Item1);
                        BoolExpr in2 = StmtInside(c.Item2);
                        return MkBoolConj(MkBoolDisj(in1, in2), MkBoolConj(MkBoolDisj(MkBoolNeg(in1), t1), MkBoolDisj(MkBoolNeg(in2), t2)));
                    }
                case Stmt.Tags.DoWhile:
                    {
                        var c = ((Stmt.DoWhile)s).item;
                        BoolExpr t = Abbreviate(cs, Depth(cs, c.Item1, sink)), cond = Subst(cs, c.Item2);
                        LoopSurface(cs, c.Item1, MkBoolConj(t, cond), sink);
                        return MkBoolConj(t, MkBoolNeg(cond));
                    }
                case Stmt.Tags.WhileDo:
                    {
                        var c = ((Stmt.WhileDo)s).item;
                        BoolExpr t = Abbreviate(cs, Depth(cs, c.Item1, sink)), cond = Subst(cs, c.Item2);
                        LoopSurface(cs, c.Item1, MkBoolConj(t, cond), sink);
                        return MkBoolConj(t, MkBoolNeg(cond));
                    }
                case Stmt.Tags.Suspend:
                case Stmt.Tags.SuspendW:
                    {
                        // strong suspension freezes data and control, weak suspension only control
                        Tuple<Stmt, BoolExpr> c = s.IsSuspend ? ((Stmt.Suspend)s).item : ((Stmt.SuspendW)s).item;
                        BoolExpr cond = Subst(cs, c.Item2);
                        BoolExpr t = Depth(cs, c.Item1, sink.Masked(cond, s.IsSuspend, true));
                        KeepLabels(c.Item1, cond, sink);
                        return MkBoolConj(MkBoolNeg(cond), t);
                    }
                case Stmt.Tags.SuspendI:
                case Stmt.Tags.SuspendWI:
                    {
                        bool strong = s.IsSuspendI;
                        Tuple<QName, Stmt, BoolExpr> c = strong ? ((Stmt.SuspendI)s).item : ((Stmt.SuspendWI)s).item;
                        BoolExpr l = LabelVar(c.Item1), cond = Subst(cs, c.Item3);
                        // suspended at its start: stay at the label, or start the body from it
                        sink.AddCtrl(MkBoolConj(l, cond), SetLabel(c.Item1));
                        BoolExpr i = strong ? Surface(cs, c.Item2, MkBoolConj(l, MkBoolNeg(cond)), sink)
                                            : Surface(cs, c.Item2, l, sink.Masked(cond, false, true));
                        BoolExpr t = Depth(cs, c.Item2, sink.Masked(cond, strong, true));
                        KeepLabels(c.Item2, cond, sink);
                        return MkBoolConj(MkBoolNeg(cond), MkBoolDisj(MkBoolConj(l, i), t));
                    }
                case Stmt.Tags.Abort:
                case Stmt.Tags.AbortI:
                case Stmt.Tags.AbortW:
                case Stmt.Tags.AbortWI:
                    {
                        // strong abortion kills data and control when resumed, weak abortion only control
                        bool strong = s.IsAbort || s.IsAbortI;
                        Tuple<Stmt, BoolExpr> c = s.IsAbort ? ((Stmt.Abort)s).item : s.IsAbortI ? ((Stmt.AbortI)s).item : s.IsAbortW ? ((Stmt.AbortW)s).item : ((Stmt.AbortWI)s).item;
                        BoolExpr cond = Subst(cs, c.Item2);
                        BoolExpr t = Depth(cs, c.Item1, sink.Masked(cond, strong));
                        return MkBoolDisj(MkBoolConj(StmtInside(c.Item1), cond), t);
                    }
                case Stmt.Tags.LocDec:
                    return LocalBlock(cs, ((Stmt.LocDec)s).item.Item1, ((Stmt.LocDec)s).item.Item2, null, sink);
                case Stmt.Tags.ContFlow:
                    {
                        var c = ((Stmt.ContFlow)s).item;
                        BoolExpr n = LabelVar(c.Item2);
                        BoolExpr g = c.Item4 == null ? BFalse : c.Item4.Value;
                        foreach (Action a in c.Item3) sink.AddData(n, Rename(cs, a));
                        sink.AddCtrl(MkBoolConj(n, g), SetLabel(c.Item1));
                        sink.AddCtrl(MkBoolConj(n, MkBoolNeg(g)), SetLabel(c.Item2));
                        return LabelVar(c.Item1);
                    }
                case Stmt.Tags.During:
                    {
                        // the instantaneous do part runs where the body is resumed and does not terminate
                        var c = ((Stmt.During)s).item;
                        BoolExpr t = Abbreviate(cs, Depth(cs, c.Item1, sink));
                        Surface(cs, c.Item2, MkBoolConj(StmtInside(c.Item1), MkBoolNeg(t)), sink);
                        return t;
                    }
                case Stmt.Tags.ModuleCall:
                    {
                        // the callee is suspended and aborted by the preemptions around the call; term is its term
                        var c = ((Stmt.ModuleCall)s).item;
                        QName insd = CallName(c.Item2, "insd"), term = CallName(c.Item2, "term"), invar = CallName(c.Item2, "invar");
                        foreach (QName f in new[] { insd, term, invar }) cs.AddLocal(f, new Decl(Flow.LocVar, Storage.Event, QType.Qbool));
                        cs.DepthCalls.Add(new DepthCall(c.Item1, c.Item2, sink.Susp, sink.Abrt, sink.Strong, insd, term, invar, CallArgs(cs, c.Item3)));
                        return LabelVar(term);
                    }
                default:
                    // Nothing and actions have no depth
                    return BFalse;
            }
        }

        /// <summary>The surface of a loop body, one loop deeper: its locals get the next incarnation.</summary>
        internal static BoolExpr LoopSurface(CompileState cs, Stmt body, BoolExpr strt, GrdActSink sink)
        {
            cs.Loop++;
            BoolExpr i = Surface(cs, body, strt, sink);
            cs.Loop--;
            return i;
        }

        /// <summary>
        /// A local declaration, as FrontTrans reads it: the body reads and writes the incarnation
        /// x@d of each local x (d the loops entered since the instant reached the block, 0 when the
        /// block is resumed, strt null); delayed assignments go to x itself, and only if the block
        /// is not left in the instant; when it is entered or resumed and not left, a memorized x
        /// takes the value of the incarnation unless a delayed assignment gives it one. The result
        /// is inst (term) of the body.
        /// </summary>
        internal static BoolExpr LocalBlock(CompileState cs, FSharpList<Tuple<QName, Decl>> decls, Stmt body, BoolExpr strt, GrdActSink sink)
        {
            FSharpMap<QName, Expr> rho = cs.Rho;
            FSharpList<Tuple<QName, Decl, QName>> ids = Cyvenia.TeachingTools.Quartz.IncarnateLocals(strt == null ? 0 : cs.Loop, rho, decls);
            foreach (Tuple<QName, Decl, QName> xdy in ids)
            {
                cs.AddLocal(xdy.Item1, new Decl(Flow.LocVar, xdy.Item2.storage, xdy.Item2.type));
                cs.AddLocal(xdy.Item3, new Decl(Flow.LocVar, Storage.Event, xdy.Item2.type));
            }
            cs.Rho = Cyvenia.TeachingTools.Quartz.AddIncarnations(rho, ids);
            int at = sink.Data.Count;
            BoolExpr i = strt == null ? Depth(cs, body, sink) : Surface(cs, body, strt, sink);
            BoolExpr stay = MkBoolNeg(Abbreviate(cs, i));
            cs.Rho = rho;
            for (int k = at; k < sink.Data.Count; k++)
                sink.Data[k] = Cyvenia.TeachingTools.Quartz.DisableDelayedGrdAct(decls, stay, sink.Data[k].Item1, sink.Data[k].Item2);
            BoolExpr go = MkBoolConj(sink.CtrlCond, MkBoolConj(strt ?? StmtInside(body), stay));
            foreach (Tuple<QName, Decl, QName> xdy in ids)
            {
                if (!xdy.Item2.storage.IsMemorized) continue;
                BoolExpr given = BFalse;
                for (int k = at; k < sink.Data.Count; k++)
                    if (sink.Data[k].Item2.IsAssignNxt && ((Action.AssignNxt)sink.Data[k].Item2).item.Item1.Equals(LhsExpr.NewLhsVar(xdy.Item1, xdy.Item2.type)))
                        given = MkBoolDisj(given, sink.Data[k].Item1);
                BoolExpr g = MkBoolConj(go, MkBoolNeg(given));
                if (!IsBoolConstOf(g, false))
                    sink.Data.Add(new Tuple<BoolExpr, Action>(g, Action.NewAssignNxt(new Tuple<LhsExpr, QType, Expr>(LhsExpr.NewLhsVar(xdy.Item1, xdy.Item2.type), xdy.Item2.type, Lhs2TypeRhs(LhsExpr.NewLhsVar(xdy.Item3, xdy.Item2.type)).Item2))));
            }
            return i;
        }

        /// <summary>
        /// A statement with its name index, interface and locals as an AIF module. With preempt, the
        /// statement runs inside the abortions and suspensions of its context flags (strong abort
        /// PromptName, weak abort AbortName, strong suspend SuspendName, weak suspend StrongAbortName); the start flag is StartName.
        /// </summary>
        internal static AIFModule CompileDeclStmt(bool preempt, int name, FSharpList<Tuple<QName, Decl>> intf, FSharpList<Tuple<QName, Decl>> locals, Stmt body, FSharpList<AIFModule> drivers)
        {
            string nm = NameOfIndex(name);
            CompileState cs = new CompileState(nm);
            foreach (Tuple<QName, Decl> xd in locals) cs.AddLocal(xd.Item1, xd.Item2);
            QName st = NewAuxName(nm + "_st"), abrt = NewAuxName(nm + "_abrt"), wabrt = NewAuxName(nm + "_wabrt"), susp = NewAuxName(nm + "_susp"), wsusp = NewAuxName(nm + "_wsusp");
            Stmt s = body;
            if (preempt)
            {
                s = Stmt.NewSuspendW(new Tuple<Stmt, BoolExpr>(s, LabelVar(wsusp)));
                s = Stmt.NewSuspend(new Tuple<Stmt, BoolExpr>(s, LabelVar(susp)));
                s = Stmt.NewAbortW(new Tuple<Stmt, BoolExpr>(s, LabelVar(wabrt)));
                s = Stmt.NewAbort(new Tuple<Stmt, BoolExpr>(s, LabelVar(abrt)));
            }
            GrdActSink surf = new GrdActSink(), depth = new GrdActSink();
            BoolExpr inst = Surface(cs, s, LabelVar(st), surf);
            BoolExpr term = Depth(cs, s, depth);
            BoolExpr insd = StmtInside(s);
            foreach (QName l in StmtLabels(s)) cs.AddLocal(l, LabelDecl);
            CompileContext ctx = new CompileContext(st, abrt, wabrt, susp, wsusp, inst, insd, term, ListModule.OfSeq(cs.SurfaceCalls), FSharpList<SurfaceCall>.Empty, ListModule.OfSeq(cs.DepthCalls));
            return new AIFModule(ctx, cs.Abbrevs,
                new GuardedActions(ListModule.OfSeq(surf.Ctrl), ListModule.OfSeq(depth.Ctrl)),
                new GuardedActions(ListModule.OfSeq(surf.Data), ListModule.OfSeq(depth.Data)),
                name, intf, ListModule.OfSeq(cs.Locals), drivers);
        }

        /// <summary>
        /// Compiles a module to its AIF module: the context (start and preemption flags, inst,
        /// insd, term), its abbreviations, the control flow (label assignments) and the data flow
        /// (the module's actions), each as surface and depth; its drivers are compiled alike.
        /// preempt puts the module under its preemption flags, as a module called by others is.
        /// </summary>
        public static AIFModule Compile(bool preempt, QModule qm)
        {
            FSharpList<AIFModule> drivers = FSharpList<AIFModule>.Empty;
            for (FSharpList<DeclStmt> ds = ListModule.Reverse(qm.drivers); !ds.IsEmpty; ds = ds.Tail)
            {
                DeclStmt d = ds.Head;
                drivers = FSharpList<AIFModule>.Cons(CompileDeclStmt(false, d.name, FSharpList<Tuple<QName, Decl>>.Empty, d.decls, d.stmt, FSharpList<AIFModule>.Empty), drivers);
            }
            return CompileDeclStmt(preempt, InsertName(qm.name), qm.decls, qm.body.decls, qm.body.stmt, drivers);
        }

        static Action AssignNowBool(QName x, BoolExpr b) =>
            Action.NewAssignNow(new Tuple<LhsExpr, QType, Expr>(LhsExpr.NewLhsVar(x, QType.Qbool), QType.Qbool, Expr.NewEbool(b)));

        /// <summary>
        /// The abbreviations of a compiled module or driver as immediate assignments, with the
        /// definitions of its flags: started in the first instant (¬go), never preempted.
        /// </summary>
        static IEnumerable<Tuple<BoolExpr, Action>> LinkAbbrevs(AIFModule m, BoolExpr started)
        {
            CompileContext c = m.context;
            yield return new Tuple<BoolExpr, Action>(BTrue, AssignNowBool(c.StartName, started));
            foreach (QName f in new[] { c.PromptName, c.AbortName, c.SuspendName, c.StrongAbortName })
                yield return new Tuple<BoolExpr, Action>(BTrue, AssignNowBool(f, BFalse));
            foreach (Tuple<FSharpOption<BoolExpr>, QName> e in AbbrevTable.toList(m.abbrevs))
                if (e.Item1 != null) yield return new Tuple<BoolExpr, Action>(BTrue, AssignNowBool(e.Item2, e.Item1.Value));
        }

        static IEnumerable<Tuple<QName, Decl>> FlagDecls(AIFModule m)
        {
            CompileContext c = m.context;
            foreach (QName f in new[] { c.StartName, c.PromptName, c.AbortName, c.SuspendName, c.StrongAbortName })
                yield return new Tuple<QName, Decl>(f, new Decl(Flow.LocVar, Storage.Event, QType.Qbool));
        }

        static IEnumerable<Tuple<BoolExpr, Action>> AllGrdActs(GuardedActions g) => ListModule.Append(g.surface, g.depth);

        /// <summary>A name of a module instance: x inside the instance at path (the instance names from the outermost).</summary>
        static QName InstanceName(FSharpList<int> path, QName x)
        {
            switch (x.Tag)
            {
                case QName.Tags.BasicName: return QName.NewPackagedName(path, ((QName.BasicName)x).item);
                case QName.Tags.PackagedName: { var p = (QName.PackagedName)x; return QName.NewPackagedName(ListModule.Append(path, p.item1), p.item2); }
                case QName.Tags.IncarnatedName: { var c = ((QName.IncarnatedName)x).Item; return QName.NewIncarnatedName(new Tuple<int, QName>(c.Item1, InstanceName(path, c.Item2))); }
                case QName.Tags.InstancedName: { var c = ((QName.InstancedName)x).Item; return QName.NewInstancedName(new Tuple<int, QName>(c.Item1, InstanceName(path, c.Item2))); }
                default: return QName.NewGenericName(new Tuple<int, QName>(InsertName(QName2Str(QName.NewPackagedName(path, InsertName("_")))), x));
            }
        }

        /// <summary>An action of a module instance: rho renames all its names, those its delayed assignments write as well.</summary>
        static Action InstanceAct(FSharpMap<QName, Expr> rho, Action a)
        {
            if (!a.IsAssignNxt) return Cyvenia.TeachingTools.Quartz.RenameAct(rho, a);
            var c = ((Action.AssignNxt)a).item;
            return Action.NewAssignNxt(new Tuple<LhsExpr, QType, Expr>(SubstLhs(rho, c.Item1), c.Item2, SubstExpr(rho, c.Item3)));
        }

        /// <summary>The definition f = b of a boolean flag f, named as rho renames it.</summary>
        static Tuple<BoolExpr, Action> Define(FSharpMap<QName, Expr> rho, QName f, BoolExpr b)
        {
            FSharpOption<Expr> e = MapModule.TryFind(f, rho);
            return new Tuple<BoolExpr, Action>(BTrue, AssignNowBool(e == null ? f : ((BoolExpr.BoolVar)GetBool(e.Value)).item, b));
        }

        /// <summary>The AIF module of a called module, made by GlobalState.ModuleFactory from its source &lt;name&gt;.qrz in the folder GlobalState.Prefix.</summary>
        internal static AIFModule CalleeModule(QName m)
        {
            string name = QName2Str(m);
            string source = System.IO.File.ReadAllText(System.IO.Path.Combine(App.Configuration.GlobalState.Prefix.contents, name + ".qrz"));
            return App.Configuration.GlobalState.ModuleFactory.contents.Invoke(name).Invoke(source);
        }

        /// <summary>The variables and guarded actions of one system part, gathered from a module, its driver and the modules they call.</summary>
        sealed class PartLinker
        {
            readonly HashSet<QName> known;
            readonly BoolExpr started;
            internal readonly List<Tuple<QName, Decl>> Locals = new List<Tuple<QName, Decl>>();
            internal readonly List<Tuple<BoolExpr, Action>> Abbrevs = new List<Tuple<BoolExpr, Action>>(), Ctrl = new List<Tuple<BoolExpr, Action>>(), Data = new List<Tuple<BoolExpr, Action>>(), Asserts = new List<Tuple<BoolExpr, Action>>();
            internal PartLinker(IEnumerable<QName> intf, BoolExpr started) { known = new HashSet<QName>(intf); this.started = started; }

            void AddLocal(Tuple<QName, Decl> xd) { if (known.Add(xd.Item1)) Locals.Add(xd); }

            /// <summary>A module or driver at the top: started in the first instant (¬go), never preempted.</summary>
            internal void AddTop(AIFModule x)
            {
                foreach (Tuple<QName, Decl> xd in System.Linq.Enumerable.Concat(x.localDecls, FlagDecls(x))) AddLocal(xd);
                Abbrevs.AddRange(LinkAbbrevs(x, started));
                Add(x, MapModule.Empty<QName, Expr>(), null, FSharpList<int>.Empty);
            }

            /// <summary>
            /// The guarded actions of x renamed by rho (the surface control flow under prompt, if
            /// given), and the instances of the modules x calls, at path inside x's instance.
            /// </summary>
            void Add(AIFModule x, FSharpMap<QName, Expr> rho, BoolExpr prompt, FSharpList<int> path)
            {
                foreach (Tuple<BoolExpr, Action> ga in x.controlFlow.surface) Ctrl.Add(new Tuple<BoolExpr, Action>(prompt == null ? SubstBool(rho, ga.Item1) : MkBoolConj(prompt, SubstBool(rho, ga.Item1)), InstanceAct(rho, ga.Item2)));
                foreach (Tuple<BoolExpr, Action> ga in x.controlFlow.depth) Ctrl.Add(new Tuple<BoolExpr, Action>(SubstBool(rho, ga.Item1), InstanceAct(rho, ga.Item2)));
                foreach (Tuple<BoolExpr, Action> ga in AllGrdActs(x.dataFlow))
                    (ga.Item2.IsAssert || ga.Item2.IsAssume ? Asserts : Data).Add(new Tuple<BoolExpr, Action>(SubstBool(rho, ga.Item1), InstanceAct(rho, ga.Item2)));
                CompileContext c = x.context;
                List<QName> instances = new List<QName>();
                foreach (SurfaceCall sc in c.SurfaceCallsStepList) if (!instances.Contains(sc.nameI)) instances.Add(sc.nameI);
                foreach (DepthCall dc in c.DepthCallsList) if (!instances.Contains(dc.nameI)) instances.Add(dc.nameI);
                foreach (QName i in instances)
                {
                    SurfaceCall[] scs = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(c.SurfaceCallsStepList, sc => sc.nameI.Equals(i)));
                    DepthCall[] dcs = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(c.DepthCallsList, dc => dc.nameI.Equals(i)));
                    QName m = scs.Length > 0 ? scs[0].nameM : dcs[0].nameM;
                    FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> args = scs.Length > 0 ? scs[0].args : dcs[0].Arguments;
                    AIFModule callee = CalleeModule(m);
                    FSharpList<int> ipath = ListModule.Append(path, FSharpList<int>.Cons(InsertName(QName2Str(i)), FSharpList<int>.Empty));
                    // the callee's interface is bound to the arguments (an omitted one becomes a local of the instance), its other names are the instance's
                    FSharpMap<QName, Expr> r = MapModule.Empty<QName, Expr>();
                    FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> a = args;
                    foreach (Tuple<QName, Decl> xd in callee.interfaceDecls)
                    {
                        FSharpOption<Tuple<Expr, BoolExpr>> arg = a.IsEmpty ? null : a.Head;
                        if (!a.IsEmpty) a = a.Tail;
                        if (arg != null) { r = r.Add(xd.Item1, SubstExpr(rho, arg.Value.Item1)); continue; }
                        QName y = InstanceName(ipath, xd.Item1);
                        AddLocal(new Tuple<QName, Decl>(y, new Decl(Flow.LocVar, xd.Item2.storage, xd.Item2.type)));
                        r = r.Add(xd.Item1, MkVarExpr(y, xd.Item2.type));
                    }
                    foreach (Tuple<QName, Decl> xd in System.Linq.Enumerable.Concat(callee.localDecls, FlagDecls(callee)))
                    {
                        QName y = InstanceName(ipath, xd.Item1);
                        AddLocal(new Tuple<QName, Decl>(y, xd.Item2));
                        r = r.Add(xd.Item1, MkVarExpr(y, xd.Item2.type));
                    }
                    // its flags: started by the calls, aborted and suspended by the preemptions around them
                    BoolExpr strt = BFalse, prmt = BFalse, susp = BFalse, abrt = BFalse, strg = BFalse;
                    foreach (SurfaceCall sc in scs)
                    {
                        strt = MkBoolDisj(strt, SubstBool(rho, sc.strt));
                        prmt = MkBoolDisj(prmt, SubstBool(rho, MkBoolConj(sc.strt, sc.prmt)));
                    }
                    foreach (DepthCall dc in dcs)
                    {
                        susp = MkBoolDisj(susp, SubstBool(rho, dc.SuspendCondition));
                        abrt = MkBoolDisj(abrt, SubstBool(rho, dc.AbortCondition));
                        strg = MkBoolDisj(strg, SubstBool(rho, dc.StrongCondition));
                    }
                    CompileContext k = callee.context;
                    Abbrevs.Add(Define(r, k.StartName, strt));
                    Abbrevs.Add(Define(r, k.PromptName, MkBoolConj(abrt, strg)));
                    Abbrevs.Add(Define(r, k.AbortName, MkBoolConj(abrt, MkBoolNeg(strg))));
                    Abbrevs.Add(Define(r, k.SuspendName, MkBoolConj(susp, strg)));
                    Abbrevs.Add(Define(r, k.StrongAbortName, MkBoolConj(susp, MkBoolNeg(strg))));
                    foreach (Tuple<FSharpOption<BoolExpr>, QName> e in AbbrevTable.toList(callee.abbrevs))
                        if (e.Item1 != null) Abbrevs.Add(Define(r, e.Item2, SubstBool(r, e.Item1.Value)));
                    // the caller reads the callee's inst, insd and term
                    foreach (SurfaceCall sc in System.Linq.Enumerable.Take(scs, 1)) Abbrevs.Add(Define(rho, sc.inst, SubstBool(r, k.InstantCondition)));
                    foreach (DepthCall dc in System.Linq.Enumerable.Take(dcs, 1))
                    {
                        Abbrevs.Add(Define(rho, dc.InsideName, SubstBool(r, k.InstantDoneCondition)));
                        Abbrevs.Add(Define(rho, dc.TerminationName, SubstBool(r, k.TerminateCondition)));
                        Abbrevs.Add(Define(rho, dc.invar, BTrue));
                    }
                    Add(callee, r, prmt, ipath);
                }
            }
        }

        /// <summary>
        /// Links a compiled module with its drivers: one system part per driver (one for the module
        /// alone if it has none), in which module and driver run in parallel from the first
        /// instant on. A part's locals are those of module and driver with their flags and the
        /// memorized flag go that is false only in the first instant; its abbreviations define the
        /// flags and abbreviations of both; assertions and assumptions form the part's assertions.
        /// A module called (SurfaceCall, DepthCall) runs in the part as an instance of its own:
        /// its AIF module (see CalleeModule) with its names put into the instance and its
        /// interface bound to the arguments, started by the calls and preempted as they are.
        /// </summary>
        public static AIFSystem Link(AIFModule m)
        {
            QName go = NewAuxName("go");
            BoolExpr started = MkBoolNeg(LabelVar(go));
            FSharpList<AIFModule> drivers = m.drivers.IsEmpty ? FSharpList<AIFModule>.Cons(null, FSharpList<AIFModule>.Empty) : m.drivers;
            List<SystemPart> parts = new List<SystemPart>();
            foreach (AIFModule d in drivers)
            {
                PartLinker pl = new PartLinker(ListModule.Map(FSharpFunc<Tuple<QName, Decl>, QName>.FromConverter(xd => xd.Item1), m.interfaceDecls), started);
                foreach (AIFModule x in d == null ? new[] { m } : new[] { m, d }) pl.AddTop(x);
                pl.Locals.Add(new Tuple<QName, Decl>(go, new Decl(Flow.LocVar, Storage.Memorized, QType.Qbool)));
                pl.Ctrl.Add(new Tuple<BoolExpr, Action>(BTrue, Action.NewAssignNxt(new Tuple<LhsExpr, QType, Expr>(LhsExpr.NewLhsVar(go, QType.Qbool), QType.Qbool, Expr.NewEbool(BTrue)))));
                parts.Add(new SystemPart(d == null ? m.nameIndex : d.nameIndex, m.interfaceDecls, ListModule.OfSeq(pl.Locals), ListModule.OfSeq(pl.Abbrevs), ListModule.OfSeq(pl.Ctrl), ListModule.OfSeq(pl.Data), ListModule.OfSeq(pl.Asserts), BTrue));
            }
            return new AIFSystem(ListModule.OfSeq(parts));
        }
    }
}
