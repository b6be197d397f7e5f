using System;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Xunit;
using Cyvenia.Core;
using Cyvenia.Quartz;
using Cyvenia.Quartz.Statements;
using static Cyvenia.Core.Expressions;
using QName = Cyvenia.Core.Names.QName;
using QType = Cyvenia.Core.Types.QType;
using Decl = Cyvenia.Core.Declarations.Decl;
using Flow = Cyvenia.Core.Declarations.Flow;
using Storage = Cyvenia.Core.Declarations.Storage;
using Action = Cyvenia.Core.Actions.Action;
using TQuartz = Cyvenia.TeachingTools.Quartz;

namespace Cyvenia.Tests.TeachingQuartz;

/* The teaching Quartz semantics: the step rules (FrontTrans), the EFSM built from them, the
  compilation result with the control flags replaced, the keyword highlighter and the invariant
  files. */
public class TeachingQuartzTests
{
    static QName N(string s) => QName.NewBasicName(Names.InsertName(s));
    static BoolExpr V(string s) => BoolExpr.NewBoolVar(N(s));
    static BoolExpr True => BoolExpr.NewBoolConst(true);
    static BoolExpr False => BoolExpr.NewBoolConst(false);
    static Action Set(string x) => Action.NewAssignNow(Tuple.Create(LhsExpr.NewLhsVar(N(x), QType.Qbool), QType.Qbool, Expr.NewEbool(True)));
    static Action SetNext(string x) => Action.NewAssignNxt(Tuple.Create(LhsExpr.NewLhsVar(N(x), QType.Qbool), QType.Qbool, Expr.NewEbool(True)));
    static Stmt Act(Action a) => Stmt.NewAction(a);
    static Stmt Pause(string l) => Stmt.NewPause(N(l));
    static Stmt Seq(params Stmt[] s) => s.Length == 1 ? s[0] : Stmt.NewSequence(Tuple.Create(s[0], Seq(s.Skip(1).ToArray())));
    static FSharpSet<QName> Labels(params string[] ls) => SetModule.OfSeq(ls.Select(N));

    static TQuartz.FrontSOS Step(FSharpSet<QName> lbl, Stmt s) =>
        TQuartz.FrontTrans(true, 0, MapModule.Empty<QName, Expr>(), True, False, lbl, s);

    [Fact]
    public void FrontTransGivesActionsFollowUpsAndInstantCondition()
    {
        // o = true; l: pause; p = true
        Stmt s = Seq(Act(Set("o")), Pause("l"), Act(Set("p")));
        TQuartz.FrontSOS first = Step(Labels(), s);
        Assert.Equal(new[] { Tuple.Create(True, Set("o")), Tuple.Create(True, SetNext("l")) }.OrderBy(x => x), first.surfActs.OrderBy(x => x));
        Assert.Equal(new[] { Tuple.Create(True, Labels("l"), Act(Set("p"))) }, first.rsdStmts.ToArray());
        Assert.Equal(False, first.instantC);
        Assert.Equal(Labels("l"), first.labels);
        // resumed at l, the rest runs and terminates at once
        TQuartz.FrontSOS second = Step(Labels("l"), Act(Set("p")));
        Assert.Equal(new[] { Tuple.Create(True, Set("p")) }, second.surfActs.ToArray());
        Assert.Empty(second.rsdStmts);
        Assert.Equal(True, second.instantC);
    }

    [Fact]
    public void SuspensionGetsAFreshLabelOnceAndResumesAtItsActiveLabels()
    {
        // suspend { l: pause; o = true } when (a)
        Stmt s = Stmt.NewSuspend(Tuple.Create(Seq(Pause("l"), Act(Set("o"))), V("a")));
        TQuartz.FrontSOS first = Step(Labels(), s);
        var follow = Assert.Single(first.rsdStmts);
        Stmt.SuspendI susp = Assert.IsType<Stmt.SuspendI>(follow.Item3);
        Assert.Equal(V("a"), susp.item.Item3);
        Assert.Equal(Act(Set("o")), susp.item.Item2);
        // the step is remembered: the same statement gets the same label again
        Assert.Equal(first, Step(Labels(), s));
        Assert.Equal(Labels("l").Add(susp.item.Item1), TQuartz.ImmediateSuspLabels.contents[susp.item.Item1]);
        // resumed at l: if a holds, control stays at l (next(l) again), otherwise o is set
        TQuartz.FrontSOS resumed = Step(Labels("l"), follow.Item3);
        Assert.Contains(Tuple.Create(V("a"), Labels("l"), follow.Item3), resumed.rsdStmts);
        Assert.Contains(Tuple.Create(V("a"), SetNext("l")), resumed.surfActs);
        Assert.Contains(resumed.surfActs, ga => ga.Item2.Equals(Set("o")) && ga.Item1.Equals(MkBoolNeg(V("a"))));
        Assert.Equal(MkBoolNeg(V("a")), resumed.instantC);
    }

