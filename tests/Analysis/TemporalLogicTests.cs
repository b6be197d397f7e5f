using System.Linq;
using Cyvenia.Analysis;
using Microsoft.FSharp.Collections;
using Xunit;
using static Cyvenia.Core.Specifications;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

namespace Cyvenia.Tests.Analysis;

[Collection("BDD")]
public class TemporalLogicTests
{
    static readonly SpecExpr a = SpecExpr.NewAtom(BddTests.V("ta")), b = SpecExpr.NewAtom(BddTests.V("tb"));
    static SpecExpr And(SpecExpr p, SpecExpr q) => SpecExpr.NewSpecConj(System.Tuple.Create(p, q));

    [Fact]
    public void LtlToOmegaAutomata()
    {
        var fa = TemporalLogic.LTL2Omega(true, SpecExpr.NewEventual(a));
        Assert.Equal(AcceptanceType.GF, fa.acceptanceType);
        Assert.Single(fa.atomsVars);
        Assert.Single(TemporalLogic.ExplainStateVars());
        Assert.False(Automata.CheckEmptiness(fa).Item1);
        // F a & G !a has no model; a U b & G !b neither
        Assert.True(Automata.CheckEmptiness(TemporalLogic.LTL2Omega(true, And(SpecExpr.NewEventual(a), SpecExpr.NewAlways(SpecExpr.NewSpecNeg(a))))).Item1);
        Assert.True(Automata.CheckEmptiness(TemporalLogic.LTL2Omega(true, And(SpecExpr.NewStrongUntil(System.Tuple.Create(a, b)), SpecExpr.NewAlways(SpecExpr.NewSpecNeg(b))))).Item1);
        var run = Automata.CheckEmptiness(TemporalLogic.LTL2Omega(true, And(SpecExpr.NewNext(a), SpecExpr.NewAlways(b)))).Item4.Value;
        var steps = run.Item1.Concat(run.Item2).ToArray();
        var at1 = run.Item1.Length > 1 ? run.Item1[1] : run.Item2[(1 - run.Item1.Length) % run.Item2.Length];
        Assert.True(at1[BddTests.V("ta")]);
        Assert.All(steps, m => Assert.True(m[BddTests.V("tb")]));
    }

    static SpecExpr X(SpecExpr p) => SpecExpr.NewNext(p);
    static SpecExpr G(SpecExpr p) => SpecExpr.NewAlways(p);
    static SpecExpr Not(SpecExpr p) => SpecExpr.NewSpecNeg(p);

    // next(input) is the next step's input: G a & X !a and X a & G !a have no model, X a & X X !a has
    static readonly (SpecExpr, bool)[] NextOfInput = {
        (And(G(a), X(Not(a))), true), (And(X(a), G(Not(a))), true), (And(X(a), X(X(Not(a)))), false) };

    [Fact]
    public void EmptinessTiesNextOfInputToNextStep()
    {
        foreach (var (phi, empty) in NextOfInput)
            Assert.True(empty == Automata.CheckEmptiness(TemporalLogic.LTL2Omega(true, phi)).Item1, phi.ToString());
    }

    [Fact]
    public void NuSmvEmptinessTiesNextOfInputToNextStep()
    {
        foreach (var (phi, empty) in NextOfInput)
            Assert.True(empty == Automata.CheckEmptinessbyNuSMV(AutomataTests.StandIn(), TemporalLogic.LTL2Omega(true, phi)).Item1, phi.ToString());
    }

    [Fact]
    public void DeterministicAutomatonKeepsNextOfInput()
    {
        var det = TemporalLogic.LTL2DetOmega(And(G(a), X(Not(a))));
        Assert.True(Automata.CheckEmptiness(Automata.DetAutoSymb2AutoSymb(det.Item1)).Item1);
    }

    static bool Empty(SpecExpr phi) => Automata.CheckEmptiness(TemporalLogic.LTL2Omega(true, phi)).Item1;

    [Fact]
    public void OnceAtTheStartIsTheOperand()
    {
        Assert.True(Empty(And(SpecExpr.NewPastEventual(a), Not(a))));
    }

    [Fact]
    public void OnceUnderEventuallyNeedsItsOperandEarlier()
    {
        var fOnce = SpecExpr.NewEventual(And(b, SpecExpr.NewPastEventual(a)));
        Assert.True(Empty(And(fOnce, G(Not(a)))));
        Assert.False(Empty(fOnce));
    }

    [Fact]
    public void DeterministicAutomatonOfSafetyFormula()
    {
        var det = TemporalLogic.LTL2DetOmega(SpecExpr.NewAlways(SpecExpr.NewSpecImpl(System.Tuple.Create(a, SpecExpr.NewNext(b)))));
        Assert.Equal(AcceptanceType.G, det.Item1.Acceptance);
        Assert.False(Automata.CheckEmptiness(Automata.DetAutoSymb2AutoSymb(det.Item1)).Item1);
        Assert.Throws<Cyvenia.Core.Global.InternalException>(() => TemporalLogic.LTL2DetOmega(SpecExpr.NewAlways(SpecExpr.NewEventual(a))));
    }

    [Fact]
    public void SimplificationAndSuffixClosure()
    {
        Assert.Equal(SpecExpr.NewAlways(a), TemporalLogic.SimplifyLTL(SpecExpr.NewAlways(SpecExpr.NewAlways(a))));
        Assert.Equal(a, TemporalLogic.SimplifyLTL(SpecExpr.NewSpecNeg(SpecExpr.NewSpecNeg(a))));
        Assert.Equal(SpecExpr.NewEventual(b), TemporalLogic.SimplifyLTL(SpecExpr.NewStrongUntil(System.Tuple.Create(SpecExpr.NewAtom(BoolExpr.NewBoolConst(true)), b))));
        Assert.True(TemporalLogic.IsSuffixClosed(And(SpecExpr.NewAlways(a), SpecExpr.NewAlways(b))));
        Assert.False(TemporalLogic.IsSuffixClosed(SpecExpr.NewEventual(a)));
    }

    [Fact]
    public void CounterExampleTable()
    {
        var auto = TemporalLogic.LTL2Omega(true, SpecExpr.NewEventual(a));
        var run = Automata.CheckEmptiness(auto).Item4.Value;
        var w = new System.IO.StringWriter();
        var show = MapModule.Map(Microsoft.FSharp.Core.FuncConvert.FromFunc<int, SpecExpr, string>((i, f) => "F"), TemporalLogic.ExplainStateVars());
        TemporalLogic.PrintCounterExampleAsLatexTable(w, auto, show, run.Item1, run.Item2);
        Assert.StartsWith("\\begin{array}", w.ToString());
        Assert.Contains("ta & ", w.ToString());
    }
}
