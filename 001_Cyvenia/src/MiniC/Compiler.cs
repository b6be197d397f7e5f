// Compiler: the basic blocks of a command program (Types.CmdType keyed by line) with their control
// flow and the variables each block reads and writes, and their printing as text and as dot
// graphs. CodeGenAbacus writes its .cfg.dot/.cdfg.dot files and command listings through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    /// <summary>
    /// Groups a line-keyed command program into basic blocks and renders the result as text or as
    /// dot graphs. Each block carries its commands, the block starts it may pass control to, the
    /// variables it reads before writing them, and the variables it writes.
    /// ComputeControlDataFlowGraph must run first. Its map, keyed by each block's first line, is
    /// the only state the printers share, and they only read it. PrintBasicBlocks writes a text
    /// listing. Both dot writers draw the nodes and control edges through WriteBlockNodes, and the
    /// data-flow writer adds dashed variable edges found by a reachability search.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Compiler
    {
        /// <summary>
        /// A basic block: its first line, its commands in order, the first lines of the blocks that
        /// may follow it, the variables it reads before writing them and the variables it writes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class BasicBlock : IEquatable<BasicBlock>, IStructuralEquatable, IComparable<BasicBlock>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Key of the block in the map returned by ComputeControlDataFlowGraph and the number
            /// in its dot node name B&lt;start&gt;; it comes first in Fields, so blocks order by
            /// start line before anything else.
            /// </summary>
            internal int start;
            internal Tuple<int, Types.CmdType>[] cmds;
            /// <summary>
            /// Successors of the block's last command, kept only where they are lines of the
            /// program; each is then also a block start, because every in-program successor of a
            /// non-fall-through command becomes a leader, and a fall-through command ends a block
            /// only right before a leader.
            /// </summary>
            internal FSharpSet<int> succs;
            internal FSharpSet<string> reads;
            internal FSharpSet<string> writes;

            public BasicBlock(int start, Tuple<int, Types.CmdType>[] cmds, FSharpSet<int> succs, FSharpSet<string> reads, FSharpSet<string> writes)
            {
                this.start = start;
                this.cmds = cmds;
                this.succs = succs;
                this.reads = reads;
                this.writes = writes;
            }

            public int Start => start;
            public Tuple<int, Types.CmdType>[] Cmds => cmds;
            public FSharpSet<int> Succs => succs;
            public FSharpSet<string> Reads => reads;
            public FSharpSet<string> Writes => writes;

            /// <summary>
            /// Packs all five fields so equality, hashing and ordering are structural over them in
            /// this order; the F# generic comparers compare the command array element by element.
            /// </summary>
            private Tuple<int, Tuple<int, Types.CmdType>[], FSharpSet<int>, FSharpSet<string>, FSharpSet<string>> Fields() => Tuple.Create(start, cmds, succs, reads, writes);

            public int CompareTo(BasicBlock obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
            /// <summary>
            /// Casts without a check, so an object of another type throws InvalidCastException,
            /// while null reaches the comparer overload and yields 1.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((BasicBlock)obj);
            public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Fields(), ((BasicBlock)obj).Fields());
            public bool Equals(object obj, IEqualityComparer comp) => obj is BasicBlock that && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Fields(), that.Fields());
            public bool Equals(BasicBlock obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            public override bool Equals(object obj) => obj is BasicBlock that && Equals(that);
            public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Fields());
            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Splits the program into basic blocks: a block starts at the first line, at every jump
        /// target and after every command with other than one fall-through successor.
        /// </summary>
        public static FSharpMap<int, BasicBlock> ComputeControlDataFlowGraph(FSharpMap<int, Types.CmdType> cmdp)
        {
            // Enumerating an F# map yields keys in ascending order, so lines is sorted and lines[k
            // + 1] is the command after lines[k].
            var lines = new List<int>();
            foreach (KeyValuePair<int, Types.CmdType> kv in cmdp)
                lines.Add(kv.Key);
            var leaders = new SortedSet<int>();
            if (lines.Count > 0)
                leaders.Add(lines[0]);
            for (int k = 0; k < lines.Count; k++)
            {
                int l = lines[k];
                FSharpSet<int> succ = Types.SuccOfCmd(l, cmdp[l]);
                // A command falls through only if its sole successor is the next integer; a jump,
                // a command with several successors or none, or one whose successor skips past a
                // gap in numbering ends its block.
                bool straight = succ.Count == 1 && succ.Contains(l + 1);
                if (!straight)
                {
                    // Successors that are not lines of the program, such as one past the last
                    // line, never become leaders.
                    foreach (int s in succ)
                        if (cmdp.ContainsKey(s))
                            leaders.Add(s);
                    if (k + 1 < lines.Count)
                        leaders.Add(lines[k + 1]);
                }
            }
            FSharpMap<int, BasicBlock> blocks = MapModule.Empty<int, BasicBlock>();
            var leaderList = new List<int>(leaders);
            for (int b = 0; b < leaderList.Count; b++)
            {
                int start = leaderList[b];
                // With no next leader the last block runs to the end of the program.
                int stop = b + 1 < leaderList.Count ? leaderList[b + 1] : int.MaxValue;
                var cmds = new List<Tuple<int, Types.CmdType>>();
                FSharpSet<string> reads = SetModule.Empty<string>(), writes = SetModule.Empty<string>();
                FSharpSet<int> succs = SetModule.Empty<int>();
                // Each block rescans all lines, so building is quadratic in program length; the
                // range test keeps only the block's own commands, still in ascending order.
                foreach (int l in lines)
                {
                    if (l < start || l >= stop)
                        continue;
                    Types.CmdType cmd = cmdp[l];
                    cmds.Add(Tuple.Create(l, cmd));
                    // reads is updated before writes, so a command that reads and writes the same
                    // variable counts it as read; a variable read only after an earlier command of
                    // the block wrote it is left out, e.g. a first command reading {y} and writing
                    // {x}, then one reading {x}, gives reads {y}.
                    reads = reads + (Types.MayReadByCmd(cmd) - writes);
                    writes = writes + Types.WrittenByCmd(cmd);
                    // Overwritten on each command, so only the last command's successors survive
                    // as the block's.
                    succs = Types.SuccOfCmd(l, cmd);
                }
                blocks = blocks.Add(start, new BasicBlock(start, cmds.ToArray(), SetModule.Filter(FuncConvert.FromFunc((int s) => cmdp.ContainsKey(s)), succs), reads, writes));
            }
            // An empty program has no leaders and yields an empty map.
            return blocks;
        }

        internal static string Cmd2String(Types.CmdType cmd)
        {
            switch (cmd)
            {
                case Types.CmdType.CmdCopy c: return c.item1 + " := " + c.item2;
                case Types.CmdType.CmdSglAssign c: return c.item1 + " := " + c.item2 + " " + BinOp2String(c.item3) + " " + c.item4;
                case Types.CmdType.CmdDblAssign c: return "(" + c.item1 + "," + c.item2 + ") := " + c.item3 + " " + BinOp2String(c.item4) + " " + c.item5;
                case Types.CmdType.CmdAccessArr c: return c.item1 + " := " + c.item2 + "[" + c.item3 + "]";
                case Types.CmdType.CmdAssignArr c: return c.item1 + "[" + c.item2 + "] := " + c.item3;
                case Types.CmdType.CmdAssignCnd c: return c.item1 + " := " + c.item2 + " ? " + c.item3 + " : " + c.item4;
                case Types.CmdType.CmdGoto c: return "goto " + c.item;
                case Types.CmdType.CmdIfGoto c: return "if " + c.item1 + " goto " + c.item2;
                case Types.CmdType.CmdAssert c: return "assert " + c.item;
                case Types.CmdType.CmdReturn c: return "return " + c.item;
                // Every command kind not matched above prints as sync.
                default: return "sync";
            }
        }

        internal static string BinOp2String(Types.BinaryOp op)
        {
            // Indexed by the BinaryOp tag, so entries must stay in tag order; a tag of 22 or more
            // throws IndexOutOfRangeException.
            string[] names = { "+N", "-N", "*N", "/N", "%N", "<N", "<=N", "==N", "!=N", "+Z", "-Z", "*Z", "/Z", "%Z", "<Z", "<=Z", "==Z", "!=Z", "&", "|", "==", "!=" };
            return names[op.Tag];
        }

        /// <summary>
        /// F# sets enumerate in ascending order, so the list is sorted; an empty set gives an empty
        /// string, printed as {}.
        /// </summary>
        internal static string VarList(FSharpSet<string> vs) => string.Join(",", vs);

        /// <summary>Lists the blocks with their successors and their read and written variables.</summary>
        public static void PrintBasicBlocks(TextWriter ostr, FSharpMap<int, BasicBlock> bbs)
        {
            foreach (KeyValuePair<int, BasicBlock> kv in bbs)
            {
                BasicBlock bb = kv.Value;
                ostr.WriteLine("// block {0:D4}: reads {{{1}}} writes {{{2}}} -> {3}", bb.start, VarList(bb.reads), VarList(bb.writes),
                               string.Join(",", SetModule.Map(FuncConvert.FromFunc((int s) => s.ToString("D4")), bb.succs)));
                foreach (Tuple<int, Types.CmdType> c in bb.cmds)
                    ostr.WriteLine("    {0:D4} : {1}", c.Item1, Cmd2String(c.Item2));
            }
        }

        internal static void WriteBlockNodes(StreamWriter ostr, FSharpMap<int, BasicBlock> bbs, bool withVars)
        {
            foreach (KeyValuePair<int, BasicBlock> kv in bbs)
            {
                BasicBlock bb = kv.Value;
                var label = new System.Text.StringBuilder();
                foreach (Tuple<int, Types.CmdType> c in bb.cmds)
                    label.Append(c.Item1.ToString("D4") + " : " + Cmd2String(c.Item2).Replace("\"", "\\\"") + "\\l");
                if (withVars)
                    label.Append("reads {" + VarList(bb.reads) + "}\\lwrites {" + VarList(bb.writes) + "}\\l");
                ostr.WriteLine("  B{0} [shape=box,fontname=\"Courier\",label=\"{1}\"];", bb.start, label);
                foreach (int s in bb.succs)
                    ostr.WriteLine("  B{0} -> B{1};", bb.start, s);
            }
        }

        /// <summary>The control flow graph of the blocks as a dot digraph.</summary>
        public static void ControlFlowGraph2DotFile(StreamWriter ostr, FSharpMap<int, BasicBlock> bbs)
        {
            ostr.WriteLine("digraph CFG {");
            WriteBlockNodes(ostr, bbs, false);
            ostr.WriteLine("}");
        }

        /// <summary>
        /// The control flow graph with the data flow: a dashed edge, labelled with the variable, from a
        /// block writing a variable to each block reachable from it that reads it.
        /// </summary>
        public static void ControlDataFlowGraph2DotFile(StreamWriter ostr, FSharpMap<int, BasicBlock> bbs)
        {
            ostr.WriteLine("digraph CDFG {");
            WriteBlockNodes(ostr, bbs, true);
            foreach (KeyValuePair<int, BasicBlock> kv in bbs)
            {
                var reached = new HashSet<int>();
                // The search starts from the successors rather than the block itself, so a block
                // reaches itself only through a cycle, and a loop block that writes and reads v
                // gets a dashed edge to itself.
                var todo = new Stack<int>(kv.Value.succs);
                while (todo.Count > 0)
                {
                    int b = todo.Pop();
                    // Add runs first, so a successor missing from bbs is still recorded in reached
                    // but is not expanded; the ContainsKey test below keeps it from drawing edges.
                    if (!reached.Add(b) || !bbs.ContainsKey(b))
                        continue;
                    foreach (int s in bbs[b].succs)
                        todo.Push(s);
                }
                // Reach is by control flow only: an edge goes to every reachable block that reads
                // v, whether or not another block writes v on the way.
                foreach (int b in reached)
                    if (bbs.ContainsKey(b))
                        foreach (string v in kv.Value.writes)
                            if (bbs[b].reads.Contains(v))
                                ostr.WriteLine("  B{0} -> B{1} [style=dashed,color=blue,label=\"{2}\"];", kv.Key, b, v);
            }
            ostr.WriteLine("}");
        }
    }
}
