using System;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using Cyvenia.Core;
using Cyvenia.Quartz;
using Cyvenia.Quartz.Statements;
using Cyvenia.Simulation;
using Cyvenia.Systems;
using static Cyvenia.Core.Expressions;
using QName = Cyvenia.Core.Names.QName;
using QType = Cyvenia.Core.Types.QType;
using Decl = Cyvenia.Core.Declarations.Decl;
using Flow = Cyvenia.Core.Declarations.Flow;
using Storage = Cyvenia.Core.Declarations.Storage;
using Action = Cyvenia.Core.Actions.Action;

namespace Cyvenia.Tests.QuartzCompiler
{
    /// <summary>
    /// Compile, Link and Simulate on typed statements built directly. The expected guarded actions
    /// are those the teaching step semantics (FrontTrans) gives for the same statements: an action
    /// runs under the start condition, a pause sets its label for the next instant and does not
    /// terminate, the second part of a sequence starts when the first terminates, and so on.
    /// </summary>
    public class CompilerTests
    {
        internal static QName N(string s) => QName.NewBasicName(Names.InsertName(s));
        internal static BoolExpr V(string s) => BoolExpr.NewBoolVar(N(s));
        internal static Action Emit(string x) => Action.NewAssignNow(Tuple.Create(LhsExpr.NewLhsVar(N(x), QType.Qbool), QType.Qbool, Expr.NewEbool(BoolExpr.NewBoolConst(true))));
        internal static Action SetNext(string l) => Action.NewAssignNxt(Tuple.Create(LhsExpr.NewLhsVar(N(l), QType.Qbool), QType.Qbool, Expr.NewEbool(BoolExpr.NewBoolConst(true))));
        internal static Stmt Act(string x) => Stmt.NewAction(Emit(x));
        internal static Stmt Pause(string l) => Stmt.NewPause(N(l));
        internal static Stmt Seq(params Stmt[] s) => s.Length == 1 ? s[0] : Stmt.NewSequence(Tuple.Create(s[0], Seq(s.Skip(1).ToArray())));
        internal static Tuple<QName, Decl> D(string x, Flow f) => Tuple.Create(N(x), new Decl(f, Storage.Event, QType.Qbool));
        static Tuple<BoolExpr, Action> GA(BoolExpr g, Action a) => Tuple.Create(g, a);

        internal static QModule Module(string name, Stmt body, FSharpList<Tuple<QName, Decl>> intf, params DeclStmt[] drivers) =>
            new QModule(name, intf, new DeclStmt(Names.InsertName(name), FSharpList<Tuple<QName, Decl>>.Empty, body),
                FSharpList<Tuple<FSharpOption<DeclStmt>, FSharpList<Cyvenia.Core.Specifications.ProofGoal>>>.Empty, ListModule.OfArray(drivers));

        static FSharpList<Tuple<QName, Decl>> Intf(params Tuple<QName, Decl>[] ds) => ListModule.OfArray(ds);

        [Fact]
        public void CompilePauseEmitAndSequence()
        {
            // o = true; l1: pause; p = true
            QModule m = Module("CSeq", Seq(Act("o"), Pause("l1"), Act("p")), Intf(D("o", Flow.Output), D("p", Flow.Output)));
            Aif.AIFModule a = Compiler.Compile(false, m);
            BoolExpr st = BoolExpr.NewBoolVar(a.context.StartName);
            Assert.Equal(new[] { GA(st, Emit("o")) }, a.dataFlow.surface.ToArray());
            Assert.Equal(new[] { GA(st, SetNext("l1")) }, a.controlFlow.surface.ToArray());
            Assert.Equal(new[] { GA(V("l1"), Emit("p")) }, a.dataFlow.depth.ToArray());
            Assert.Empty(a.controlFlow.depth);
            // a pause never terminates when started; resumed, the sequence terminates at l1
            Assert.Equal(BoolExpr.NewBoolConst(false), a.context.InstantCondition);
            Assert.Equal(V("l1"), a.context.InstantDoneCondition);
            Assert.Equal(V("l1"), a.context.TerminateCondition);
            Assert.Contains(a.localDecls, d => d.Item1.Equals(N("l1")) && d.Item2.flow.IsLabel);
        }

