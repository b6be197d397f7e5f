using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Text.Lexing;

namespace Cyvenia.TeachingTools
{
    public static partial class MiniC
    {
        // Check whether the given key exists for the given NameValueCollection.
        internal static bool HasQueryValue(NameValueCollection qscoll, string name)
        {
            // NameValueCollection.Get returns null when the key is absent, so a key present with
            // an empty string value still counts as present.
            string s = qscoll.Get(name);
            if (string.Equals(s, null))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The MiniC page: the program ProgramMiniC, a basic block, with its threads as F# code, and
        /// its dataflow process network, with the nodes in rows by level when the query has the
        /// field levelize.
        /// </summary>
        public static void MiniCTool(NameValueCollection qscoll)
        {
            string progTxt = qscoll.Get("ProgramMiniC").Trim();
            Cyvenia.MiniC.Types.MiniCProgram mcp = Cyvenia.MiniC.Parser.MiniCFile(FuncConvert.FromFunc<LexBuffer<char>, Cyvenia.MiniC.Parser.token>(Cyvenia.MiniC.Lexer.Token), LexBuffer<char>.FromString(progTxt));
            PrintProgramHtml(mcp, "MiniC Program");
            Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcessNetwork dpn = ScadBasicBlocks.BasicBlock2DPN(mcp);
            FSharpFunc<StreamWriter, Unit> writer = HasQueryValue(qscoll, "levelize") ? new LeveledNetworkWriter(dpn) : new ProcessNetworkWriter(dpn);
            Console.Out.Write(Cyvenia.Core.Graphs.getSvgGraph("/usr/bin/dot", writer) + "\n");
        }

        // Print a MiniC program as HTML to the console.
        internal static void PrintProgramHtml(Cyvenia.MiniC.Types.MiniCProgram mcp, string s)
        {
            Console.Out.Write("<h2>" + WebUtility.HtmlEncode(s) + "</h2>\n");
            Console.Out.Write("<pre>\n");
            Console.Out.Write("<code class=\"language-c\">\n");
            foreach (Tuple<string, Cyvenia.MiniC.Types.Statement> entry in mcp.Mains)
            {
                Cyvenia.MiniC.Types.Statement stmt = entry.Item2;
                string name = entry.Item1;
                Console.Out.Write("let " + WebUtility.HtmlEncode(name) + " = \n");
                // Each statement is translated to F# lines indented by four spaces so they sit
                // under the "let name =" header.
                FSharpList<string> list = Cyvenia.MiniC.CodeTransformations.StmtC2FSharp("    ", stmt);
                foreach (string x in list)
                {
                    // Every translated line is HTML-encoded because F# code can contain characters
                    // like "<" and "&" that would break the markup.
                    Console.Out.Write(WebUtility.HtmlEncode(x) + "\n");
                }
                Console.Out.Write("\n\n\n");
            }
            Console.Out.Write("</code>\n");
            Console.Out.Write("</pre>\n");
        }

        // Writes the process network to a stream writer.
        [Serializable]
        internal sealed class ProcessNetworkWriter : FSharpFunc<StreamWriter, Unit>
        {
            public Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcessNetwork Network;

            internal ProcessNetworkWriter(Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcessNetwork dpn)
            {
                this.Network = dpn;
            }

            /// <summary>
            /// The network is fixed at construction, so one instance can be passed wherever an F#
            /// function taking a StreamWriter is expected.
            /// </summary>
            public override Unit Invoke(StreamWriter stw)
            {
                MiniC.ProcessNetwork2Dot(Network, stw);
                // FSharpFunc<_, Unit> callers ignore the result, and F# represents the unit value
                // as null, so returning null is the expected unit value.
                return null;
            }
        }

        // Writes the leveled process network to a stream writer.
        [Serializable]
        internal sealed class LeveledNetworkWriter : FSharpFunc<StreamWriter, Unit>
        {
            public Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcessNetwork dpnLeveled;

            internal LeveledNetworkWriter(Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcessNetwork dpnLeveled)
            {
                this.dpnLeveled = dpnLeveled;
            }

            public override Unit Invoke(StreamWriter stw)
            {
                // This uses LeveledNetwork2Dot, not ProcessNetwork2Dot, so output differs from ProcessNetworkWriter even for the
                // same network.
                MiniC.LeveledNetwork2Dot(dpnLeveled, stw);
                return null;
            }
        }
    }
}
