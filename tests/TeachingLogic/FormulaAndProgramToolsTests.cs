using System.Web;
using Xunit;

namespace Cyvenia.Tests.TeachingLogic;

/* The web tools of PropLogic (a formula, its BDDs and Reed-Muller form) and of LogicPrograms (a
   program, its reduct and its reactions), run through the start by their query. */
[Collection("BDD")]
public class FormulaAndProgramToolsTests
{
    [Fact]
    public void PropLogicToolDrawsTheBddsAndGivesTheReedMullerForms()
    {
        // a | b = a xor b xor ab; a & !a is 0, the empty xor
        string page = WebToolsTests.Tool("TeachingTool=PropLogicTool&Formulas=" + HttpUtility.UrlEncode("a | b; a & !a"));
        Assert.Contains("<body>\n<svg", page);
        Assert.Contains("</svg>\n\n<pre>\na|b : {{a,b},{a},{b}}\na&amp;!a : {}\n</pre>", page);
    }

    [Fact]
    public void LogicProgramToolGivesTheReductAndTheReactions()
    {
        // d has no rule: absence makes it false; c depends on d alone and a, b on each other's
        // absence, so c and d are unfounded. The reduct by {a,c} drops b's rule (a is in the
        // model) and the negative atoms: a becomes a fact, the edges between a and b go.
        string page = WebToolsTests.Tool("TeachingTool=LogicProgramTool&Model=a,c&LogicProgram=" + HttpUtility.UrlEncode("a <- !b; b <- !a; c <- a, d"));
        int reduct = page.IndexOf("</svg>");
        Assert.Contains("<title>b&#45;&gt;a</title>", page.Substring(0, reduct));
        Assert.DoesNotContain("<title>b&#45;&gt;a</title>", page.Substring(reduct));
        Assert.Contains("<title>a&#45;&gt;c</title>", page.Substring(reduct));
        Assert.Contains("</svg>\n\n<p>!d</p>\n<p>!c,!d</p>\n", page);
    }
}