        [Fact]
        public void CompileConditionalAndParallel()
        {
            // if (a) { o = true } else { q: pause } || r: pause
            Stmt cond = Stmt.NewConditional(Tuple.Create(V("a"), Act("o"), Pause("q")));
            Stmt par = Stmt.NewParallel(Tuple.Create(cond, Pause("r")));
            Aif.AIFModule c = Compiler.Compile(false, Module("CPar", par, Intf(D("a", Flow.Input), D("o", Flow.Output))));
            BoolExpr st = BoolExpr.NewBoolVar(c.context.StartName);
            Assert.Equal(new[] { GA(MkBoolConj(st, V("a")), Emit("o")) }, c.dataFlow.surface.ToArray());
            Assert.Equal(new[] { GA(MkBoolConj(st, MkBoolNeg(V("a"))), SetNext("q")), GA(st, SetNext("r")) }, c.controlFlow.surface.ToArray());
            // inst = ((a & true) | (!a & false)) & false: the parallel waits for the pause r
            Assert.Equal(BoolExpr.NewBoolConst(false), c.context.InstantCondition);
            // term: some side is inside and each side that is inside terminates
            BoolExpr t = MkBoolConj(MkBoolDisj(V("q"), V("r")), MkBoolConj(MkBoolDisj(MkBoolNeg(V("q")), V("q")), MkBoolDisj(MkBoolNeg(V("r")), V("r"))));
            Assert.Equal(t, c.context.TerminateCondition);
        }

        [Fact]
        public void CompileLoopsAbortAndSuspend()
        {
            // abort { do { o = true; l: pause } while (true) } when (k): the body restarts when it
            // terminates in the depth; the abortion kills control and data flow when k holds
            Stmt loop = Stmt.NewDoWhile(Tuple.Create(Seq(Act("o"), Pause("l")), BoolExpr.NewBoolConst(true)));
            Aif.AIFModule a = Compiler.Compile(false, Module("CAbort", Stmt.NewAbort(Tuple.Create(loop, V("k"))), Intf(D("k", Flow.Input), D("o", Flow.Output))));
            Assert.Equal(new[] { GA(MkBoolConj(MkBoolNeg(V("k")), V("l")), Emit("o")) }, a.dataFlow.depth.ToArray());
            Assert.Equal(new[] { GA(MkBoolConj(MkBoolNeg(V("k")), V("l")), SetNext("l")) }, a.controlFlow.depth.ToArray());
            Assert.Equal(MkBoolConj(V("l"), V("k")), a.context.TerminateCondition);

            // weak immediate abortion: the data flow of the start still runs, its control flow not
            Aif.AIFModule w = Compiler.Compile(false, Module("CAbortWI", Stmt.NewAbortWI(Tuple.Create(Seq(Act("o"), Pause("m")), V("k"))), Intf(D("k", Flow.Input), D("o", Flow.Output))));
            BoolExpr st = BoolExpr.NewBoolVar(w.context.StartName);
            Assert.Equal(new[] { GA(st, Emit("o")) }, w.dataFlow.surface.ToArray());
            Assert.Equal(new[] { GA(MkBoolConj(MkBoolNeg(V("k")), st), SetNext("m")) }, w.controlFlow.surface.ToArray());
            Assert.Equal(V("k"), w.context.InstantCondition);

            // suspension: while s holds the labels inside stay and the body's depth does nothing
            Aif.AIFModule s = Compiler.Compile(false, Module("CSusp", Stmt.NewSuspend(Tuple.Create(Seq(Pause("n"), Act("o")), V("s"))), Intf(D("s", Flow.Input), D("o", Flow.Output))));
            Assert.Equal(new[] { GA(MkBoolConj(MkBoolNeg(V("s")), V("n")), Emit("o")) }, s.dataFlow.depth.ToArray());
            Assert.Equal(new[] { GA(MkBoolConj(V("n"), V("s")), SetNext("n")) }, s.controlFlow.depth.ToArray());
        }

        [Fact]
        public void CompileLocalDeclarationMakesLocals()
        {
            Stmt body = Stmt.NewLocDec(Tuple.Create(Intf(D("x", Flow.LocVar)), Seq(Act("x"), Pause("lx"))));
            Aif.AIFModule a = Compiler.Compile(false, Module("CLoc", body, Intf()));
            Assert.Contains(a.localDecls, d => d.Item1.Equals(N("x")) && d.Item2.flow.IsLocVar);
            Assert.Contains(a.localDecls, d => d.Item1.Equals(N("lx")) && d.Item2.flow.IsLabel);
        }

        internal static DeclStmt Driver(string name, Stmt s) => new DeclStmt(Names.InsertName(name), FSharpList<Tuple<QName, Decl>>.Empty, s);

