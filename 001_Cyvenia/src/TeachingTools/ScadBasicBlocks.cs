/*
 * Serves a query-driven teaching page that writes HTML to standard output for basic-block
 * scheduling on SCAD processors. ScadProcessorTool reads the form fields, parses the processor
 * count and buffer size into MoveCode's static fields, picks a SAT solver wrapper, and hands off
 * to the schedule page or the vertex-disjoint page depending on ScadTask. StatementHasControlFlow
 * decides whether a statement contains a branch or loop, and ControlFlowTypeFunc with
 * ControlFlowFilter wrap it as an F# function over thread tuples. PrintVertexDisjointReport prints
 * a path cover and move code for a network. The small FSharpFunc subclasses adapt dot writers and
 * solvers so F# code can call them.
 */
namespace Cyvenia.TeachingTools
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Cyvenia.Analysis;
    using static Cyvenia.Core.Expressions;
    using Cyvenia.MiniC;

    public static partial class ScadBasicBlocks
    {
        //==============================
        internal static bool StatementHasControlFlow(Types.Statement stmt)
        {
            // Walks down the right side of each Sequence and into each LocDec body in a loop,
            // recursing only into a Sequence's left part; for Sequence(assign, Sequence(while, x))
            // the assign gives false, then the inner Sequence's left while gives true.
            while (true)
            {
                if (stmt is Types.Statement.Sequence sequence)
                {
                    if (StatementHasControlFlow(sequence.Item1))
                    {
                        return true;
                    }
                    stmt = sequence.Item2;
                }
                else if (stmt is Types.Statement.LocDec locDec)
                {
                    stmt = locDec.Item2;
                }
                else
                {
                    // Only these four constructors count as control flow; any other leaf, such as
                    // an assignment, ends the walk with false.
                    return stmt is Types.Statement.IfThenElse
                        || stmt is Types.Statement.WhileDo
                        || stmt is Types.Statement.DoWhile
                        || stmt is Types.Statement.ForLoop;
                }
            }
        }
        //------------------------------
        internal static bool AnyThreadHasControlFlow(FSharpTypeFunc hasControlFlowThread, Types.MiniCProgram mcp)
        {
            // Specializing at string yields a ControlFlowFilter<string>, cast here to the (name,
            // statement) pair type that Exists expects for Mains.
            var filter = (FSharpFunc<Tuple<string, Types.Statement>, bool>)hasControlFlowThread.Specialize<string>();
            // True as soon as one thread in Mains contains control flow; an empty thread array gives
            // false.
            return ArrayModule.Exists(filter, mcp.Mains);
        }
        //------------------------------
        internal static void PrintVertexDisjointReport(FSharpOption<DataflowProcessNetworks.DataflowProcessNetwork> dpnOpt, Unit unitVar)
        {
            Console.Out.Write("<h3>DPN with Vertex-Disjoint Path Cover</h3>\n");

            // OptionModule.GetValue throws when dpnOpt is None, so callers must pass Some network.
            var dpn_array = DataflowProcessNetworks.RenameOutputs(OptionModule.GetValue(dpnOpt));

            // Only items 2, 4, 5, 6 and 7 of the result tuple are used below.
            var result = CodeGenSCAD.VertexDisjointCover2MoveCode(false, MapModule.Empty<string, int>(), dpn_array);
            var vdcoverL = result.Item6;
            var vdcoverS = result.Item2;
            var moveCodeL = result.Item7;
            var edgSetS = result.Item5;
            var dpnS = result.Item4;

            // The drawing uses the second group of results: dpnS with cover vdcoverS and edge set
            // edgSetS, while vdcoverL feeds the text list.
            PrintDpnGraph(true, dpnS,
                FSharpOption<FSharpList<int>[]>.Some(vdcoverS),
                FSharpOption<FSharpSet<Tuple<int, int>>>.Some(edgSetS));

            Console.Out.Write("<h3>Vertex-Disjoint Path Cover</h3>\n");
            // Threads are numbered from 0 in cover order; the checked add throws on overflow
            // rather than wrapping.
            int th = 0;
            Console.Out.Write("<pre>\n");
            foreach (var PIds in vdcoverL)
            {
                // Each path prints as its comma-joined process ids, for example "thread 0: 3,5,7".
                Console.Out.Write("thread " + th.ToString(CultureInfo.InvariantCulture) + ": "
                    + string.Join(",", PIds.Select(value => value.ToString(null, CultureInfo.InvariantCulture))) + "\n");
                th = checked(th + 1);
            }
            Console.Out.Write("</pre>\n");

            Console.Out.Write("<h3>Move Code Program</h3>\n");
            Console.Out.Write("<pre>\n");
            foreach (MoveCode.MoveEdge edg in moveCodeL)
            {
                // A null listing is printed as an empty line.
                Console.Out.Write((edg.Listing() ?? "") + "\n");
            }
            Console.Out.Write("</pre>\n");
        }
        //------------------------------
        public static void ScadProcessorTool(NameValueCollection qscoll)
        {
            FSharpTypeFunc hasControlFlowThread = ControlFlowTypeFunc.Instance;
            // ScadTask, NumProcUnits and bufSize are trimmed without a catch, so they must be
            // present; the optional fields below fall back to an empty string when Get returns
            // null and Trim throws.
            string sty = qscoll.Get("ScadTask").Trim();
            string progTxt;
            try { progTxt = qscoll.Get("ProgramMiniC").Trim(); } catch (Exception) { progTxt = ""; }
            string dfgTxt;
            try { dfgTxt = qscoll.Get("DataflowGraph").Trim(); } catch (Exception) { dfgTxt = ""; }
            string nProc = qscoll.Get("NumProcUnits").Trim();
            string bufSize = qscoll.Get("bufSize").Trim();
            string so;
            try { so = qscoll.Get("showConstraints").Trim(); } catch (Exception) { so = ""; }
            string lev;
            try { lev = qscoll.Get("levelize").Trim(); } catch (Exception) { lev = ""; }
            string useSolver;
            try { useSolver = qscoll.Get("useSolver").Trim(); } catch (Exception) { useSolver = ""; }
            string allowDupSw;
            try { allowDupSw = qscoll.Get("allowDupSw").Trim(); } catch (Exception) { allowDupSw = ""; }
            int num_PU;
            // A value that fails to parse falls back to one processing unit; "4" gives 4, "abc"
            // gives 1.
            try { num_PU = Int32.Parse(nProc); } catch (Exception) { num_PU = 1; }
            // MoveCode keeps the unit count and buffer size in static fields, so they are set here
            // before either page runs.
            MoveCode.numPU = num_PU;
            int buf_Size;
            // A buffer size that fails to parse falls back to 8.
            try { buf_Size = Int32.Parse(bufSize); } catch (Exception) { buf_Size = 8; }
            MoveCode.bufSize = buf_Size;
            // Only the exact trimmed text "yes" turns these flags on; "Yes" or an empty field
            // leaves them false.
            bool noMultiCycleOp = String.Equals(so, "yes");
            bool noDirectWire = String.Equals(lev, "yes");
            FSharpFunc<BoolExpr, FSharpOption<FSharpMap<BoolExpr, bool>>> optSatSolver;
            // Only the exact value "Z3" selects the Z3 wrapper; any other value, including empty,
            // uses the default solver.
            if (String.Equals(useSolver, "Z3"))
            {
                optSatSolver = BoolExprZ3Solver.Instance;
            }
            else
            {
                optSatSolver = BoolExprSolver.Instance;
            }
            bool allowDupSwL = String.Equals(allowDupSw, "yes");

            Console.Out.Write("<h1>Basic Block Scheduling for SCAD Processors</h1>\n");

            // Both task names lead to the same schedule page; an unrecognized task writes only the
            // heading.
            if (String.Equals(sty, "ScheduleBasicBlock") || String.Equals(sty, "DPN2MoveCode"))
            {
                PrintSchedulePage(hasControlFlowThread, progTxt, dfgTxt, noMultiCycleOp, noDirectWire, optSatSolver, allowDupSwL, null);
                return;
            }
            if (String.Equals(sty, "VertexDisjointPathCode"))
            {
                PrintVertexDisjointPage(qscoll, hasControlFlowThread, null);
                return;
            }
        }
        //------------------------------
        [Serializable]
        internal sealed class DpnNodeOrderWriter : FSharpFunc<StreamWriter, Unit>
        {
            /// <summary>
            /// Holds the network and optional node order so that WriteDpnDot can be passed on as an
            /// F# function that takes only the StreamWriter.
            /// </summary>
            public DataflowProcessNetworks.DataflowProcessNetwork dpn;
            public FSharpOption<FSharpList<int>[]> optNodeOrd;

            internal DpnNodeOrderWriter(DataflowProcessNetworks.DataflowProcessNetwork dpn, FSharpOption<FSharpList<int>[]> optNodeOrd)
            {
                this.dpn = dpn;
                this.optNodeOrd = optNodeOrd;
            }

            public override Unit Invoke(StreamWriter sw)
            {
                WriteDpnDot(dpn, optNodeOrd, sw);
                // Null stands for the F# unit value returned by the function.
                return null;
            }
        }
        //------------------------------
        [Serializable]
        internal sealed class DpnDotWriter : FSharpFunc<StreamWriter, Unit>
        {
            /// <summary>
            /// Captures the network, node order and edge set for DPN2Dot, which receives null as
            /// its fourth argument.
            /// </summary>
            public DataflowProcessNetworks.DataflowProcessNetwork dpn;
            public FSharpOption<FSharpList<int>[]> optNodeOrd;
            public FSharpOption<FSharpSet<Tuple<int, int>>> optEdgeSet;

            internal DpnDotWriter(DataflowProcessNetworks.DataflowProcessNetwork dpn, FSharpOption<FSharpList<int>[]> optNodeOrd, FSharpOption<FSharpSet<Tuple<int, int>>> optEdgeSet)
            {
                this.dpn = dpn;
                this.optNodeOrd = optNodeOrd;
                this.optEdgeSet = optEdgeSet;
            }

            public override Unit Invoke(StreamWriter sw)
            {
                DataflowProcessNetworks.DPN2Dot(sw, dpn, optNodeOrd, null, optEdgeSet);
                return null;
            }
        }
        //------------------------------
        [Serializable]
        internal sealed class ControlFlowTypeFunc : FSharpTypeFunc
        {
            internal ControlFlowTypeFunc()
            {
            }

            public override object Specialize<T>()
            {
                // Each specialization builds a new filter; the filter ignores the first tuple
                // element of type T and checks only the statement.
                return new ControlFlowFilter<T>(this);
            }

            /// <summary>
            /// One shared stateless instance is enough, since Specialize depends on nothing but T.
            /// </summary>
            internal static readonly ControlFlowTypeFunc Instance = new ControlFlowTypeFunc();
        }
        //------------------------------
        [Serializable]
        internal sealed class ControlFlowFilter<T> : FSharpFunc<Tuple<T, Types.Statement>, bool>
        {
            public ControlFlowTypeFunc Factory;

            internal ControlFlowFilter(ControlFlowTypeFunc factory)
            {
                Factory = factory;
            }

            public override bool Invoke(Tuple<T, Types.Statement> tupledArg)
            {
                // The thread's first element, such as its name, plays no part in the decision.
                return StatementHasControlFlow(tupledArg.Item2);
            }
        }
        //------------------------------
        [Serializable]
        internal sealed class BoolExprZ3Solver : FSharpFunc<BoolExpr, FSharpOption<FSharpMap<BoolExpr, bool>>>
        {
            internal BoolExprZ3Solver()
            {
            }

            public override FSharpOption<FSharpMap<BoolExpr, bool>> Invoke(BoolExpr x)
            {
                // Keeps only the first item of the Z3 result, so this wrapper has the same type as
                // the default solver and either can fill optSatSolver.
                return SatSolver.SolveBoolExprZ3(x).Item1;
            }

            internal static readonly BoolExprZ3Solver Instance = new BoolExprZ3Solver();
        }
        //------------------------------
        [Serializable]
        internal sealed class BoolExprSolver : FSharpFunc<BoolExpr, FSharpOption<FSharpMap<BoolExpr, bool>>>
        {
            internal BoolExprSolver()
            {
            }

            public override FSharpOption<FSharpMap<BoolExpr, bool>> Invoke(BoolExpr e)
            {
                return SatSolver.SolveBoolExpr(e);
            }

            /// <summary>
            /// Shared stateless instance, chosen in ScadProcessorTool when useSolver is not "Z3".
            /// </summary>
            internal static readonly BoolExprSolver Instance = new BoolExprSolver();
        }
        //------------------------------
    }
}
