/*
 * Chooses the job from the environment and arguments. A CGI request, checked first, or a first
 * argument 'tool' goes to WebTools; 'removeaif <dir>' with an optional '--yes' runs
 * Cyvenia.RemoveAIF; anything else prints Usage and exits with 2.
 */
namespace CyveniaExe;

using System;

/* The program's start: runs the job named by the first argument. */
public static class Program
{
    internal const string Usage =
        "usage: CyveniaExe removeaif <dir> [--yes]\n" +
        "       CyveniaExe tool '<query string>'\n";

    public static int Main(string[] args)
    {
        if (WebTools.IsCgiRequest())
            return WebTools.RunCgi();
        if (args.Length >= 1 && args[0] == "tool")
            return WebTools.Run(args);
        if (args.Length >= 2 && args[0] == "removeaif" && (args.Length == 2 || (args.Length == 3 && args[2] == "--yes")))
        {
            // The second argument is true only when '--yes' is absent, that is with exactly two
            // arguments.
            Cyvenia.RemoveAIF(args[1], args.Length == 2);
            return 0;
        }
        Console.Error.Write(Usage);
        return 2;
    }
}