        /// <summary>o follows a with one instant delay, as long as the loop runs: loop { if (a) next(o) = true; w: pause }</summary>
        internal static QModule DelayModule()
        {
            Action nextO = Action.NewAssignNxt(Tuple.Create(LhsExpr.NewLhsVar(N("o"), QType.Qbool), QType.Qbool, Expr.NewEbool(BoolExpr.NewBoolConst(true))));
            Stmt body = Stmt.NewDoWhile(Tuple.Create(Seq(Stmt.NewConditional(Tuple.Create(V("a"), Stmt.NewAction(nextO), Stmt.Nothing)), Pause("w")), BoolExpr.NewBoolConst(true)));
            // drivers: a in instants 0 and 2; and a in instant 1 only
            DeclStmt d1 = Driver("D1", Seq(Act("a"), Pause("d1"), Pause("d2"), Act("a")));
            DeclStmt d2 = Driver("D2", Seq(Pause("e1"), Act("a")));
            return Module("Delay", body, Intf(D("a", Flow.Input), D("o", Flow.Output)), d1, d2);
        }

        [Fact]
        public void LinkMakesOnePartPerDriver()
        {
            Aif.AIFSystem sys = Compiler.Link(Compiler.Compile(true, DelayModule()));
            Assert.Equal(new[] { "D1", "D2" }, sys.parts.Select(p => Names.NameOfIndex(p.nameIndex)).ToArray());
            Aif.SystemPart p1 = sys.parts.Head;
            Assert.Equal(new[] { "a", "o" }, p1.interfaceDecls.Select(d => d.Item1.ToString()).ToArray());
            // the labels of module and driver are locals of the part, the driver's actions are in its data flow
            Assert.Contains(p1.localDecls, d => d.Item1.Equals(N("w")));
            Assert.Contains(p1.localDecls, d => d.Item1.Equals(N("d2")));
            Assert.Contains(p1.dataFlow, ga => ga.Item2.Equals(Emit("a")));
        }

        [Fact]
        public void SimulateRunsTheDriversInputs()
        {
            Aif.AIFSystem sys = Compiler.Link(Compiler.Compile(true, DelayModule()));
            var trace = MacroStep.Simulate(false, sys.parts.Head, sys);
            string[] a = trace.Select(v => v[N("a")]).ToArray();
            string[] o = trace.Select(v => v[N("o")]).ToArray();
            Assert.Equal(new[] { "true", "false", "true", "false", "false" }, a);
            Assert.Equal(new[] { "false", "true", "false", "true", "false" }, o);

            // printed: one block per macro step; the run stops once it would repeat
            var w = new StringWriter();
            TextWriter old = Console.Out;
            Console.SetOut(w);
            try { MacroStep.Simulate(true, sys.parts.Tail.Head, sys); }
            finally { Console.SetOut(old); }
            string text = w.ToString();
            Assert.Contains("--- macro step 1 ---\n  a = true\n  o = false\n", text);
            Assert.Contains("--- macro step 2 ---\n  a = false\n  o = true\n", text);
            Assert.Contains("would repeat", text);
        }

        [Fact]
        public void SimulateStopsWhenTheSystemTerminatesAndReportsCycles()
        {
            // o = true; p: pause; o2 = o: terminates in the second instant
            Action copy = Action.NewAssignNow(Tuple.Create(LhsExpr.NewLhsVar(N("q"), QType.Qbool), QType.Qbool, Expr.NewEbool(V("o"))));
            QModule m = Module("Term", Seq(Act("o"), Pause("p"), Stmt.NewAction(copy)), Intf(D("o", Flow.Output), D("q", Flow.Output)));
            Aif.AIFSystem sys = Compiler.Link(Compiler.Compile(true, m));
            var trace = MacroStep.Simulate(false, Assert.Single(sys.parts), sys);
            Assert.Equal(2, trace.Length);
            Assert.Equal("true", trace.Head[N("o")]);

            // x = !x has no fixpoint
            Action neg = Action.NewAssignNow(Tuple.Create(LhsExpr.NewLhsVar(N("x"), QType.Qbool), QType.Qbool, Expr.NewEbool(MkBoolNeg(V("x")))));
            Aif.AIFSystem bad = Compiler.Link(Compiler.Compile(true, Module("Cyc", Stmt.NewAction(neg), Intf(D("x", Flow.Output)))));
            var e = Assert.ThrowsAny<Exception>(() => MacroStep.Simulate(false, bad.parts.Head, bad));
            Assert.Contains("no fixpoint", e.Message);
        }
    }
}
