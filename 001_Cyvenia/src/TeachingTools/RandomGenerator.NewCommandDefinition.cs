/*
 * Writes one LaTeX \newcommand line to the stream, whose body is the operator text set in
 * sans-serif, optionally underlined and then arrowed, and applied to one or two arguments.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class RandomGenerator
    {
        internal static void WriteNewCommandDefinition(StreamWriter ostr, bool over, bool under, int argNum, string cmd, string ops)
        {
            var String = PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("\\mathsf{%s}")).Invoke(ops);
            var String1 = ((!under) ? String : PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("\\underline{%s}")).Invoke(String));
            // The arrow is applied after the underline, so it sits outermost over the underlined
            // text.
            var String2 = ((!over) ? String1 : PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("\\overleftarrow{%s}")).Invoke(String1));
            var String3 = ((argNum == 1) ? PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("%s #1")).Invoke(String2) : PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("\\left[#2\\; %s\\; #1\\right]")).Invoke(String2));
            var newCommand = PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<string, int, string>>("\\newcommand{%s}[%d]{%s}\n"));
            // Supplies cmd, argNum and the built body to the three holes of the curried format in
            // one call.
            FSharpFunc<string, int>.InvokeFast(new StringPartialClosure(newCommand), cmd, argNum, String3);
        }
    }
}
