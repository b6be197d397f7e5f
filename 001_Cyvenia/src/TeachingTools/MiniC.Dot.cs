// More of the teaching class MiniC: the dot graphs of a
// process network (ProcessNetwork2Dot) and of the network with its nodes in rows by level (LeveledNetwork2Dot).
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using DPN = Cyvenia.MiniC.DataflowProcessNetworks;

namespace Cyvenia.TeachingTools
{
    public static partial class MiniC
    {
        internal static void ProcessNetwork2Dot(DPN.DataflowProcessNetwork dpn, StreamWriter stw)
        {
            DPN.DPN2Dot(stw, dpn, null, null, null);
        }

        internal static void LeveledNetwork2Dot(DPN.DataflowProcessNetwork dpnLeveled, StreamWriter stw)
        {
            DPN.DPN2Dot(stw, dpnLeveled, FSharpOption<FSharpList<int>[]>.Some(ScadBasicBlocks.LevelRows(ScadBasicBlocks.LevelizeDPN(dpnLeveled))), null, null);
        }
    }
}
