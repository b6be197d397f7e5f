// More of the DataflowProcessNetworks module: the network
// record (Nodes as (output buffers, process, input buffers), Writer and Reader of each
// buffer, memory-token buffers MemBufs), the order of tokens and instructions, the firing of binary
// operations, the token filters of FireNode, the constant inputs of the token-queue simulator,
// the CAL actors, the level scheduling closure, DPN2Dot and RenameOutputs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class Types
    {
        public partial class UnaryOp
        {
            /// <summary>The name of the operation as a CAL actor (NOTB).</summary>
            public string getName() => "NOTB";
        }

        public partial class BinaryOp
        {
            internal static readonly string[] names = { "ADDN", "SUBN", "MULN", "DIVN", "MODN", "LESN", "LEQN", "EQQN", "NEQN", "ADDZ", "SUBZ", "MULZ", "DIVZ", "MODZ", "LESZ", "LEQZ", "EQQZ", "NEQZ", "ANDB", "ORB", "EQQB", "NEQB" };

            /// <summary>The name of the operation as a CAL actor (ADDN, ..., NEQB).</summary>
            public string getName() => names[Tag];
        }
    }

    public static partial class DataflowProcessNetworks
    {
        /// <summary>
        /// A dataflow process network: its nodes (output buffers, process, input buffers), the node
        /// writing (Writer) and the node reading (Reader) each buffer, and the buffers of memory tokens (MemBufs).
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DataflowProcessNetwork : IEquatable<DataflowProcessNetwork>, IStructuralEquatable, IComparable<DataflowProcessNetwork>, IComparable, IStructuralComparable
        {
            internal Tuple<string[], DataflowProcess, string[]>[] nodes;
            internal FSharpMap<string, int> writer;
            internal FSharpMap<string, int> reader;
            internal FSharpSet<string> memBufs;

            public DataflowProcessNetwork(Tuple<string[], DataflowProcess, string[]>[] nodes, FSharpMap<string, int> writer, FSharpMap<string, int> reader, FSharpSet<string> memBufs)
            {
                this.nodes = nodes;
                this.writer = writer;
                this.reader = reader;
                this.memBufs = memBufs;
            }

            /// <summary>The network of the nodes (outputs, process, inputs), with the writer and reader of every buffer.</summary>
            public static DataflowProcessNetwork OfNodes(Tuple<string[], DataflowProcess, string[]>[] nodes, FSharpSet<string> memBufs)
            {
                FSharpMap<string, int> w = MapModule.Empty<string, int>(), r = MapModule.Empty<string, int>();
                for (int i = 0; i < nodes.Length; i++)
                {
                    foreach (string b in nodes[i].Item1) w = w.Add(b, i);
                    foreach (string b in nodes[i].Item3) r = r.Add(b, i);
                }
                return new DataflowProcessNetwork(nodes, w, r, memBufs);
            }

            public Tuple<string[], DataflowProcess, string[]>[] Nodes => nodes;
            public FSharpMap<string, int> Writer => writer;
            public FSharpMap<string, int> Reader => reader;
            public FSharpSet<string> MemBufs => memBufs;

            private Tuple<Tuple<string[], DataflowProcess, string[]>[], FSharpMap<string, int>, FSharpMap<string, int>, FSharpSet<string>> Fields() => Tuple.Create(nodes, writer, reader, memBufs);
            public int CompareTo(DataflowProcessNetwork obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
            public int CompareTo(object obj) => CompareTo((DataflowProcessNetwork)obj);
            public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Fields(), ((DataflowProcessNetwork)obj).Fields());
            public bool Equals(object obj, IEqualityComparer comp) => obj is DataflowProcessNetwork that && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Fields(), that.Fields());
            public bool Equals(DataflowProcessNetwork obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            public override bool Equals(object obj) => obj is DataflowProcessNetwork that && Equals(that);
            public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Fields());
            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        internal static int CompareInts(int[] a, int[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                int c = a[i].CompareTo(b[i]);
                if (c != 0) return c;
            }
            return 0;
        }

        /// <summary>Tokens are ordered by tag, address, argument and data.</summary>
        internal static int CompareTokens(DataflowToken @this, DataflowToken obj, Unit unitVar) =>
            CompareInts(new[] { @this.TagValue, @this.AdrValue, @this.ArgValue, @this.DataValue }, new[] { obj.TagValue, obj.AdrValue, obj.ArgValue, obj.DataValue });

        internal static int CompareTokensWith(DataflowToken @this, DataflowToken obj, Unit unitVar) => CompareTokens(@this, obj, null);

        /// <summary>Instructions with equal processes are ordered by their targets.</summary>
        internal static int CompareInstructionsRest(DataflowInstruction @this, DataflowInstruction obj, Unit unitVar) =>
            CompareInts(new[] { @this.OutLValue, @this.ArgLValue, @this.OutRValue, @this.ArgRValue }, new[] { obj.OutLValue, obj.ArgLValue, obj.OutRValue, obj.ArgRValue });

        internal static int CompareInstructionsRestWith(DataflowInstruction @this, DataflowInstruction obj, Unit unitVar) => CompareInstructionsRest(@this, obj, null);

        /// <summary>The tokens waiting at a given argument of a node.</summary>
        [Serializable]
        internal class ArgTokenFilter : FSharpFunc<DataflowToken, bool>
        {
            internal readonly int arg;
            internal ArgTokenFilter(int arg) { this.arg = arg; }
            public override bool Invoke(DataflowToken tk) => tk.ArgValue == arg;
        }

        [Serializable] internal sealed class LeftFirstTokenFilter : ArgTokenFilter { LeftFirstTokenFilter() : base(0) { } internal static readonly LeftFirstTokenFilter Instance = new LeftFirstTokenFilter(); }
        [Serializable] internal sealed class RightFirstTokenFilter : ArgTokenFilter { RightFirstTokenFilter() : base(1) { } internal static readonly RightFirstTokenFilter Instance = new RightFirstTokenFilter(); }
        [Serializable] internal sealed class LeftTokenFilter : ArgTokenFilter { LeftTokenFilter() : base(0) { } internal static readonly LeftTokenFilter Instance = new LeftTokenFilter(); }
        [Serializable] internal sealed class RightTokenFilter : ArgTokenFilter { RightTokenFilter() : base(1) { } internal static readonly RightTokenFilter Instance = new RightTokenFilter(); }
        [Serializable] internal sealed class FirstOperandFilter : ArgTokenFilter { FirstOperandFilter() : base(0) { } internal static readonly FirstOperandFilter Instance = new FirstOperandFilter(); }
        [Serializable] internal sealed class SecondOperandFilter : ArgTokenFilter { SecondOperandFilter() : base(1) { } internal static readonly SecondOperandFilter Instance = new SecondOperandFilter(); }
        [Serializable] internal sealed class ThirdOperandFilter : ArgTokenFilter { ThirdOperandFilter() : base(2) { } internal static readonly ThirdOperandFilter Instance = new ThirdOperandFilter(); }
        [Serializable] internal sealed class LeftMatchFilter : ArgTokenFilter { LeftMatchFilter() : base(0) { } internal static readonly LeftMatchFilter Instance = new LeftMatchFilter(); }
        [Serializable] internal sealed class ConditionFilter : ArgTokenFilter { ConditionFilter() : base(0) { } internal static readonly ConditionFilter Instance = new ConditionFilter(); }
        [Serializable] internal sealed class ValueFilter : ArgTokenFilter { ValueFilter() : base(1) { } internal static readonly ValueFilter Instance = new ValueFilter(); }

        /// <summary>The right-hand partner (argument 1) of the left token tk1, with the same tag.</summary>
        [Serializable]
        internal sealed class MatchedWithLeftFilter : FSharpFunc<DataflowToken, bool>
        {
            internal readonly DataflowToken tk1;
            internal MatchedWithLeftFilter(DataflowToken tk1) { this.tk1 = tk1; }
            public override bool Invoke(DataflowToken tk) => tk.ArgValue == 1 && tk.TagValue == tk1.TagValue;
        }

        /// <summary>The tokens for the node and tag of a token (the partners it may fire with).</summary>
        [Serializable]
        internal sealed class FiringTokenFilter : FSharpFunc<DataflowToken, bool>
        {
            internal readonly DataflowToken token;
            internal FiringTokenFilter(DataflowToken token) { this.token = token; }
            public override bool Invoke(DataflowToken tk) => tk.AdrValue == token.AdrValue && tk.TagValue == token.TagValue;
        }

        /// <summary>The tokens for the node of a token.</summary>
        [Serializable]
        internal sealed class SameNodeTokenFilter : FSharpFunc<DataflowToken, bool>
        {
            internal readonly DataflowToken token;
            internal SameNodeTokenFilter(DataflowToken token) { this.token = token; }
            public override bool Invoke(DataflowToken tk) => tk.AdrValue == token.AdrValue;
        }

        /// <summary>The tokens not in a set.</summary>
        [Serializable]
        internal sealed class ExcludeTokensFilter : FSharpFunc<DataflowToken, bool>
        {
            internal readonly FSharpSet<DataflowToken> tokens;
            internal ExcludeTokensFilter(FSharpSet<DataflowToken> tokens) { this.tokens = tokens; }
            public override bool Invoke(DataflowToken tk) => !tokens.Contains(tk);
        }

        [Serializable]
        internal sealed class UnaryOpConverter : FSharpFunc<Types.UnaryOp, DataflowProcess>
        {
            public override DataflowProcess Invoke(Types.UnaryOp op) => DataflowProcess.NewMonOp(op);
            internal static readonly UnaryOpConverter Instance = new UnaryOpConverter();
        }

        [Serializable]
        internal sealed class BinaryOpConverter : FSharpFunc<Types.BinaryOp, DataflowProcess>
        {
            public override DataflowProcess Invoke(Types.BinaryOp op) => DataflowProcess.NewBinOp(op);
            internal static readonly BinaryOpConverter Instance = new BinaryOpConverter();
        }

        /// <summary>The value of a binary operation on token data (truth values are 1 and 0).</summary>
        internal static int EvalBinOp(Types.BinaryOp op, int a, int b)
        {
            switch (op.Tag)
            {
                case Types.BinaryOp.Tags.AddN: case Types.BinaryOp.Tags.AddZ: return checked(a + b);
                case Types.BinaryOp.Tags.SubN: case Types.BinaryOp.Tags.SubZ: return checked(a - b);
                case Types.BinaryOp.Tags.MulN: case Types.BinaryOp.Tags.MulZ: return checked(a * b);
                case Types.BinaryOp.Tags.DivN: case Types.BinaryOp.Tags.DivZ: return a / b;
                case Types.BinaryOp.Tags.ModN: case Types.BinaryOp.Tags.ModZ: return a % b;
                case Types.BinaryOp.Tags.LesN: case Types.BinaryOp.Tags.LesZ: return a < b ? 1 : 0;
                case Types.BinaryOp.Tags.LeqN: case Types.BinaryOp.Tags.LeqZ: return a <= b ? 1 : 0;
                case Types.BinaryOp.Tags.EqqN: case Types.BinaryOp.Tags.EqqZ: case Types.BinaryOp.Tags.EqqB: return a == b ? 1 : 0;
                case Types.BinaryOp.Tags.NeqN: case Types.BinaryOp.Tags.NeqZ: case Types.BinaryOp.Tags.NeqB: return a != b ? 1 : 0;
                case Types.BinaryOp.Tags.AndB: return a != 0 && b != 0 ? 1 : 0;
                default: return a != 0 || b != 0 ? 1 : 0;
            }
        }

        /// <summary>
        /// Fires a binary operation: with the left (argument 0) and right (argument 1) operands of the
        /// arriving token's tag, both are consumed and the result goes to OutL; without both, nothing
        /// happens.
        /// </summary>
        internal static Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>> FireBinOp(DataflowInstruction instr, DataflowToken tk, FSharpSet<DataflowToken> tkMatch, Types.BinaryOp op, Unit unitVar)
        {
            FSharpSet<DataflowToken> empty = SetModule.Empty<DataflowToken>();
            FSharpSet<DataflowToken> tagged = SetModule.Filter(FuncConvert.FromFunc((DataflowToken t) => t.TagValue == tk.TagValue), tkMatch.Add(tk));
            FSharpSet<DataflowToken> left = SetModule.Filter(LeftTokenFilter.Instance, tagged), right = SetModule.Filter(RightTokenFilter.Instance, tagged);
            if (left.IsEmpty || right.IsEmpty)
                return Tuple.Create(empty, empty, empty);
            DataflowToken tk1 = left.MinimumElement, tk2 = right.MinimumElement;
            DataflowToken res = new DataflowToken(tk.TagValue, instr.OutLValue, instr.ArgLValue, EvalBinOp(op, tk1.DataValue, tk2.DataValue));
            return Tuple.Create(SetModule.OfArray(new[] { tk1, tk2 }), SetModule.Singleton(res), empty);
        }

        /// <summary>
        /// Puts the tokens of the constant nodes (consumableOutputs) into the pool of waiting tokens,
        /// so that they are there for every firing.
        /// </summary>
        internal static void ConsumeInput(DataflowInstruction[] dpnP, FSharpRef<FSharpSet<DataflowToken>> consumedTokens, FSharpRef<FSharpSet<int>> consumableOutputs, Unit unitVar)
        {
            foreach (int i in consumableOutputs.contents)
            {
                DataflowInstruction ins = dpnP[i];
                if (ins.ProcessOption != null && ins.ProcessOption.Value is DataflowProcess.Const c)
                    consumedTokens.contents = consumedTokens.contents.Add(new DataflowToken(0, ins.OutLValue, ins.ArgLValue, c.item));
            }
        }

        /// <summary>The input and output ports of a CAL actor of the process.</summary>
        internal static Tuple<string[], string[]> PortsCAL(DataflowProcess node)
        {
            switch (node.Tag)
            {
                case DataflowProcess.Tags.Swap: return Tuple.Create(new[] { "A", "B" }, new[] { "C", "D" });
                case DataflowProcess.Tags.Join: case DataflowProcess.Tags.Sync: case DataflowProcess.Tags.Gate:
                case DataflowProcess.Tags.Store: case DataflowProcess.Tags.BinOp: case DataflowProcess.Tags.Branch:
                    return Tuple.Create(new[] { "A", "B" }, new[] { "C" });
                case DataflowProcess.Tags.Kill: case DataflowProcess.Tags.Sink: return Tuple.Create(new[] { "A" }, new string[0]);
                case DataflowProcess.Tags.Const: return Tuple.Create(new string[0], new[] { "C" });
                case DataflowProcess.Tags.ParITE: case DataflowProcess.Tags.Select: return Tuple.Create(new[] { "A", "B", "D" }, new[] { "C" });
                case DataflowProcess.Tags.Switch: return Tuple.Create(new[] { "A", "B" }, new[] { "C", "D" });
                case DataflowProcess.Tags.Copy: case DataflowProcess.Tags.Dup: return Tuple.Create(new[] { "A" }, new[] { "C", "D" });
                default: return Tuple.Create(new[] { "A" }, new[] { "C" });
            }
        }

        /// <summary>Writes the process as a CAL actor (one file per class of process, see WritePackageCAL).</summary>
        internal static void dpnNode2CAL(StreamWriter sw, DataflowProcess node)
        {
            string name = ClassCAL(node);
            Tuple<string[], string[]> ports = PortsCAL(node);
            sw.WriteLine("package dpn;");
            sw.WriteLine();
            sw.WriteLine("actor {0} () {1} ==> {2} :", name,
                string.Join(", ", Array.ConvertAll(ports.Item1, p => "int " + p)), string.Join(", ", Array.ConvertAll(ports.Item2, p => "int " + p)));
            string body;
            switch (node.Tag)
            {
                case DataflowProcess.Tags.Swap: body = "A:[a], B:[b] ==> C:[b], D:[a]"; break;
                case DataflowProcess.Tags.Join: case DataflowProcess.Tags.Sync: body = "A:[a], B:[b] ==> C:[0]"; break;
                case DataflowProcess.Tags.Gate: body = "A:[a], B:[b] ==> C:[b]"; break;
                case DataflowProcess.Tags.Kill: case DataflowProcess.Tags.Sink: body = "A:[a] ==>"; break;
                case DataflowProcess.Tags.Const: body = "==> C:[" + ((DataflowProcess.Const)node).item.ToString(System.Globalization.CultureInfo.InvariantCulture) + "]"; break;
                case DataflowProcess.Tags.ParITE: case DataflowProcess.Tags.Select: body = "A:[c], B:[x], D:[y] ==> C:[if c != 0 then x else y end]"; break;
                case DataflowProcess.Tags.Switch:
                    sw.WriteLine("  t: action A:[c], B:[x] ==> C:[x] guard c != 0 end");
                    body = "A:[c], B:[x] ==> D:[x] guard c = 0";
                    break;
                case DataflowProcess.Tags.Load: body = "A:[a] ==> C:[mem[a]]"; sw.WriteLine("  int mem[256];"); break;
                case DataflowProcess.Tags.Store: body = "A:[a], B:[v] ==> C:[0] do mem[a] := v; end"; sw.WriteLine("  int mem[256];"); break;
                case DataflowProcess.Tags.MonOp: body = "A:[a] ==> C:[if a = 0 then 1 else 0 end]"; break;
                case DataflowProcess.Tags.BinOp:
                {
                    string[] ops = { "a + b", "a - b", "a * b", "a / b", "a mod b", "if a < b then 1 else 0 end", "if a <= b then 1 else 0 end", "if a = b then 1 else 0 end", "if a != b then 1 else 0 end" };
                    int t = ((DataflowProcess.BinOp)node).item.Tag;
                    string e = t < 9 ? ops[t] : t < 18 ? ops[t - 9] : t == Types.BinaryOp.Tags.AndB ? "if a != 0 and b != 0 then 1 else 0 end" : t == Types.BinaryOp.Tags.OrB ? "if a != 0 or b != 0 then 1 else 0 end" : t == Types.BinaryOp.Tags.EqqB ? ops[7] : ops[8];
                    body = "A:[a], B:[b] ==> C:[" + e + "]";
                    break;
                }
                case DataflowProcess.Tags.Copy: case DataflowProcess.Tags.Dup: body = "A:[a] ==> C:[a], D:[a]"; break;
                default: body = "A:[a] ==> C:[a]"; break;
            }
            sw.WriteLine("  action " + body + " end");
            sw.WriteLine("end");
        }

        /// <summary>The scheduling of a node by levels, given the node's input buffers.</summary>
        internal static FSharpFunc<int, Unit> ScheduleByLevel(DataflowProcessNetwork dpn, FSharpRef<FSharpSet<int>> nextNodesToSchedule, FSharpRef<FSharpMap<string, int>> bufLevel, FSharpRef<FSharpMap<int, int>> nodLevel, string[] inputs)
        {
            return new NodeScheduleClosure(dpn, nextNodesToSchedule, bufLevel, nodLevel, inputs);
        }

        internal sealed partial class NodeScheduleClosure
        {
            /// <summary>
            /// Once all inputs of node nd have a level, nd gets the level one above the highest, its
            /// output buffers get nd's level and their readers are scheduled next.
            /// </summary>
            public override Unit Invoke(int nd)
            {
                int level = 0;
                foreach (string b in PendingNames)
                {
                    if (!bufLevel.contents.ContainsKey(b))
                        return null;
                    level = Math.Max(level, bufLevel.contents[b] + 1);
                }
                nodLevel.contents = nodLevel.contents.Add(nd, level);
                foreach (string b in dpn.Nodes[nd].Item1)
                {
                    bufLevel.contents = bufLevel.contents.Add(b, level);
                    if (dpn.Reader.ContainsKey(b))
                        nextNodesToSchedule.contents = nextNodesToSchedule.contents.Add(dpn.Reader[b]);
                }
                return null;
            }
        }

        internal sealed partial class EnabledStateUpdater
        {
            /// <summary>Node i may fire when each of its input buffers holds a token.</summary>
            public override Unit Invoke(int i)
            {
                bool enabled = Array.TrueForAll(nodes[i].Item1, NonEmptyListRefPredicate<string, int, int>.NonEmptyListRefInstance.Invoke);
                possEnabled.contents = enabled ? possEnabled.contents.Add(i) : possEnabled.contents.Remove(i);
                return null;
            }
        }

        internal sealed partial class StringActionWrapper2
        {
            internal StringActionWrapper2(FSharpFunc<string, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(string s) => Inner.Invoke(s);
        }

        /// <summary>The buffer of a port name in env (a new, empty one on first use), with the node reading it.</summary>
        internal static Tuple<string, int, FSharpRef<FSharpList<int>>> ResolveInputPort(DataflowProcessNetwork net, FSharpRef<FSharpMap<string, FSharpRef<FSharpList<int>>>> env, string name)
        {
            return Tuple.Create(name, net.Reader.ContainsKey(name) ? net.Reader[name] : -1, BufferOf(env, name));
        }

        /// <summary>The buffer of a port name in env (a new, empty one on first use), with the node writing it.</summary>
        internal static Tuple<string, int, FSharpRef<FSharpList<int>>> ResolveOutputPort(DataflowProcessNetwork net, FSharpRef<FSharpMap<string, FSharpRef<FSharpList<int>>>> env, string name)
        {
            return Tuple.Create(name, net.Writer.ContainsKey(name) ? net.Writer[name] : -1, BufferOf(env, name));
        }

        internal static FSharpRef<FSharpList<int>> BufferOf(FSharpRef<FSharpMap<string, FSharpRef<FSharpList<int>>>> env, string name)
        {
            if (!env.contents.ContainsKey(name))
                env.contents = env.contents.Add(name, new FSharpRef<FSharpList<int>>(FSharpList<int>.Empty));
            return env.contents[name];
        }

        internal static string ProcessLabel(DataflowProcess p)
        {
            switch (p)
            {
                case DataflowProcess.Const c: return c.item.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case DataflowProcess.Load l: return "LD " + l.item;
                case DataflowProcess.Store s: return "ST " + s.item;
                default: return ClassCAL(p);
            }
        }

        /// <summary>
        /// Writes the network as a dot graph: a node per process, an edge per buffer from its writer
        /// to its reader (buffers without one of them as their own node); optionally the nodes in
        /// rows by level (optNodeOrd), coloured by processing unit (optNodeAsg), and some edges
        /// between nodes highlighted (optEdgeSet).
        /// </summary>
        public static void DPN2Dot(TextWriter sw, DataflowProcessNetwork dpn, FSharpOption<FSharpList<int>[]> optNodeOrd, FSharpOption<FSharpMap<int, int>> optNodeAsg, FSharpOption<FSharpSet<Tuple<int, int>>> optEdgeSet)
        {
            sw.WriteLine("digraph DPN {");
            sw.WriteLine("  node [shape=box,style=filled,fillcolor=white];");
            for (int i = 0; i < dpn.Nodes.Length; i++)
            {
                string color = optNodeAsg != null && optNodeAsg.Value.ContainsKey(i) ? CodeGenAbacus.ColorName(optNodeAsg.Value[i] + 1) : "white";
                sw.WriteLine("  n{0} [label=\"{1}\",fillcolor={2}];", i, ProcessLabel(dpn.Nodes[i].Item2).Replace("\"", "\\\""), color);
            }
            if (optNodeOrd != null)
                foreach (FSharpList<int> level in optNodeOrd.Value)
                    sw.WriteLine("  {{ rank=same; {0} }}", string.Join(" ", ListModule.Map(FuncConvert.FromFunc((int n) => "n" + n.ToString() + ";"), level)));
            var buffers = new SortedSet<string>(StringComparer.Ordinal);
            foreach (Tuple<string[], DataflowProcess, string[]> n in dpn.Nodes)
            {
                buffers.UnionWith(n.Item1);
                buffers.UnionWith(n.Item3);
            }
            foreach (string b in buffers)
            {
                bool hasW = dpn.Writer.ContainsKey(b), hasR = dpn.Reader.ContainsKey(b);
                string from = hasW ? "n" + dpn.Writer[b].ToString() : "\"" + b + "\"";
                string to = hasR ? "n" + dpn.Reader[b].ToString() : "\"" + b + "\"";
                if (!hasW || !hasR)
                    sw.WriteLine("  \"{0}\" [shape=plaintext,fillcolor=none];", b);
                bool marked = hasW && hasR && optEdgeSet != null && optEdgeSet.Value.Contains(Tuple.Create(dpn.Writer[b], dpn.Reader[b]));
                sw.WriteLine("  {0} -> {1} [label=\"{2}\"{3}];", from, to, b, marked ? ",color=red,penwidth=2" : "");
            }
            sw.WriteLine("}");
        }

        /// <summary>
        /// Gives every buffer written by a node the name of its writer and output port (n3L, n3R, ...,
        /// in the order of the node's outputs), so buffer names tell where their tokens come from.
        /// Buffers no node writes keep their names.
        /// </summary>
        public static DataflowProcessNetwork RenameOutputs(DataflowProcessNetwork dpn)
        {
            var rename = new Dictionary<string, string>();
            for (int i = 0; i < dpn.Nodes.Length; i++)
            {
                string[] outs = dpn.Nodes[i].Item1;
                for (int k = 0; k < outs.Length; k++)
                    rename[outs[k]] = "n" + i.ToString() + (k == 0 ? "L" : k == 1 ? "R" : k.ToString());
            }
            Func<string, string> ren = b => rename.ContainsKey(b) ? rename[b] : b;
            Tuple<string[], DataflowProcess, string[]>[] nodes = Array.ConvertAll(dpn.Nodes, n => Tuple.Create(Array.ConvertAll(n.Item1, x => ren(x)), n.Item2, Array.ConvertAll(n.Item3, x => ren(x))));
            return DataflowProcessNetwork.OfNodes(nodes, SetModule.Map(FuncConvert.FromFunc(ren), dpn.MemBufs));
        }
    }
}
