/*
 * Writes HTML pages to standard output for two tools driven by a NameValueCollection of query or
 * form fields. One generates numP random Abacus programs, each in a form that posts back with
 * TeachingTool set to AbacusConflictAnalysisTool. The other parses the posted Program text,
 * simulates it, and renders the result through printHTML. Both write straight to Console.Out, so
 * the order of calls is the order of the page.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Globalization;
using Microsoft.FSharp.Collections;
using static Cyvenia.MiniC.Types;

namespace Cyvenia.TeachingTools
{
    // -----------------------------------------------------------------------------
    public static partial class AbacusSim
    {
        // ---------------------------------------------------------------------------

        private static void PrintLine(string line)
        {
            // Appending "\n" instead of calling WriteLine keeps line endings the same on every
            // platform, because WriteLine would use Environment.NewLine, which is "\r\n" on
            // Windows.
            Console.Out.Write(line + "\n");
        }

        /// <summary>
        /// The analysis of an Abacus program posted by the forms of AbacusRandomGenTool: Program holds
        /// the program with its #const pipeline parameters; it is simulated (at most 1000 steps) and
        /// printed by printHTML (steps, analysis, statistics).
        /// </summary>
        public static void AbacusConflictAnalysisTool(NameValueCollection qscoll)
        {
            // Splitting on both '\r' and '\n' turns each CRLF into two entries with an empty one
            // between them, so the parser also receives empty lines. The array is wrapped as an F#
            // list for the parser. If Program is absent, Get returns null and Split throws.
            Tuple<AbcParamsType, AbacusInstr[]> p = Cyvenia.MiniC.IO.ParseAbacusProgram(Console.Out, ListModule.OfArray(qscoll.Get("Program").Split('\r', '\n')));
            // The parsed parameters (Item1) and instructions (Item2) go both into the context and
            // into Simulate, so printHTML gets the program together with its own simulation. The
            // IndentedTextWriter wraps the same Console.Out stream.
            printHTML(new AbacusContext("abacus", new IndentedTextWriter(Console.Out), p.Item1, p.Item2, Cyvenia.MiniC.Abacus.Simulate(p.Item1, p.Item2, 1000)));
        }

        public static void AbacusRandomGenTool(NameValueCollection qscoll)
        {
            // All six fields are parsed with the invariant culture, so "0.25" reads as a quarter
            // whatever the server locale. A missing field makes Trim throw, and malformed text
            // throws FormatException before any HTML is written.
            int pLen = int.Parse(qscoll.Get("pLen").Trim(), CultureInfo.InvariantCulture);
            int numP = int.Parse(qscoll.Get("numP").Trim(), CultureInfo.InvariantCulture);
            double aluP = double.Parse(qscoll.Get("aluP").Trim(), CultureInfo.InvariantCulture);
            double memP = double.Parse(qscoll.Get("memP").Trim(), CultureInfo.InvariantCulture);
            double brcP = double.Parse(qscoll.Get("brcP").Trim(), CultureInfo.InvariantCulture);
            double jmpP = double.Parse(qscoll.Get("jmpP").Trim(), CultureInfo.InvariantCulture);
            // One Random instance serves every generated program, so all numP programs draw from a
            // single sequence.
            Random rng = new Random();
            PrintLine("<link rel=\"stylesheet\" href=\"codemirror/lib/codemirror.css\">");
            PrintLine("<link rel=\"stylesheet\" href=\"codemirror/addon/hint/show-hint.css\">");
            PrintLine("<script src=\"codemirror/lib/codemirror.js\"></script>");
            PrintLine("<script src=\"codemirror/addon/edit/matchbrackets.js\"></script>");
            PrintLine("<script src=\"codemirror/addon/hint/show-hint.js\"></script>");
            PrintLine("<script src=\"codemirror/addon/mode/simple.js\"></script>");
            PrintLine("<script src=\"es.js\"></script>");
            PrintLine("");
            PrintLine("<style>");
            PrintLine("  .CodeMirror        { height: auto; border: 2px solid #ddd; }");
            PrintLine("  .CodeMirror-scroll { height: auto; max-height: 1600px; }");
            PrintLine("  .CodeMirror pre    {");
            PrintLine("        white-space: pre !important;");
            PrintLine("        margin: 0 !important;");
            PrintLine("        padding-left: 7px;");
            PrintLine("        line-height: 1.00;");
            PrintLine("        word-break: break-all;");
            PrintLine("        word-wrap: break-word;");
            PrintLine("        height:15px;");
            PrintLine("  }");
            PrintLine("</style>");
            PrintLine("");
            PrintLine("<h1>Abacus Programs</h1>");
            PrintLine("");
            // x runs from 1 to numP inclusive. A numP of zero or less emits no forms, only the
            // header and the script.
            for (int x = 1; x <= numP; x++)
            {
                PrintLine("<form target=\"_blank\" action=\"/cgi-bin/TeachingTools.sh\" method=\"Post\" enctype=\"x-www-form-encoded\">");
                PrintLine("<input type=\"hidden\" name=\"TeachingTool\" value=\"AbacusConflictAnalysisTool\">");
                PrintLine("<table border=\"0\" cellspacing=\"8\" cellpadding=\"0\">");
                PrintLine("  <tr>");
                PrintLine("    <td>");
                // The 14 extra rows cover the fixed lines around the program: 3 header comment
                // lines, 9 #const lines and 2 separators. If the generator returns pLen
                // instructions, pLen 20 gives 34 rows, one per line.
                PrintLine(string.Format("<textarea id=\"Program\" name=\"Program\" cols=\"80\" rows=\"{0}\" style=\"font-family:monospace;\" class=\"CodeMirror\">", pLen + 14));
                PrintLine("// -----------------------------------------------------------------------------");
                PrintLine("// parameters for processor pipeline");
                PrintLine("// -----------------------------------------------------------------------------");
                // These #const lines are the pipeline parameters that ParseAbacusProgram reads
                // back as Item1 when the form is posted.
                PrintLine("#const SingleCycle    no  // whether everything is done in one stage");
                PrintLine("#const PipeFetch       1  // pipeline stage where next program counter is set");
                PrintLine("#const PipeDecode      2  // pipeline stage where operand registers are read");
                PrintLine("#const PipeExecute     3  // pipeline stage where ALU results are produced");
                PrintLine("#const PipeMemAcs      4  // pipeline stage where Load results are produced");
                PrintLine("#const PipeRegWrite    5  // pipeline stage where registers are written");
                PrintLine("#const RegBypass     yes  // whether register reads yield current writes");
                PrintLine("#const Forwarding     no  // whether forwarding from PipeExecute and PipeMemAcs");
                PrintLine("#const BranchInDecode no  // immediately write new PC in PipeDecode for Branches");
                PrintLine("// -----------------------------------------------------------------------------");
                AbacusInstr[] p = Cyvenia.MiniC.Abacus.RandomAbacusProg<double>(rng, aluP, memP, brcP, jmpP, pLen);
                for (int n = 0; n < p.Length; n++)
                {
                    // Each instruction is printed with its index right-aligned in three columns,
                    // followed by the instruction's ToString. For example, index 7 becomes "  7 :
                    // ".
                    PrintLine(string.Format("{0,3} : {1}", n, p[n]));
                }
                PrintLine("// -----------------------------------------------------------------------------");
                PrintLine("</textarea>");
                PrintLine("    </td>");
                PrintLine("  <tr>");
                PrintLine("    <td><input type=\"submit\" value=\"analyze\" class=\"fmg\"></td>");
                PrintLine("  </tr>");
                PrintLine("</table>");
                PrintLine("</form>");
                PrintLine("");
            }
            PrintLine("<script>");
            // getElementById returns only the first element with id Program, so when numP exceeds
            // 1 only the first form's textarea becomes a CodeMirror editor and the rest stay plain
            // textareas.
            PrintLine("  var editor = CodeMirror.fromTextArea(document.getElementById(\"Program\"), {");
            PrintLine("    indentWithTabs: false,");
            PrintLine("    indentUnit: 4,");
            PrintLine("    lineNumbers: true,");
            PrintLine("    lineWrapping: true,");
            PrintLine("    matchBrackets: true,");
            PrintLine("    styleActiveLine: true,");
            PrintLine("    mode: \"es-abacus\",");
            PrintLine("    tabSize: 4");
            PrintLine("  });");
            PrintLine("</script>");
            PrintLine("");
        }
    }
}