    [Fact]
    public void WeakSuspensionResumesAtItsActiveLabels()
    {
        // weak_suspend { lw: pause; o = true } when (a): resumed at lw while a holds, control
        // stays at lw (next(lw) again), as with the strong suspension above
        Stmt s = Stmt.NewSuspendW(Tuple.Create(Seq(Pause("lw"), Act(Set("o"))), V("a")));
        var follow = Assert.Single(Step(Labels(), s).rsdStmts);
        TQuartz.FrontSOS resumed = Step(Labels("lw"), follow.Item3);
        Assert.Contains(Tuple.Create(V("a"), Labels("lw"), follow.Item3), resumed.rsdStmts);
        Assert.Contains(Tuple.Create(V("a"), SetNext("lw")), resumed.surfActs);
    }

    [Fact]
    public void DelayedAssignmentReadsALocalIndexFromItsIncarnation()
    {
        // { nat i; next(o[i]) = true; }: the array o keeps its name, the local index i is read
        // as its incarnation i@0, as in the immediate o[i] = true
        var i = Tuple.Create(N("i"), new Decl(Flow.LocVar, Storage.Memorized, QType.NewQnat(null)));
        QType arr = QType.NewQarr(Tuple.Create(2, QType.Qbool));
        LhsExpr oi = LhsExpr.NewLhsArrAcc(LhsExpr.NewLhsVar(N("o"), arr), NatExpr.NewNatVar(N("i"), null));
        Action nxt = Action.NewAssignNxt(Tuple.Create(oi, QType.Qbool, Expr.NewEbool(True)));
        Stmt block = Stmt.NewLocDec(Tuple.Create(ListModule.OfArray(new[] { i }), Act(nxt)));
        var ga = Assert.Single(Step(Labels(), block).surfActs);
        var lhs = Assert.IsType<LhsExpr.LhsArrAcc>(((Action.AssignNxt)ga.Item2).item.Item1);
        Assert.Equal(LhsExpr.NewLhsVar(N("o"), arr), lhs.item1);
        Assert.Equal(NatExpr.NewNatVar(QName.NewIncarnatedName(Tuple.Create(0, N("i"))), null), lhs.item2);
    }

    [Fact]
    public void AbortAndLocalDeclarationRules()
    {
        // abort { l: pause; o = true } when (a): from the next step on the abort is immediate
        Stmt abort = Stmt.NewAbort(Tuple.Create(Seq(Pause("l"), Act(Set("o"))), V("a")));
        var follow = Assert.Single(Step(Labels(), abort).rsdStmts);
        Assert.Equal(Stmt.NewAbortI(Tuple.Create(Act(Set("o")), V("a"))), follow.Item3);
        // { bool x; next(x) = true; next(o) = true; } terminates at once: the delayed assignment
        // to the local x is disabled, the one to o is not
        var x = Tuple.Create(N("x"), new Decl(Flow.LocVar, Storage.Memorized, QType.Qbool));
        Stmt block = Stmt.NewLocDec(Tuple.Create(ListModule.OfArray(new[] { x }), Seq(Act(SetNext("x")), Act(SetNext("o")))));
        TQuartz.FrontSOS sos = Step(Labels(), block);
        Assert.Contains(Tuple.Create(True, SetNext("o")), sos.surfActs);
        Assert.DoesNotContain(sos.surfActs, ga => ga.Item2.Equals(SetNext("x")) && ga.Item1.Equals(True));
        // x is handed on from its incarnation x@0, but only if the block is not left
        Assert.Equal(QName.NewIncarnatedName(Tuple.Create(0, N("x"))), Assert.Single(sos.transfer[N("x")].selections).Item2);
    }

