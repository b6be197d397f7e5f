/*
 * Each test encodes tool fields as a query string, runs it through CyveniaExe.WebTools.Run with
 * the arguments "tool" and that query, and inspects the HTML page written to the console. Tool
 * redirects Console.Out around the run and requires exit code 0 and a doctype at the start, so
 * each test checks only the sections of its own tool. The class joins the xUnit collection "BDD",
 * and xUnit does not run tests of one collection in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Cyvenia.Tests.TeachingLogic;

/* The two web tools of logic and verification, run through the start by their query. */
[Collection("BDD")]
public class WebToolsTests
{
    internal static string Tool(string query)
    {
        // The old writer is kept so the finally block can restore the console even when Run
        // throws; otherwise later tests would write into this test's buffer.
        var oldOut = Console.Out;
        var output = new StringWriter();
        int rc;
        try { Console.SetOut(output); rc = CyveniaExe.WebTools.Run(new[] { "tool", query }); }
        finally { Console.SetOut(oldOut); }
        string page = output.ToString();
        // The page is passed as the failure message, so a nonzero exit code shows what the tool
        // printed.
        Assert.True(rc == 0, page);
        Assert.StartsWith("<!DOCTYPE html>", page);
        return page;
    }

    static string Q(params string[] kv)
    {
        // Pairs are taken in order, and an odd trailing element is dropped because the length is
        // halved with integer division. Only values are URL-encoded, with a space becoming +, so
        // Q("Method", "KV Diagrams") gives Method=KV+Diagrams; keys must already be safe in a
        // query.
        var parts = new string[kv.Length / 2];
        for (int i = 0; i < parts.Length; i++) parts[i] = kv[2 * i] + "=" + HttpUtility.UrlEncode(kv[2 * i + 1]);
        return string.Join("&", parts);
    }

    [Fact]
    public void LogicMinimizationToolDrawsKarnaughDiagramsWithTheCareSet()
    {
        // a&b | !a&!b&c over a,b,c; the care set excludes a=1,b=0 (don't cares "-")
        string page = Tool(Q("TeachingTool", "LogicMinimizationTool", "Method", "KV Diagrams", "VarOrder", "a,b,c",
            "Formula", "(a & b) | (!a & !b & c)", "CareSet", "!(a & !b)"));
        Assert.Contains("<style>", page);
        Assert.Contains("<h3>KV Diagram of", page);
        // Cells that the care set excludes are shown as "-" in the diagram.
        Assert.Contains("<td>-</td>", page);
        Assert.Contains("Minimal DNF:", page);
        // with a,!b free the cover needs only a and !b&c: the literal count drops
        Assert.Contains("<td>1</td>", page);
    }

    [Fact]
    public void LogicMinimizationToolPrintsQuineMcCluskeyTables()
    {
        // The variable order is separated by ";" here and by "," in the other tests, so the tool
        // must accept both separators.
        string page = Tool(Q("TeachingTool", "LogicMinimizationTool", "Method", "Quine/McCluskey", "VarOrder", "a;b",
            "Formula", "a | b", "CareSet", "true"));
        Assert.Contains("<h3>Quine Table</h3>", page);
        Assert.Contains("order 1", page);
        Assert.Contains("<h3>Prime Implicants</h3>", page);
        Assert.Contains("(minimal)", page);
        // Choosing Quine/McCluskey leaves the KV diagrams out of the page.
        Assert.DoesNotContain("KV Diagram", page);
    }

    [Fact]
    public void SymbolicAutomataToolDrawsTheAutomatonWithDot()
    {
        // Without graphviz at this path the test fails instead of being skipped, because the page
        // is expected to contain SVG drawn by dot.
        Assert.True(File.Exists("/usr/bin/dot"), "graphviz's dot is needed");
        string page = Tool(Q("TeachingTool", "SymbolicAutomataTool", "InputVariables", "a", "StateVariables", "q",
            "InitStates", "!q", "AcptStates", "q", "TransRel", "q | a"));
        Assert.Contains("<h2>Given Automaton</h2>", page);
        Assert.Contains("<svg", page);
        Assert.DoesNotContain("The tool failed", page);
    }

