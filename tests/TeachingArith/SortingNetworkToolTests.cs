using System;
using System.IO;
using System.Web;
using Xunit;

namespace Cyvenia.Tests.TeachingArith;

/* The sorting network tool of InterconnectNetworksBySMV: its model goes to the NuSMV stand-in,
   found on the PATH. */
[Collection("Console")]
public class SortingNetworkToolTests
{
    static string Tool(string query, [System.Runtime.CompilerServices.CallerFilePath] string here = "")
    {
        string oldPath = Environment.GetEnvironmentVariable("PATH");
        var oldOut = Console.Out;
        var output = new StringWriter();
        int rc;
        try
        {
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "../../stubs/nusmv")) + ":" + oldPath);
            Console.SetOut(output);
            rc = CyveniaExe.WebTools.Run(new[] { "tool", query });
        }
        finally { Console.SetOut(oldOut); Environment.SetEnvironmentVariable("PATH", oldPath); }
        Assert.Equal(0, rc);
        return output.ToString();
    }

    [Fact]
    public void FourWireNetworksAreCheckedAndCompleted()
    {
        // (0,1)(2,3) then (0,2)(1,3) puts the least value on wire 0 and the greatest on wire 3,
        // but 1,0,1,0 stays 0,1,0,1: with the two levels fixed no sorting network is left
        string no = Tool("TeachingTool=SortingNetworkTool&Wires=4&Levels=2&Network=" + HttpUtility.UrlEncode("[(0,1);(2,3)][(0,2);(1,3)]"));
        Assert.Contains("is true\n</pre>", no);
        // a third level completes it: only (1,2) sorts the two middle wires
        string yes = Tool("TeachingTool=SortingNetworkTool&Wires=4&Levels=3&Network=" + HttpUtility.UrlEncode("[(0,1);(2,3)][(0,2);(1,3)]"));
        Assert.Contains("is false\n", yes);
        Assert.Contains("    g_1_2_2 = TRUE\n", yes);
        Assert.Contains("    g_0_3_2 = FALSE\n", yes);
        // no sorting network of 4 wires has fewer than 5 comparators
        Assert.Contains("is true\n</pre>", Tool("TeachingTool=SortingNetworkTool&Wires=4&Levels=3&Network=&Size=4"));
    }
}
