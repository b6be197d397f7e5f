/*
 * Each test sends the Counter module, URL-encoded, together with action fields to the QuartzTool
 * web tool and checks the sections of the resulting page. Tool also asserts the highlighted module
 * listing that every action prints. The simulation test resets two static print flags in finally
 * so that later output stays plain. The class sits in the xUnit collection "Console", whose tests
 * xUnit does not run in parallel.
 */
using System;
using System.IO;
using System.Net;
using Xunit;
using Cyvenia.Simulation;

namespace Cyvenia.Tests.TeachingQuartz;

/* QuartzTool run through the start on a Quartz module with a driver, for each of its actions. */
[Collection("Console")]
public class QuartzToolTests
{
    /// <summary>
    /// The module is also parsed by TeachingQuartzTests. The driver emits inc, pauses twice and
    /// emits it again, so c reaches 1 and later 2. The comment holds a "&lt;" so that escaping is
    /// exercised.
    /// </summary>
    internal const string Counter = @"module Count(event input inc; nat output cnt; event bool output odd;) {
  nat c;
  loop {
    if (inc) {
      next(c) = c + 1;
    }
    cnt = c; // c < 3 at first
    if (c % 2 == 1) { emit(odd); }
    w: pause;
  }
}
drivenby {
  system Twice { emit(inc); pause; pause; emit(inc); }
}
";

    static string Tool(string fields)
    {
        var oldOut = Console.Out;
        var output = new StringWriter();
        int rc;
        // Fields must start with "&" because they are appended directly after the encoded module
        // text.
        try { Console.SetOut(output); rc = CyveniaExe.WebTools.Run(new[] { "tool", "TeachingTool=QuartzTool&QuartzModule=" + WebUtility.UrlEncode(Counter) + fields }); }
        finally { Console.SetOut(oldOut); }
        Assert.Equal(0, rc);
        string page = output.ToString();
        // every action prints the module with its keywords and comments highlighted
        Assert.Contains("<h3>Quartz Module Count</h3>", page);
        Assert.Contains("<span style=\"font-weight : bold; color: blue\">loop</span> {", page);
        Assert.Contains("cnt = c; <span style=\"font-style : italic; color: green\">// c &lt; 3 at first</span>", page);
        return page;
    }

    [Fact]
    public void EfsmActionDrawsTheStatesWithTheChosenDetails()
    {
        // Options are comma-separated in one field. addSinkState adds the third SCC counted below.
        string page = Tool("&action=EFSM&optionEFSM=showGAs,showTransfers,addSinkState");
        // start state, the state at label w (a loop of its own) and the sink state
        Assert.Contains("<p>The EFSM has 3 SCCs:</p>", page);
        Assert.Contains("<svg", page);
        Assert.Contains(">S_0 (SCC 0) {}</text>", page);
        Assert.Contains(">S_1 (SCC 1) {w}</text>", page);
        // the local c is read as its incarnation c@0 and handed on to c at the end of the step
        Assert.Contains(">inc =&gt; next(c) = c@0+1</text>", page);
        Assert.Contains(">c := c@0 if true</text>", page);
        Assert.DoesNotContain("LocDec", page);
        // Without options there is no sink state and no guarded-action labels, so there are only 2
        // SCCs and no next(c).
        string plain = Tool("&action=EFSM");
        Assert.Contains("<p>The EFSM has 2 SCCs:</p>", plain);
        Assert.DoesNotContain("next(c)", plain);
    }

    [Fact]
    public void CompileActionPrintsTheGuardedActionsAndTheFlattenedSystem()
    {
        string page = Tool("&action=Compile&optionCompile=compileModule&optionFlatten=flattenModule");
        Assert.Contains("<h3>Compilation of Quartz Module Count</h3>", page);
        Assert.Contains("<p>instantaneous: false</p>\n<p>inside: w</p>\n<p>terminate: false</p>", page);
        Assert.Contains("<h4>Data Flow: Surface</h4>\n  <ul>\n<li>st&inc => next(c) = c@0+1</li>", page);
        Assert.Contains("<h4>Data Flow: Depth</h4>\n  <ul>\n<li>w&inc => next(c) = c@0+1</li>", page);
        Assert.Contains("<h3>Flattened Quartz Module Count (Driver Twice)</h3>", page);
        string compileOnly = Tool("&action=Compile&optionCompile=compileModule");
        Assert.DoesNotContain("Flattened", compileOnly);
    }

    [Fact]
    public void SimulationRunsEachDriverWithItsOptions()
    {
        try
        {
            // An empty field string still produces a simulation with driver Twice.
            string page = Tool("");
            Assert.Contains("<h2>Simulation Using Driver Twice</h2>", page);
            // The count lags the input by one step. After inc, the delayed next(c) shows in the
            // following macro step, where inc is already false.
            Assert.Contains("--- macro step 1 ---\n  inc = false\n  cnt = 1\n  odd = true\n", page);
            Assert.Contains("--- macro step 3 ---\n  inc = false\n  cnt = 2\n  odd = false\n", page);
            Assert.DoesNotContain("micro step", page);
            string detailed = Tool("&action=Simulate&optionSimul=showMicroSteps,showHiddenVars");
            Assert.Contains("  micro step 1: cnt = 1; odd = true;\n", detailed);
            Assert.Contains("  c = 1\n  c@0 = 1\n  w = true\n", detailed);
        }
        finally
        {
            // The flags are static, and leaving them set would make later simulations print micro
            // steps and hidden variables.
            MacroStep.PrintMicroStepFlag = false;
            Evaluation.PrintHiddenFlag = false;
        }
    }
}
