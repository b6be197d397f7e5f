namespace CyveniaExe;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Web;
using global::Cyvenia.TeachingTools;

/* Runs the web tools of Cyvenia.TeachingTools: the tool is chosen by the field TeachingTool of the
  query, which names the tool's method, e.g. ResidueArithmeticTool. The pages of the tools post to
  /cgi-bin/TeachingTools.sh, which runs this program as a CGI program; from the command line,
  'CyveniaExe tool <query string>' prints the page without the CGI header. */
public static class WebTools
{
    /* The web tools by the name the query gives in its field TeachingTool. Each prints the body
      of its page to standard output. */
    public static readonly Dictionary<string, Action<NameValueCollection>> Tools = new Dictionary<string, Action<NameValueCollection>>
    {
        ["ResidueArithmeticTool"] = ComputerArithmetic.ResidueArithmeticTool,
        ["RadixBaseConverterTool"] = ComputerArithmetic.RadixBaseConverterTool,
        ["RadixArithmeticTool"] = ComputerArithmetic.RadixArithmeticTool,
        ["CyclicRedundancyCheckTool"] = Encodings.CyclicRedundancyCheckTool,
        ["SurveyQuestionTool"] = SurveyQuestion.SurveyQuestionTool,
        ["GraphTool"] = Graphs.GraphTool,
        ["ClosNetworkTool"] = qscoll => InterconnectNetworks.RenderPermutationPage(qscoll, null),
        ["LogicMinimizationTool"] = PropLogic.LogicMinimizationTool,
        ["SymbolicAutomataTool"] = Automata.SymbolicAutomataTool,
        ["QuartzTool"] = Quartz.QuartzTool,
        ["ScadProcessorTool"] = ScadBasicBlocks.ScadProcessorTool,
        ["AbacusRandomGenTool"] = AbacusSim.AbacusRandomGenTool,
        ["AbacusConflictAnalysisTool"] = AbacusSim.AbacusConflictAnalysisTool,
        ["KripkeStructuresTool"] = KripkeStructures.KripkeStructuresTool,
        ["TemporalLogicTool"] = TemporalLogic.TemporalLogicTool,
        ["MiniCTool"] = MiniC.MiniCTool,
        ["PropLogicTool"] = PropLogic.PropLogicTool,
        ["LogicProgramTool"] = LogicPrograms.LogicProgramTool,
        ["SortingNetworkTool"] = InterconnectNetworksBySMV.SortingNetworkTool,
    };

    /* True when the program was started by a web server as a CGI program. */
    public static bool IsCgiRequest()
    {
        return Environment.GetEnvironmentVariable("GATEWAY_INTERFACE") != null;
    }

    /* 'CyveniaExe tool <query string>': prints the page of the tool named in the query. */
    public static int Run(string[] args)
    {
        if (args.Length != 2 || args[0] != "tool")
        {
            Console.Error.Write("usage: CyveniaExe tool '<query string>'\n");
            return 2;
        }
        return RunTool(HttpUtility.ParseQueryString(args[1]));
    }

    /* The CGI request: the query is QUERY_STRING, or the posted body for POST. The CGI header
      comes before the page. */
    public static int RunCgi()
    {
        string query;
        if (string.Equals(Environment.GetEnvironmentVariable("REQUEST_METHOD"), "POST", StringComparison.OrdinalIgnoreCase))
        {
            int.TryParse(Environment.GetEnvironmentVariable("CONTENT_LENGTH"), out int length);
            char[] body = new char[length];
            query = new string(body, 0, Console.In.ReadBlock(body, 0, length));
        }
        else
        {
            query = Environment.GetEnvironmentVariable("QUERY_STRING") ?? "";
        }
        Console.Out.Write("Content-Type: text/html; charset=utf-8\n\n");
        RunTool(HttpUtility.ParseQueryString(query));
        return 0;
    }

    /* Prints the page's opening and then the tool's output; an unknown tool name gives a short
      message, and so does a tool's TeachingToolFailure (its message ends the page). */
    internal static int RunTool(NameValueCollection qscoll)
    {
        string name = qscoll.Get("TeachingTool") ?? "";
        Console.Out.Write("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n");
        Console.Out.Write("<title>" + WebUtility.HtmlEncode(name) + "</title>\n</head>\n<body>\n");
        if (!Tools.TryGetValue(name, out Action<NameValueCollection> tool))
        {
            Console.Out.Write("<p>Unknown teaching tool: " + WebUtility.HtmlEncode(name) + "</p>\n</body>\n</html>\n");
            return 1;
        }
        try
        {
            tool(qscoll);
        }
        catch (global::Cyvenia.Core.Global.TeachingToolFailure e)
        {
            Console.Out.Write("<p>" + WebUtility.HtmlEncode(e.Message) + "</p>\n</body>\n</html>\n");
            return 1;
        }
        Console.Out.Flush();
        return 0;
    }
}
