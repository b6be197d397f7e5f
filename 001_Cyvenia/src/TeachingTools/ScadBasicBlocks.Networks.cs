// More of ScadBasicBlocks: the pages of the tool's tasks
// (PrintSchedulePage: ScheduleBasicBlock and DPN2MoveCode, PrintVertexDisjointPage: VertexDisjointPathCode), the drawings of a
// network (WriteDpnDot, PrintDpnGraph), the levels of its nodes and buffers, and its two inputs: a MiniC basic block
// or a dataflow graph written as equations "(outputs) = Process(inputs);".
namespace Cyvenia.TeachingTools
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using FSharp.Text.Lexing;
    using Cyvenia.MiniC;
    using static Cyvenia.Core.Expressions;
    using DPN = Cyvenia.MiniC.DataflowProcessNetworks;

    public static partial class ScadBasicBlocks
    {
        // the network as a dot graph with its nodes in rows (optNodeOrd)
        internal static void WriteDpnDot(DPN.DataflowProcessNetwork dpn, FSharpOption<FSharpList<int>[]> optNodeOrd, StreamWriter sw)
        {
            DPN.DPN2Dot(sw, dpn, optNodeOrd, null, null);
        }

        // the drawing of the network (as SVG by dot, else its dot text), some edges highlighted
        internal static void PrintDpnGraph(bool asSvg, DPN.DataflowProcessNetwork dpn, FSharpOption<FSharpList<int>[]> optNodeOrd, FSharpOption<FSharpSet<Tuple<int, int>>> optEdgeSet)
        {
            if (asSvg)
            {
                Console.Out.Write(Cyvenia.Core.Graphs.getSvgGraph("/usr/bin/dot", new DpnDotWriter(dpn, optNodeOrd, optEdgeSet)) + "\n");
                return;
            }
            var sw = new StringWriter();
            DPN.DPN2Dot(sw, dpn, optNodeOrd, null, optEdgeSet);
            Console.Out.Write("<pre>\n" + WebUtility.HtmlEncode(sw.ToString()) + "</pre>\n");
        }

        /// <summary>
        /// The levels of the network: buffers no node writes have level 0, a node gets the level
        /// one above its highest input and its output buffers get its level. Returns the levels of
        /// the nodes and buffers and the highest level.
        /// </summary>
        internal static Tuple<FSharpMap<int, int>, FSharpMap<string, int>, int> LevelizeDPN(DPN.DataflowProcessNetwork dpn)
        {
            var bufLevel = new FSharpRef<FSharpMap<string, int>>(MapModule.Empty<string, int>());
            var nodLevel = new FSharpRef<FSharpMap<int, int>>(MapModule.Empty<int, int>());
            var next = new FSharpRef<FSharpSet<int>>(SetModule.Empty<int>());
            for (int i = 0; i < dpn.Nodes.Length; i++)
            {
                foreach (string b in dpn.Nodes[i].Item3)
                    if (!dpn.Writer.ContainsKey(b))
                        bufLevel.contents = bufLevel.contents.Add(b, 0);
                next.contents = next.contents.Add(i);
            }
            while (!next.contents.IsEmpty)
            {
                int nd = next.contents.MinimumElement;
                next.contents = next.contents.Remove(nd);
                if (!nodLevel.contents.ContainsKey(nd))
                    DPN.ScheduleByLevel(dpn, next, bufLevel, nodLevel, dpn.Nodes[nd].Item3).Invoke(nd);
            }
            int maxLevel = nodLevel.contents.Count == 0 ? 0 : nodLevel.contents.Max(kv => kv.Value);
            return Tuple.Create(nodLevel.contents, bufLevel.contents, maxLevel);
        }

        // the nodes by level
        internal static FSharpList<int>[] LevelRows(Tuple<FSharpMap<int, int>, FSharpMap<string, int>, int> levels)
        {
            return Enumerable.Range(0, levels.Item3 + 1)
                .Select(l => ListModule.OfSeq(levels.Item1.Where(kv => kv.Value == l).Select(kv => kv.Key)))
                .Where(row => !row.IsEmpty).ToArray();
        }

        /// <summary>
        /// A dataflow graph given as equations "(outputs) = Process(inputs);", one a line or
        /// separated by ';'. Process is a binary or unary operator of MiniC (AddN, SubN, MulZ,
        /// NotB, ...), Copy, Swap, Sync, Id, Sink, Select, Gate, Branch, Dup, Join, Kill, ParITE,
        /// Switch, Const:n, Load:x or Store:x. Every buffer is written by one node at most and read
        /// by one node at most.
        /// </summary>
        internal static DPN.DataflowProcessNetwork ParseDataflowGraph(string s)
        {
            var nodes = new List<Tuple<string[], DPN.DataflowProcess, string[]>>();
            foreach (string line0 in s.Split(new[] { '\n', '\r', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string line = line0.Trim();
                if (line.Length == 0 || line.StartsWith("//"))
                    continue;
                string[] sides = line.Split('=');
                if (sides.Length != 2)
                    throw new Cyvenia.Core.Global.TeachingToolFailure("not an equation (outputs) = Process(inputs): " + line);
                char[] sep = { '(', ',', ')', ' ', '\t' };
                string[] outs = sides[0].Split(sep, StringSplitOptions.RemoveEmptyEntries);
                string[] rhs = sides[1].Split(sep, StringSplitOptions.RemoveEmptyEntries);
                if (rhs.Length == 0)
                    throw new Cyvenia.Core.Global.TeachingToolFailure("no process in: " + line);
                nodes.Add(Tuple.Create(outs, ParseProcess(rhs[0]), rhs.Skip(1).ToArray()));
            }
            var written = new HashSet<string>();
            var read = new HashSet<string>();
            foreach (Tuple<string[], DPN.DataflowProcess, string[]> n in nodes)
            {
                foreach (string b in n.Item1)
                    if (!written.Add(b))
                        throw new Cyvenia.Core.Global.TeachingToolFailure("buffer " + b + " has multiple producers");
                foreach (string b in n.Item3)
                    if (!read.Add(b))
                        throw new Cyvenia.Core.Global.TeachingToolFailure("buffer " + b + " has multiple consumers");
            }
            return DPN.DataflowProcessNetwork.OfNodes(nodes.ToArray(), SetModule.Empty<string>());
        }

        internal static DPN.DataflowProcess ParseProcess(string p)
        {
            string[] parts = p.Split(':');
            switch (parts[0])
            {
                case "Copy": return DPN.DataflowProcess.Copy;
                case "Swap": return DPN.DataflowProcess.Swap;
                case "Sync": return DPN.DataflowProcess.Sync;
                case "Id": return DPN.DataflowProcess.Id;
                case "Sink": return DPN.DataflowProcess.Sink;
                case "Select": return DPN.DataflowProcess.Select;
                case "Gate": return DPN.DataflowProcess.Gate;
                case "Branch": return DPN.DataflowProcess.Branch;
                case "Dup": return DPN.DataflowProcess.Dup;
                case "Join": return DPN.DataflowProcess.Join;
                case "Kill": return DPN.DataflowProcess.Kill;
                case "ParITE": return DPN.DataflowProcess.ParITE;
                case "Switch": return DPN.DataflowProcess.Switch;
                case "Const":
                    if (parts.Length == 2 && int.TryParse(parts[1], out int c))
                        return DPN.DataflowProcess.NewConst(c);
                    break;
                case "Load":
                    if (parts.Length == 2) return DPN.DataflowProcess.NewLoad(parts[1]);
                    break;
                case "Store":
                    if (parts.Length == 2) return DPN.DataflowProcess.NewStore(parts[1]);
                    break;
                default:
                    foreach (PropertyInfo pi in typeof(Types.BinaryOp).GetProperties(BindingFlags.Public | BindingFlags.Static))
                        if (pi.PropertyType == typeof(Types.BinaryOp) && pi.Name == parts[0])
                            return DPN.DataflowProcess.NewBinOp((Types.BinaryOp)pi.GetValue(null));
                    foreach (PropertyInfo pi in typeof(Types.UnaryOp).GetProperties(BindingFlags.Public | BindingFlags.Static))
                        if (pi.PropertyType == typeof(Types.UnaryOp) && pi.Name == parts[0])
                            return DPN.DataflowProcess.NewMonOp((Types.UnaryOp)pi.GetValue(null));
                    break;
            }
            throw new Cyvenia.Core.Global.TeachingToolFailure("unknown process " + p);
        }

        /// <summary>
        /// The network of a basic block (the assignments of the threads, in turn): a node per
        /// operator and constant; the variables read before they are written are input buffers
        /// named like them, the final values of the variables written are output buffers named
        /// like them (x_new where x is an input too); a value read several times goes through a
        /// chain of Copy nodes.
        /// </summary>
        internal static DPN.DataflowProcessNetwork BasicBlock2DPN(Types.MiniCProgram mcp)
        {
            // values: ("in", x) for inputs, or the index of the operation producing them
            var ops = new List<Tuple<DPN.DataflowProcess, List<int>>>();
            var valueName = new List<string>();          // the input variable of a value, or null
            var env = new Dictionary<string, int>();
            Func<string, int> newValue = x => { valueName.Add(x); ops.Add(null); return valueName.Count - 1; };
            Func<Types.ExprC, int> trans = null;
            trans = e =>
            {
                switch (e)
                {
                    case Types.ExprC.RhsVar v:
                        if (!env.ContainsKey(v.Item))
                            env[v.Item] = newValue(v.Item);
                        return env[v.Item];
                    case Types.ExprC.ConstN c:
                        return Op(ops, valueName, DPN.DataflowProcess.NewConst(c.Item));
                    case Types.ExprC.ConstZ c:
                        return Op(ops, valueName, DPN.DataflowProcess.NewConst(c.Item));
                    case Types.ExprC.ConstB c:
                        return Op(ops, valueName, DPN.DataflowProcess.NewConst(c.Item ? 1 : 0));
                    case Types.ExprC.Apply1 a:
                        return Op(ops, valueName, DPN.DataflowProcess.NewMonOp(a.item1), trans(a.item2));
                    case Types.ExprC.Apply2 a:
                        {
                            int l = trans(a.item2);
                            return Op(ops, valueName, DPN.DataflowProcess.NewBinOp(a.item1), l, trans(a.item3));
                        }
                }
                throw new Cyvenia.Core.Global.TeachingToolFailure("not an expression of a basic block: " + e.ToString());
            };
            var assigned = new List<string>();
            Action<Types.Statement> stmt = null;
            stmt = st =>
            {
                switch (st)
                {
                    case Types.Statement.Sequence sq: stmt(sq.Item1); stmt(sq.Item2); return;
                    case Types.Statement.LocDec ld: stmt(ld.Item2); return;
                    case Types.Statement.SglAssign sa when sa.Item1 is Types.LhsExprC.LhsVar lv:
                        env[lv.Item] = trans(sa.Item2);
                        if (!assigned.Contains(lv.Item))
                            assigned.Add(lv.Item);
                        return;
                }
                if (st.Tag == Types.Statement.Tags.Nothing || st.Tag == Types.Statement.Tags.CSync)
                    return;
                throw new Cyvenia.Core.Global.TeachingToolFailure("not a statement of a basic block: " + st.ToString());
            };
            foreach (Tuple<string, Types.Statement> th in mcp.Mains)
                stmt(th.Item2);
            // the uses of each value: (operation, operand) or the output variable
            var uses = Enumerable.Range(0, valueName.Count).Select(_ => new List<object>()).ToArray();
            for (int o = 0; o < ops.Count; o++)
                if (ops[o] != null)
                    for (int k = 0; k < ops[o].Item2.Count; k++)
                        uses[ops[o].Item2[k]].Add(Tuple.Create(o, k));
            foreach (string x in assigned)
                uses[env[x]].Add(x);
            // the buffers: one per use, through Copy nodes for values used several times
            var inputs = ops.Select(op => op == null ? null : new string[op.Item2.Count]).ToArray();
            var outputs = ops.Select(op => op == null ? null : new List<string>()).ToArray();
            var copies = new List<Tuple<string[], DPN.DataflowProcess, string[]>>();
            int fresh = 0;
            Func<string> tmp = () => "t" + (fresh++).ToString();
            Func<string, string> outName = x => valueName.Contains(x) ? x + "_new" : x;
            for (int v = 0; v < valueName.Count; v++)
            {
                // the operands first, the output variables last: the last buffer gets the
                // variable's name
                List<object> us = uses[v].Where(u => u is Tuple<int, int>).Concat(uses[v].Where(u => u is string)).ToList();
                int last = us.Count - 1;
                Func<int, string> bufOfUse = u => us[u] is string x ? outName(x) : tmp();
                string src = valueName[v] ?? (us.Count == 1 ? bufOfUse(0) : tmp());
                if (valueName[v] == null)
                    outputs[v].Add(src);
                for (int u = 0; u < us.Count; u++)
                {
                    string b = src;
                    if (u < last)
                    {
                        b = bufOfUse(u);
                        string rest = u == last - 1 && valueName[v] == null ? bufOfUse(last) : tmp();
                        copies.Add(Tuple.Create(new[] { b, rest }, DPN.DataflowProcess.Copy, new[] { src }));
                        src = rest;
                    }
                    if (us[u] is Tuple<int, int> use)
                        inputs[use.Item1][use.Item2] = b;
                    else if (b != outName((string)us[u]))
                        copies.Add(Tuple.Create(new[] { outName((string)us[u]) }, DPN.DataflowProcess.Id, new[] { b }));
                }
            }
            var nodes = new List<Tuple<string[], DPN.DataflowProcess, string[]>>();
            for (int o = 0; o < ops.Count; o++)
                if (ops[o] != null)
                    nodes.Add(Tuple.Create(outputs[o].ToArray(), ops[o].Item1, inputs[o]));
            nodes.AddRange(copies);
            return DPN.DataflowProcessNetwork.OfNodes(nodes.ToArray(), SetModule.Empty<string>());
        }

        internal static int Op(List<Tuple<DPN.DataflowProcess, List<int>>> ops, List<string> valueName, DPN.DataflowProcess p, params int[] args)
        {
            ops.Add(Tuple.Create(p, args.ToList()));
            valueName.Add(null);
            return ops.Count - 1;
        }

        /// <summary>
        /// The network of the tool's input: the MiniC program if one is given (a basic block: no
        /// thread may have control flow), else the dataflow graph. Prints the input.
        /// </summary>
        internal static FSharpOption<DPN.DataflowProcessNetwork> ReadNetwork(FSharpTypeFunc hasControlFlowThread, string progTxt, string dfgTxt)
        {
            if (progTxt.Length > 0)
            {
                Types.MiniCProgram mcp = Cyvenia.MiniC.Parser.MiniCFile(FuncConvert.FromFunc<LexBuffer<char>, Cyvenia.MiniC.Parser.token>(Lexer.Token), LexBuffer<char>.FromString(progTxt));
                if (AnyThreadHasControlFlow(hasControlFlowThread, mcp))
                {
                    Console.Out.Write("<p>The MiniC program must be a basic block: no if, while, do or for statements.</p>\n");
                    return null;
                }
                Console.Out.Write("<h3>Given Basic Block</h3>\n<pre>\n" + WebUtility.HtmlEncode(progTxt) + "\n</pre>\n");
                return FSharpOption<DPN.DataflowProcessNetwork>.Some(BasicBlock2DPN(mcp));
            }
            if (dfgTxt.Length > 0)
            {
                Console.Out.Write("<h3>Given Dataflow Graph</h3>\n<pre>\n" + WebUtility.HtmlEncode(dfgTxt) + "\n</pre>\n");
                return FSharpOption<DPN.DataflowProcessNetwork>.Some(ParseDataflowGraph(dfgTxt));
            }
            Console.Out.Write("<p>Give a MiniC basic block or a dataflow graph.</p>\n");
            return null;
        }

        /// <summary>
        /// The page of ScheduleBasicBlock and DPN2MoveCode: the network of the input, and its
        /// schedule on MoveCode.numPU units found by the SAT solver (optionally by levels, with
        /// switched outputs of Copy nodes allowed): the constraints if asked for, the nodes of each
        /// unit in their order, the network coloured by units, and the move code.
        /// </summary>
        internal static void PrintSchedulePage(FSharpTypeFunc hasControlFlowThread, string progTxt, string dfgTxt, bool showConstraints, bool levelize,
            FSharpFunc<BoolExpr, FSharpOption<FSharpMap<BoolExpr, bool>>> optSatSolver, bool allowDupSw, Unit unitVar)
        {
            FSharpOption<DPN.DataflowProcessNetwork> optDpn = ReadNetwork(hasControlFlowThread, progTxt, dfgTxt);
            if (optDpn == null)
                return;
            DPN.DataflowProcessNetwork dpn = optDpn.Value;
            FSharpOption<Tuple<FSharpMap<int, int>, FSharpMap<string, int>, int>> optLevelInfo = levelize ? FSharpOption<Tuple<FSharpMap<int, int>, FSharpMap<string, int>, int>>.Some(LevelizeDPN(dpn)) : null;
            Console.Out.Write("<h3>Dataflow Process Network</h3>\n");
            PrintDpnGraph(true, dpn, optLevelInfo == null ? null : FSharpOption<FSharpList<int>[]>.Some(LevelRows(optLevelInfo.Value)), null);
            var c = CodeGenSCAD.MkConstraintsSAT(MoveCode.numPU, allowDupSw, optLevelInfo, dpn);
            if (showConstraints)
            {
                Console.Out.Write("<h3>Constraints</h3>\n<pre>\n");
                foreach (BoolExpr e in c.Item3)
                    Console.Out.Write(WebUtility.HtmlEncode(e.ToString()) + "\n");
                Console.Out.Write("</pre>\n");
            }
            FSharpOption<FSharpMap<BoolExpr, bool>> solution = optSatSolver.Invoke(MkListConj(c.Item4));
            if (solution == null)
            {
                Console.Out.Write("<p>There is no schedule on " + MoveCode.numPU.ToString() + " processing units.</p>\n");
                return;
            }
            var sched = CodeGenSCAD.GetOrderAndAllocation(c.Item3, c.Item1, c.Item2, solution.Value);
            Console.Out.Write("<h3>Schedule on " + MoveCode.numPU.ToString() + " Processing Units</h3>\n<pre>\n");
            for (int pu = 0; pu < sched.Item1.Length; pu++)
                Console.Out.Write("PU" + pu.ToString() + ": " + string.Join(",", sched.Item1[pu].Select(nd => nd.ToString() + ":" + DPN.ProcessLabel(dpn.Nodes[nd].Item2))) + "\n");
            if (!sched.Item4.IsEmpty)
                Console.Out.Write("switched outputs: " + string.Join(",", sched.Item4) + "\n");
            Console.Out.Write("</pre>\n");
            Console.Out.Write(Cyvenia.Core.Graphs.getSvgGraph("/usr/bin/dot", FuncConvert.FromAction<StreamWriter>(sw =>
                DPN.DPN2Dot(sw, dpn, FSharpOption<FSharpList<int>[]>.Some(sched.Item1), FSharpOption<FSharpMap<int, int>>.Some(sched.Item3), null))) + "\n");
            Console.Out.Write("<h3>Move Code Program</h3>\n<pre>\n");
            Console.Out.Write("// buffers in the order of their moves: " + WebUtility.HtmlEncode(string.Join(",", sched.Item2.SelectMany(level => level))) + "\n");
            foreach (MoveCode.MoveEdge edg in CodeGenSCAD.ScheduleToMoveCode(sched.Item3, sched.Item2, sched.Item4, MapModule.Empty<string, int>(), dpn))
                Console.Out.Write((edg.Listing() ?? "") + "\n");
            Console.Out.Write("</pre>\n");
        }

        // the page of VertexDisjointPathCode
        internal static void PrintVertexDisjointPage(NameValueCollection qscoll, FSharpTypeFunc hasControlFlowThread, Unit unitVar)
        {
            string progTxt = (qscoll.Get("ProgramMiniC") ?? "").Trim();
            string dfgTxt = (qscoll.Get("DataflowGraph") ?? "").Trim();
            FSharpOption<DPN.DataflowProcessNetwork> optDpn = ReadNetwork(hasControlFlowThread, progTxt, dfgTxt);
            if (optDpn != null)
                PrintVertexDisjointReport(optDpn, null);
        }
    }
}