    [Fact]
    public void SymbolicAutomataToolReadsNextInTheTransitionRelation()
    {
        Assert.True(File.Exists("/usr/bin/dot"), "graphviz's dot is needed");
        // a 2-bit counter p (low), q (high) that counts on input a
        string page = Tool(Q("TeachingTool", "SymbolicAutomataTool", "InputVariables", "a", "StateVariables", "p,q",
            "InitStates", "!p&!q", "AcptStates", "p&q", "TransRel", "(next(p)<->(p^a))&(next(q)<->(q^(p&a)))"));
        // In dot's SVG, each node group has a <title> with its id, then lines that are not text,
        // then a <text> with its label. The pattern skips the lines in between and maps ids such
        // as s0 to labels such as "!p q".
        var states = Regex.Matches(page, "<title>(s\\d+)</title>\n(?:<(?!text)[^\n]*\n)*<text[^>]*>([^<]*)</text>")
            .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        Assert.Equal(new[] { "!p !q", "!p q", "p !q", "p q" }, states.Values.OrderBy(v => v, StringComparer.Ordinal));
        // Edge titles hold the escaped arrow &#45;&gt;. Any edge label containing "!" is read as
        // !a, so each edge becomes a line like "p !q -a-> !p q".
        var edges = Regex.Matches(page, "<title>(s\\d+)&#45;&gt;(s\\d+)</title>\n(?:<(?!text)[^\n]*\n)*<text[^>]*>([^<]*)</text>")
            .Select(m => states[m.Groups[1].Value] + " -" + (m.Groups[3].Value.Contains('!') ? "!a" : "a") + "-> " + states[m.Groups[2].Value]);
        // The expected edges follow the relation. From p !q with a, next p is p^a = 0 and next q
        // is q^(p&a) = 1, giving !p q. From p q with a, both bits wrap to 0.
        Assert.Equal(new[] {
            "!p !q -!a-> !p !q", "!p !q -a-> p !q", "!p q -!a-> !p q", "!p q -a-> p q",
            "p !q -!a-> p !q", "p !q -a-> !p q", "p q -!a-> p q", "p q -a-> !p !q" }, edges.OrderBy(e => e, StringComparer.Ordinal));
    }

    [Fact]
    public void KripkeStructuresToolComputesTheGreatestSimulationAndBisimulation()
    {
        // K2 has K1's cycle a -> {} -> a and one more {}-state looping on itself: K2 simulates K1,
        // but the pair of the {}-states fails for the bisimulation, and with it the rest
        const string k1 = "Variables: a\nInitial States: 0\nLabels:\n0: a\n1: \nTransitions: 0->1, 1->0\n";
        const string k2 = "Variables: a\nInitial States: 0\nLabels:\n0: a\n1: \n2: \nTransitions: 0->1, 0->2, 1->0, 2->2\n";
        string page = Tool(Q("TeachingTool", "KripkeStructuresTool", "KripkeTask", "Simulation", "K1", k1, "K2", k2));
        Assert.Contains("<tr><th>S1</th>", page);
        Assert.Contains("<th>Q2</th>", page);
        // Step 0 pairs states with equal labels. (S1,Q2) is then removed because Q2 only loops to
        // itself and cannot match S1's move into the a-state S0.
        Assert.Contains("  step 0: {(S0,Q0);(S1,Q1);(S1,Q2)}\n  step 1: {(S0,Q0);(S1,Q1)}\nsimulation holds\n", page);
        page = Tool(Q("TeachingTool", "KripkeStructuresTool", "KripkeTask", "Bisimulation", "K1", k1, "K2", k2));
        Assert.Contains("  step 3: {}\nbisimulation does not hold\n", page);
        // K1's cycle visits both states: the one witness of AG true holds both minterms, and since
        // the a-state only leads to the other one, EG a has none
        page = Tool(Q("TeachingTool", "KripkeStructuresTool", "KripkeTask", "CTL", "K1", k1, "Formula", "true"));
        Assert.Contains("<body>\n<pre>_m0 ∧ _m1</pre>\n", page);
        page = Tool(Q("TeachingTool", "KripkeStructuresTool", "KripkeTask", "CTL", "K1", k1, "Formula", "a", "EG", "yes"));
        Assert.Contains("<body>\n<pre></pre>\n", page);
    }

    [Fact]
    public void TemporalLogicToolGivesATraceOnlyForASatisfiableFormula()
    {
        Assert.True(File.Exists("/usr/bin/dot"), "graphviz's dot is needed");
        string page = Tool(Q("TeachingTool", "TemporalLogicTool", "Formula", "G a & F !a"));
        Assert.Contains("<h3>State Transition Diagram:</h3>", page);
        // The unsatisfiable formula still gets its diagram, but no SATISFIABLE line.
        Assert.DoesNotContain("SATISFIABLE", page);
        page = Tool(Q("TeachingTool", "TemporalLogicTool", "Formula", "F a"));
        Assert.Contains("<p>SATISFIABLE</p>", page);
        Assert.Contains("<h4>Satisfying Trace as Timing Diagram:</h4>", page);
    }
}