    [Fact]
    public void SimpBoolDropsContradictoryTerms()
    {
        BoolExpr phi = MkBoolDisj(MkBoolConj(V("a"), MkBoolNeg(V("a"))), V("b"));
        Assert.Equal(V("b"), TQuartz.simpBool(phi));
    }

    [Fact]
    public void EfsmStatesAreNumberedWithTheirComponentsInTopologicalOrder()
    {
        // l0: pause; loop { l1: pause; l2: pause }
        Stmt s = Seq(Pause("l0"), Stmt.NewDoWhile(Tuple.Create(Seq(Pause("l1"), Pause("l2")), True)));
        TQuartz.NodeOfEFSM[] efsm = TQuartz.ComputeStateTrans(false, s);
        Assert.Equal(4, efsm.Length);
        Assert.Equal(new[] { 0, 1, 2, 2 }, efsm.Select(n => n.sccIndex).ToArray());
        Assert.Equal(new[] { Labels(), Labels("l0"), Labels("l1"), Labels("l2") }, efsm.Select(n => n.labels).ToArray());
        Assert.Equal(new[] { Tuple.Create(True, 3) }, efsm[2].rsdStmts.ToArray());
        // a sink state for termination: l0: pause alone terminates when resumed at l0
        TQuartz.NodeOfEFSM[] withSink = TQuartz.AddSinkState(TQuartz.ComputeStateTrans(false, Pause("l0")));
        Assert.Equal(3, withSink.Length);
        Assert.Equal(new[] { Tuple.Create(True, 2) }, withSink[1].rsdStmts.ToArray());
        Assert.Equal(2, withSink[2].sccIndex);
    }

    [Fact]
    public void CompilationResultReplacesTheControlFlags()
    {
        QModule m = UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(QuartzToolTests.Counter));
        var r = TQuartz.getCompilationResult(m);
        Assert.Equal(False, r.Item1);
        Assert.Equal(V("w"), r.Item2);
        Assert.Equal(False, r.Item3);
        // the start flag becomes st; the guards of the depth refer to the label w
        Assert.Equal(Tuple.Create(MkBoolConj(V("st"), V("inc")), r.Item6.Head.Item2), r.Item6.Head);
        Assert.Equal(MkBoolConj(V("w"), V("inc")), r.Item7.Head.Item1);
        Assert.All(r.Item5, ga => Assert.Equal(SetNext("w"), ga.Item2));
    }

    [Fact]
    public void HighlightKeywordsMarksWholeKeywordsAndTheComment()
    {
        string s = TQuartz.HighlightKeywords("if (ifx) emit(a_if); // pause <b>");
        Assert.Equal("<span style=\"font-weight : bold; color: blue\">if</span> (ifx) <span style=\"font-weight : bold; color: blue\">emit</span>(a_if); "
            + "<span style=\"font-style : italic; color: green\">// pause &lt;b&gt;</span>", s);
        Assert.Equal("a &lt; b", TQuartz.HighlightKeywords("a < b"));
    }

    [Fact]
    public void ParseInvariantsFromFileReadsSafetyBlocks()
    {
        string file = Path.GetTempFileName();
        try
        {
            File.WriteAllText(file, "// invariants of Count\n\nsafety c < 5 {\n\n  sccIndex := 1; // the loop\n  invariant :=\n    c <= 4;\n}\nnonsense\n");
            var decls = MapModule.OfSeq(new[] { Tuple.Create(N("c"), new Decl(Flow.LocVar, Storage.Memorized, QType.NewQnat(null))) });
            var result = TQuartz.ParseInvariantsFromFile(decls, file);
            var block = Assert.Single(result);
            NatExpr c = NatExpr.NewNatVar(N("c"), null);
            Assert.Equal(BoolExpr.NewNatLes(c, NatExpr.NewNatConst(ListModule.OfArray(new[] { true, false, true }))), block.Item1);
            Assert.Equal(BoolExpr.NewNatLeq(c, NatExpr.NewNatConst(ListModule.OfArray(new[] { true, false, false }))), block.Item2[1]);
            Assert.Throws<Global.TeachingToolFailure>(() => TQuartz.ParseInvariantsFromFile(decls, file + ".missing"));
        }
        finally
        {
            File.Delete(file);
        }
    }
}
