/*
 * Runs Quartz module text through the whole tool chain: Compiler.ParseUtyQuartzModuleFromString
 * gives an untyped module, UtyStmts.Uty2Module elaborates and type-checks it into typed
 * statements, Compiler.Compile turns those into AIF, Compiler.Link builds a system with a part per
 * driver, and MacroStep.Simulate runs one part. Some tests look at the typed statement tree or the
 * compiled guarded actions directly. Others compare the simulated trace, which has one map per
 * macro step from a variable's QName to its printed value. Error tests only check the text of the
 * exception that elaboration throws.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Xunit;
using Cyvenia.Core;
using Cyvenia.Quartz;
using Cyvenia.Quartz.Statements;
using Cyvenia.Simulation;
using Cyvenia.Systems;
using static Cyvenia.Core.Expressions;
using QName = Cyvenia.Core.Names.QName;

namespace Cyvenia.Tests.QuartzCompiler
{
    /// <summary>From module text to typed statements, AIF, system and simulation.</summary>
    public class ElaborationTests
    {
        /// <summary>
        /// Interns the identifier with Names.InsertName so the QName matches the one elaboration
        /// makes for the same identifier; every trace lookup such as v[N("cnt")] goes through it.
        /// </summary>
        static QName N(string s) => QName.NewBasicName(Names.InsertName(s));

        /// <summary>
        /// Counter keeps a local nat c that a delayed assignment raises whenever inc holds, so cnt
        /// shows the old value in the instant of inc and the new one afterwards; the driver Twice
        /// emits inc in instants 0 and 2.
        /// </summary>
        const string Counter = @"
module ElabCount(event input inc; nat output cnt; event bool output odd;) {
  nat c;
  loop {
    if (inc) {
      next(c) = c + 1;
    }
    cnt = c;
    if (c % 2 == 1) { emit(odd); }
    w: pause;
  }
}
drivenby {
  system Twice { emit(inc); pause; pause; emit(inc); }
}
";

        [Fact]
        public void ElaborateModuleGivesTypedStatements()
        {
            // Three declarations are the interface's inc, cnt and odd; the local c is not among
            // them but sits in the LocDec that wraps the body.
            QModule m = UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(Counter));
            Assert.Equal("ElabCount", m.name);
            Assert.Equal(3, m.decls.Length);
            // loop S is do S while(true) inside the local declaration of c
            Stmt.LocDec loc = Assert.IsType<Stmt.LocDec>(m.body.stmt);
            // loc.item.Item1 is the list of local declarations and Item2 the statement they scope.
            Assert.Equal(N("c"), loc.item.Item1.Head.Item1);
            Stmt.DoWhile loop = Assert.IsType<Stmt.DoWhile>(loc.item.Item2);
            Assert.Equal(BoolExpr.NewBoolConst(true), loop.item.Item2);
            // The loop body is a Sequence whose first part is the if on inc, with next(c) = c + 1
            // as its then branch.
            Stmt.Sequence seq = Assert.IsType<Stmt.Sequence>(loop.item.Item1);
            Stmt.Conditional cond = Assert.IsType<Stmt.Conditional>(seq.item.Item1);
            Assert.Equal(BoolExpr.NewBoolVar(N("inc")), cond.item.Item1);
            Stmt.Action inc = Assert.IsType<Stmt.Action>(cond.item.Item2);
            Assert.True(inc.item.IsAssignNxt);
            // The drivenby block yields exactly one DeclStmt, named after its system.
            DeclStmt drv = Assert.Single(m.drivers);
            Assert.Equal("Twice", Names.NameOfIndex(drv.name));
        }

        [Fact]
        public void ElaborateReportsTypeErrors()
        {
            // This module has three separate faults: an event bool assigned to a nat, a nat used
            // as a condition, and an emit of the undeclared b.
            const string bad = @"
module ElabBad(event input a; nat output n;) {
  n = a;
  pause;
  if (n) { emit(b); }
}
";
            var e = Assert.ThrowsAny<Exception>(() => UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(bad)));
            // All four checks run against one exception message, so the elaboration reports every
            // fault together instead of stopping at the first.
            Assert.Contains("type-checking of module ElabBad failed", e.Message);
            Assert.Contains("line 3: type mismatch in the assignment to n", e.Message);
            Assert.Contains("boolean expression expected", e.Message);
            Assert.Contains("undeclared identifier b", e.Message);
        }

        [Fact]
        public void AnInputCannotBeAssigned()
        {
            // Emitting an input counts as assigning it and is refused.
            const string bad = "module ElabIn(event input a;) { emit(a); }";
            var e = Assert.ThrowsAny<Exception>(() => UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(bad)));
            Assert.Contains("input a is assigned", e.Message);
        }

        [Fact]
        public void ParsedModuleRunsWithItsDriver()
        {
            QModule m = UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(Counter));
            // With the single driver Twice, Link gives one part, named after that driver.
            Aif.AIFSystem sys = Compiler.Link(Compiler.Compile(true, m));
            Aif.SystemPart p = Assert.Single(sys.parts);
            Assert.Equal("Twice", Names.NameOfIndex(p.nameIndex));
            // Traced: inc in steps 0 and 2; c becomes 1 after step 0 and 2 after step 2, so cnt is
            // 0, 1, 1, 2, 2; odd tests c % 2 and holds in steps 1 and 2. The trace ends after five
            // steps.
            var trace = MacroStep.Simulate(false, p, sys).ToArray();
            // after the driver's last input the run goes on until it repeats a state
            Assert.Equal(new[] { "true", "false", "true", "false", "false" }, trace.Select(v => v[N("inc")]).ToArray());
            Assert.Equal(new[] { "0", "1", "1", "2", "2" }, trace.Select(v => v[N("cnt")]).ToArray());
            Assert.Equal(new[] { "false", "true", "true", "false", "false" }, trace.Select(v => v[N("odd")]).ToArray());
        }

        [Fact]
        public void DerivedStatementsAndGenerators()
        {
            // await, every, abort and a for-generator unrolled per index value
            const string src = @"
module ElabDerived(event input go; event bool output o; nat output k;) {
  await (go);
  for (i = 1 .. 3) { k = i; p: pause; }
  abort { loop { emit(o); q: pause; } } when (go);
}
drivenby {
  system Go { pause; emit(go); pause; pause; pause; pause; pause; emit(go); }
}
";
            // await waits in step 0 because go is absent there; go arrives in step 1, which starts
            // the for-generator's three unrolled iterations.
            QModule m = UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(src));
            Aif.AIFSystem sys = Compiler.Link(Compiler.Compile(true, m));
            var trace = MacroStep.Simulate(false, sys.parts.Head, sys).ToArray();
            // step 1: go; steps 1..3: k = 1, 2, 3 (k is memorized); steps 4, 5: o; step 6: go aborts
            Assert.Equal(new[] { "0", "1", "2", "3", "3", "3", "3" }, trace.Select(v => v[N("k")]).ToArray());
            // o is emitted in steps 4 and 5. In step 6 the second go aborts the loop when it is
            // resumed, so o stays false, and the module ends, which leaves seven trace entries.
            Assert.Equal(new[] { "false", "false", "false", "false", "true", "true", "false" }, trace.Select(v => v[N("o")]).ToArray());
        }

        [Fact]
        public void TypedStatementPrintsItsTree()
        {
            QModule m = UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(
                "module ElabPrn(event input a; event bool output o;) { if (a) { emit(o); } l: pause; }"));
            // The printed tree uses the union case names, with case fields in parentheses and
            // separated by commas.
            string s = m.body.stmt.ToString();
            Assert.StartsWith("Sequence", s);
            Assert.Contains("Conditional (a, Action (AssignNow (o, Qbool, true)), Nothing)", s);
            Assert.Contains("Pause (BasicName", s);
        }

        /// <summary>Parse, elaborate, compile, link and simulate a module with its first driver.</summary>
        internal static FSharpMap<QName, string>[] Run(string src)
        {
            // Only the first part is simulated. Modules without a drivenby block still give a part
            // here, as ElabMW and ElabDuring show.
            Aif.AIFSystem sys = Compiler.Link(Compiler.Compile(true, UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(src))));
            return MacroStep.Simulate(false, sys.parts.Head, sys).ToArray();
        }

        [Fact]
        public void ArraysAndTuples()
        {
            var trace = Run(@"
module ElabArr([4] nat input a; nat output s; (nat, bool) output p; nat output t;) {
  [2] nat b;
  loop { s = a[0] + a[1] + a[2] + a[3]; p.0 = s; p.1 = a[0] == 1; b[0] = 1; next(b[1]) = s; t = b[0] + b[1]; w: pause; }
}
drivenby { system D { a[0] = 1; a[1] = 2; a[2] = 3; a[3] = 4; pause; a[2] = 10; } }");
            // Step 0 sums 1 + 2 + 3 + 4 = 10. Step 1 replaces a[2] by 10 and gives 17. The input
            // then keeps its values, so s stays 17. t adds b[0] = 1 to b[1], which is 0, then 10,
            // then 17, each set one step late.
            Assert.Equal(new[] { "10", "17", "17", "17" }, trace.Select(v => v[N("s")]).ToArray());
            Assert.Equal("[1, 2, 10, 4]", trace[1][N("a")]);
            // p.0 takes s = 17, and p.1 is true because a[0] is still 1.
            Assert.Equal("(17, true)", trace[1][N("p")]);
            // the local array b keeps the element b[1] given by the delayed assignment
            Assert.Equal(new[] { "1", "11", "18", "18" }, trace.Select(v => v[N("t")]).ToArray());
        }

        [Fact]
        public void WholeArraysAndTuplesAreAssignedAndCompared()
        {
            var trace = Run(@"
module ElabMW([3] nat output arr, cpy; (nat, bool) output t; bool output eqA, eqT;) {
  arr = [5, 6, 7]; t = (1, true); eqA = arr == cpy; eqT = t == (1, true); l: pause; cpy = arr; eqA = arr == cpy; eqT = t == (1, false);
}");
            Assert.Equal(new[] { "[5, 6, 7]", "[5, 6, 7]" }, trace.Select(v => v[N("arr")]).ToArray());
            // cpy is unassigned in step 0 and reads as zeros, so eqA is false there and true once
            // cpy = arr runs in step 1.
            Assert.Equal(new[] { "[0, 0, 0]", "[5, 6, 7]" }, trace.Select(v => v[N("cpy")]).ToArray());
            Assert.Equal(new[] { "(1, true)", "(1, true)" }, trace.Select(v => v[N("t")]).ToArray());
            Assert.Equal(new[] { "false", "true" }, trace.Select(v => v[N("eqA")]).ToArray());
            // eqT compares t with (1, true) in step 0 and with (1, false) in step 1, which gives
            // true and then false.
            Assert.Equal(new[] { "true", "false" }, trace.Select(v => v[N("eqT")]).ToArray());
        }

        [Fact]
        public void BitvectorAccessAndConversions()
        {
            // Only the first two steps are checked, one for each driver value of x.
            var trace = Run(@"
module ElabBits(bv(4) input x; event bool output b0; nat output n; int output k; bv(2) output hi; bv(3) output y;) {
  loop { b0 = x{0}; n = bv2nat(x); k = bv2int(x); hi = x{3:2}; y = nat2bv(n + 1, 3); w: pause; }
}
drivenby { system D { x = 0b1011; pause; x = 0b0110; } }");
            // 0b1011 has bit 0 set, and 0b0110 does not.
            Assert.Equal(new[] { "true", "false" }, trace.Take(2).Select(v => v[N("b0")]).ToArray());
            Assert.Equal(new[] { "11", "6" }, trace.Take(2).Select(v => v[N("n")]).ToArray());
            // Read as signed, 0b1011 is 11 - 16 = -5; 0b0110 is 6 either way.
            Assert.Equal(new[] { "-5", "6" }, trace.Take(2).Select(v => v[N("k")]).ToArray());
            // x{3:2} takes bits 3 down to 2: "10" from 0b1011 and "01" from 0b0110.
            Assert.Equal(new[] { "0b10", "0b01" }, trace.Take(2).Select(v => v[N("hi")]).ToArray());
            // nat2bv keeps 3 bits: 11 + 1 = 12 wraps to 4 (0b100), and 6 + 1 = 7 gives 0b111.
            Assert.Equal(new[] { "0b100", "0b111" }, trace.Take(2).Select(v => v[N("y")]).ToArray());
        }

        [Fact]
        public void ModuleCallRunsTheCalleeFromItsQrzBesideIt()
        {
            // the callee Acc is found as Acc.qrz in the working directory, beside its caller
            string dir = Path.Combine(Path.GetTempPath(), "ElabCall" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Acc.qrz"), "module Acc(nat input i; nat output o; event bool output d;) { o = i + 1; l: pause; o = i + 2; emit(d); }");
            File.WriteAllText(Path.Combine(dir, "Calls.qrz"), @"
module Calls(nat input a; nat output r; event bool output d; event bool output after;) {
  c: Acc(a, r, d); emit(after); w: pause; Acc(a + 10, r, _);
}
drivenby { system D { a = 5; pause; a = 7; } }");
            // The current directory is process-wide, so it is saved and restored in finally, and
            // the temporary directory is deleted there too.
            string old = Environment.CurrentDirectory;
            // The callee Acc is looked up relative to the current directory, so the test switches
            // into the directory that holds Acc.qrz.
            Environment.CurrentDirectory = dir;
            try
            {
                // Traced: step 0 has a = 5 and r = 6; step 1 has a = 7, r = 9, and emits d and
                // after; the second call sees a + 10 = 17 and writes 18, then 19.
                var trace = Run(File.ReadAllText("Calls.qrz"));
                // the call ends in step 1 (then after); the second call, with its d omitted, runs in steps 2 and 3
                Assert.Equal(new[] { "6", "9", "18", "19" }, trace.Select(v => v[N("r")]).ToArray());
                // d is false in step 3 even though the second Acc call emits its d there, because
                // that argument is given as _.
                Assert.Equal(new[] { "false", "true", "false", "false" }, trace.Select(v => v[N("d")]).ToArray());
                Assert.Equal(new[] { "false", "true", "false", "false" }, trace.Select(v => v[N("after")]).ToArray());
                // an abortion around the call aborts the callee
                File.WriteAllText("Acc.qrz", "module Acc(nat input i; nat output o; event bool output d;) { o = i + 1; l: pause; o = i + 2; emit(d); m: pause; o = 100; }");
                trace = Run("module Ab(nat input a; event input k; nat output r; event bool output d;) { abort { c: Acc(a, r, d); } when (k); } drivenby { system D { a = 5; pause; pause; emit(k); } }");
                // Step 0 gives 5 + 1 and step 1 gives 5 + 2; in step 2, k aborts the callee at m,
                // so o = 100 never runs and r keeps 7.
                Assert.Equal(new[] { "6", "7", "7" }, trace.Select(v => v[N("r")]).ToArray());
            }
            finally { Environment.CurrentDirectory = old; Directory.Delete(dir, true); }
        }

        [Fact]
        public void DuringRunsItsDoPartWhileTheBodyGoesOn()
        {
            // plain: in the resumed steps the body does not end in; immediate: also in the first;
            // final: also in the last
            var trace = Run(@"
module ElabDuring(event bool output o; event bool output e1; event bool output e2; nat output k;) {
  during { k = 1; l1: pause; k = 2; l2: pause; k = 3; } do { emit(o); }
  immediate during { l3: pause; } do { emit(e1); }
  final during { l4: pause; } do { emit(e2); }
}");
            // The first during has its pauses at l1 and l2, so k is 1, 2 and 3 in steps 0 to 2,
            // after which k keeps its value.
            Assert.Equal(new[] { "1", "2", "3", "3", "3" }, trace.Select(v => v[N("k")]).ToArray());
            // The plain during emits o only in step 1: step 0 starts the body, and in step 2 the
            // body ends.
            Assert.Equal(new[] { "false", "true", "false", "false", "false" }, trace.Select(v => v[N("o")]).ToArray());
            // The immediate during starts in step 2, when the first one ends, and emits e1 in its
            // starting step only.
            Assert.Equal(new[] { "false", "false", "true", "false", "false" }, trace.Select(v => v[N("e1")]).ToArray());
            // The final during starts in step 3 and emits e2 in step 4, the step in which its body
            // ends.
            Assert.Equal(new[] { "false", "false", "false", "false", "true" }, trace.Select(v => v[N("e2")]).ToArray());
        }

        [Fact]
        public void ACallInTheDoPartOfDuringIsRefused()
        {
            var e = Assert.ThrowsAny<Exception>(() => UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(
                "module ElabDurCall(nat input a; nat output x, v, w;) { during { l1: pause; l2: pause; l3: pause; } do { c: Sub(a, x, v, w); } }")));
            // Sub is never loaded; elaboration refuses the call because it is not instantaneous.
            Assert.Contains("the do part of during must be instantaneous", e.Message);
        }

        [Fact]
        public void AsynchronousAndInterleavedThreads()
        {
            // the threads' clocks and the interleaving's choice are free oracles; the simulation
            // leaves them false: the asynchronous threads then run in step, and the interleaving
            // runs the first thread inside, the second once the first has ended
            var trace = Run(@"
module ElabAsync(event bool output a; event bool output b; event bool output c; event bool output d;) {
  { emit(a); p1: pause; emit(a); } ||| { emit(b); p2: pause; p3: pause; emit(b); }
  { q1: pause; emit(c); q2: pause; emit(c); } & { r1: pause; emit(d); }
}");
            // The ||| block ends in step 2, when b's thread finishes. The interleaving then gives
            // c in steps 3 and 4 and d only in step 5, after the first thread has ended.
            Assert.Equal(new[] { "true", "true", "false", "false", "false", "false" }, trace.Select(v => v[N("a")]).ToArray());
            Assert.Equal(new[] { "true", "false", "true", "false", "false", "false" }, trace.Select(v => v[N("b")]).ToArray());
            Assert.Equal(new[] { "false", "false", "false", "true", "true", "false" }, trace.Select(v => v[N("c")]).ToArray());
            Assert.Equal(new[] { "false", "false", "false", "false", "false", "true" }, trace.Select(v => v[N("d")]).ToArray());
        }

        [Fact]
        public void GeneratedFlowHasTheActionsOfEachIndex()
        {
            QModule m = UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(@"
module ElabFlow(hybrid [2] real x;) {
  l1: l2: flow (i = 0 .. 1) { x[i] <- 1.0; } until (x[0] > 2.0);
}"));
            Stmt.ContFlow f = Assert.IsType<Stmt.ContFlow>(m.body.stmt);
            // The generator over i = 0 .. 1 is unrolled into two entries, one per index value.
            Assert.Equal(2, f.item.Item3.Length);
            Aif.AIFModule a = Compiler.Compile(true, m);
            // Each index gives its own continuous action in the surface data flow, and 1.0 prints
            // as 1.
            Assert.Equal(new[] { "x[0] <- 1", "x[1] <- 1" }, a.dataFlow.surface.Select(ga => ga.Item2.ToString()).ToArray());
        }
    }
}
