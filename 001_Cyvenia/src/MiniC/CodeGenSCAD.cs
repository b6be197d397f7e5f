/*
 * Helpers that turn a dataflow process network into move code for a machine of processing units
 * (PUs). The port lookups map a buffer name to the input or output port of the PU that runs the
 * node reading or writing it, using a node-to-PU map and the node's process tag to pick the left
 * or right port. GetLoadStoreTokenChains starts at the memory buffers and walks through Load and
 * Store nodes to collect the buffers that form token chains. The remaining helpers name the
 * Boolean and natural-number solver variables for node order, buffer order, PU assignment and swD
 * flags. SolveConstraintsSATminPU feeds these into MkConstraintsSAT and raises the PU count one at
 * a time until the solver finds a model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyvenia.Analysis;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.MiniC.DataflowProcessNetworks;
using static Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcess;

namespace Cyvenia.MiniC
{
    public static partial class CodeGenSCAD
    {
        /* helper functions for dataflow networks */

        public static MoveCode.TargetAddress GetInBufOfPU(FSharpMap<int, int> nodeAsg, DataflowProcessNetwork dpn, string bf)
        {
            // Maps bf to the input port of the PU that runs the node reading bf, which is looked
            // up through Reader. Nodes with one input always use the left port.
            int nd = dpn.Reader[bf];
            int puNum;
            // The PU defaults to 0 when nd has no entry in nodeAsg. The map indexer throws for a
            // missing key, and any exception here is caught.
            try
            {
                puNum = nodeAsg[nd];
            }
            catch (Exception)
            {
                puNum = 0;
            }
            // Item2 of the node tuple is its process kind, whose tag picks the port, and Item3
            // lists its input buffers; only the first input goes to the left port.
            var p = dpn.Nodes[nd];
            switch (p.Item2.Tag)
            {
                case 9: // Load
                    return MoveCode.TargetAddress.NewInL(puNum);
                // Tags 1, 2, 10 and 12 take two inputs: bf goes left when it is the first input
                // and right otherwise. For example, a Store with inputs [a; b] reads b on InR.
                case 1:
                    if (string.Equals(p.Item3[0], bf)) return MoveCode.TargetAddress.NewInL(puNum);
                    else return MoveCode.TargetAddress.NewInR(puNum);
                case 2:
                    if (string.Equals(p.Item3[0], bf)) return MoveCode.TargetAddress.NewInL(puNum);
                    else return MoveCode.TargetAddress.NewInR(puNum);
                // Tags 3, 4, 0 and 11, like Load, read through the left port only.
                case 3:
                    return MoveCode.TargetAddress.NewInL(puNum);
                case 4:
                    return MoveCode.TargetAddress.NewInL(puNum);
                case 0:
                    return MoveCode.TargetAddress.NewInL(puNum);
                case 10: // Store
                    if (string.Equals(p.Item3[0], bf)) return MoveCode.TargetAddress.NewInL(puNum);
                    else return MoveCode.TargetAddress.NewInR(puNum);
                case 11:
                    return MoveCode.TargetAddress.NewInL(puNum);
                case 12:
                    if (string.Equals(p.Item3[0], bf)) return MoveCode.TargetAddress.NewInL(puNum);
                    else return MoveCode.TargetAddress.NewInR(puNum);
                // Tag 5 and any other unlisted tag have no input mapping here, so a buffer read by
                // such a node raises ExceptionMiniC.
                default:
                    throw new Types.ExceptionMiniC("GetInBufOfPU: unknown buffer " + bf);
            }
        }

        /// <summary>
        /// Counterpart of GetInBufOfPU for the node that writes bf, found through Writer. Here the
        /// first entry of Item1, the node's outputs, selects the left port.
        /// </summary>
        public static MoveCode.SrcAdr GetOutBufOfPU(FSharpMap<int, int> nodeAsg, DataflowProcessNetwork dpn, string bf)
        {
            int nd = dpn.Writer[bf];
            int puNum;
            // Falls back to PU 0 in the same way as GetInBufOfPU when the writer node has no
            // assigned PU.
            try
            {
                puNum = nodeAsg[nd];
            }
            catch (Exception)
            {
                puNum = 0;
            }
            var p = dpn.Nodes[nd];
            switch (p.Item2.Tag)
            {
                case 9: // Load
                    return MoveCode.SrcAdr.NewOutL(puNum);
                // Tags 1 and 0 have two outputs, split by whether bf is the first entry of Item1;
                // every other handled tag writes only through OutL.
                case 1:
                    if (string.Equals(p.Item1[0], bf)) return MoveCode.SrcAdr.NewOutL(puNum);
                    else return MoveCode.SrcAdr.NewOutR(puNum);
                case 2:
                    return MoveCode.SrcAdr.NewOutL(puNum);
                case 3:
                    return MoveCode.SrcAdr.NewOutL(puNum);
                case 5:
                    return MoveCode.SrcAdr.NewOutL(puNum);
                case 0:
                    if (string.Equals(p.Item1[0], bf)) return MoveCode.SrcAdr.NewOutL(puNum);
                    else return MoveCode.SrcAdr.NewOutR(puNum);
                case 11:
                    return MoveCode.SrcAdr.NewOutL(puNum);
                case 12:
                    return MoveCode.SrcAdr.NewOutL(puNum);
                // Tags 4 and 10 (Store) have no case here, so a buffer written by such a node
                // raises ExceptionMiniC, as it does for any other unlisted tag.
                default:
                    throw new Types.ExceptionMiniC("GetOutBufOfPU: unknown buffer " + bf);
            }
        }

        /// <summary>
        /// Like GetOutBufOfPU, but returns a list of candidate source ports, each paired with an
        /// optional (flag, node) tag. A null option is F# None and marks a fixed port; only tag 0
        /// yields two tagged entries.
        /// </summary>
        internal static FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>> GetSwitchDupOutBufOfPU(
            FSharpMap<int, int> nodeAsg, DataflowProcessNetwork dpn, string bf)
        {
            int nd = dpn.Writer[bf];
            int puNum;
            try
            {
                puNum = nodeAsg[nd];
            }
            catch (Exception)
            {
                puNum = 0;
            }
            var p = dpn.Nodes[nd];
            switch (p.Item2.Tag)
            {
                case 9: // Load
                    return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                        new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(null,
                            MoveCode.SrcAdr.NewOutL(puNum)),
                        FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty);
                // Tag 1 also splits by the first output but, unlike tag 0, gives a single untagged
                // entry.
                case 1:
                    if (string.Equals(p.Item1[0], bf))
                        return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                            new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(null,
                                MoveCode.SrcAdr.NewOutL(puNum)),
                            FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty);
                    else
                        return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                            new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(null,
                                MoveCode.SrcAdr.NewOutR(puNum)),
                            FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty);
                case 2:
                    return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                        new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(null,
                            MoveCode.SrcAdr.NewOutL(puNum)),
                        FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty);
                case 3:
                    return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                        new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(null,
                            MoveCode.SrcAdr.NewOutL(puNum)),
                        FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty);
                case 5:
                    return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                        new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(null,
                            MoveCode.SrcAdr.NewOutL(puNum)),
                        FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty);
                // For tag 0, the entry tagged (false, nd) is the port bf holds by its position in
                // Item1, and the entry tagged (true, nd) is the other port. For outputs [x; y] and
                // bf = y, this gives (false, nd) with OutR and (true, nd) with OutL.
                case 0:
                    if (string.Equals(p.Item1[0], bf))
                        return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                            new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(
                                FSharpOption<Tuple<bool, int>>.Some(new Tuple<bool, int>(false, nd)),
                                MoveCode.SrcAdr.NewOutL(puNum)),
                            FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                                new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(
                                    FSharpOption<Tuple<bool, int>>.Some(new Tuple<bool, int>(true, nd)),
                                    MoveCode.SrcAdr.NewOutR(puNum)),
                                FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty));
                    else
                        return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                            new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(
                                FSharpOption<Tuple<bool, int>>.Some(new Tuple<bool, int>(false, nd)),
                                MoveCode.SrcAdr.NewOutR(puNum)),
                            FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                                new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(
                                    FSharpOption<Tuple<bool, int>>.Some(new Tuple<bool, int>(true, nd)),
                                    MoveCode.SrcAdr.NewOutL(puNum)),
                                FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty));
                case 11:
                    return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                        new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(null,
                            MoveCode.SrcAdr.NewOutL(puNum)),
                        FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty);
                case 12:
                    return FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Cons(
                        new Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>(null,
                            MoveCode.SrcAdr.NewOutL(puNum)),
                        FSharpList<Tuple<FSharpOption<Tuple<bool, int>>, MoveCode.SrcAdr>>.Empty);
                default:
                    throw new Types.ExceptionMiniC("GetSwitchDupOutBufOfPU: unknown buffer " + bf);
            }
        }

        /// <summary>
        /// Collects buffers that carry load/store tokens. The search starts from the nodes derived
        /// from the buffers in MemBufs. From each Load or Store node it follows the first output buffer
        /// to the node reading it, and stops at any buffer in MemBufs.
        /// </summary>
        internal static FSharpSet<string> GetLoadStoreTokenChains(DataflowProcessNetwork dpn)
        {
            var chains = new FSharpSet<string>(FSharpList<string>.Empty);
            // The worklist holds node ids, and because it is a set, each pending node appears in
            // it once.
            var nds = SetModule.Map<string, int>(new BufferNodeLookup(dpn), dpn.MemBufs);
            while (!nds.IsEmpty)
            {
                // The smallest pending id is taken first, which makes the visiting order
                // deterministic.
                int nd = nds.MinimumElement;
                nds = nds.Remove(nd);
                switch (dpn.Nodes[nd].Item2.Tag)
                {
                    case 9: // Load
                        string bfL1 = dpn.Nodes[nd].Item1[0];
                        int ndL1 = dpn.Reader[bfL1];
                        // A buffer in MemBufs ends the chain and is neither recorded nor followed. The
                        // reader lookup runs before this check, so the buffer needs an entry in
                        // Reader either way.
                        if (dpn.MemBufs.Contains(bfL1))
                            continue;
                        // The buffer joins the chain and its reader is queued, so the walk
                        // continues along each node's first output.
                        chains = chains.Add(bfL1);
                        nds = nds.Add(ndL1);
                        break;
                    // A Store is followed exactly like a Load: its first output is checked against
                    // MemBufs, then recorded and its reader queued.
                    case 10: // Store
                        string bfS1 = dpn.Nodes[nd].Item1[0];
                        int ndS1 = dpn.Reader[bfS1];
                        if (dpn.MemBufs.Contains(bfS1))
                            continue;
                        chains = chains.Add(bfS1);
                        nds = nds.Add(ndS1);
                        break;
                    // Tag 11 and every other kind end the walk at that node without recording
                    // anything.
                    case 11:
                        continue;
                    default:
                        continue;
                }
            }
            return chains;
        }

        /* functions to guide SAT solver to obtain an optimal order and allocation of buffers */

        // is node i strictly before node j
        internal static BoolExpr NodeOrderExpr<a>(a i, a j)
        {
            // The order is irreflexive: a node is never before itself, so the pair (i, i) becomes
            // constant false instead of a variable.
            if (Equals(i, j)) return BoolExpr.NewBoolConst(false);
            // The name keeps the argument order, so nodOrd_3_5 and nodOrd_5_3 are distinct
            // variables. InvariantCulture keeps the formatting of i and j independent of the
            // current locale.
            return MkBoolVar(string.Format(CultureInfo.InvariantCulture, "nodOrd_{0}_{1}", i, j));
        }

        // is buffer b1 strictly before buffer b2
        internal static BoolExpr BufferOrderExpr(string b1, string b2)
        {
            // Buffers follow the same irreflexive rule, and their names are joined directly: b1 =
            // "x" and b2 = "y" give bufOrd_x_y.
            if (string.Equals(b1, b2)) return BoolExpr.NewBoolConst(false);
            return MkBoolVar("bufOrd_" + b1 + "_" + b2);
        }

        // node i is assigned to PU j
        internal static BoolExpr AssignVarExpr<a, b>(int puNum, a i, b j)
        {
            // With a single PU every node must sit on it, so the assignment is constant true and
            // no variable is created.
            if (puNum == 1) return BoolExpr.NewBoolConst(true);
            return MkBoolVar(string.Format(CultureInfo.InvariantCulture, "asgVar_{0}_{1}", i, j));
        }

        internal static BoolExpr SwitchDupExpr<a>(bool allowSwitchDup, a i)
        {
            // When allowSwitchDup is false the flag is constant false, so no model can set it.
            if (allowSwitchDup) return MkBoolVar(string.Format(CultureInfo.InvariantCulture, "swD_{0}", i));
            else return BoolExpr.NewBoolConst(false);
        }

        /// <summary>
        /// Both factories wrap the shared constraints reference cell and the two-argument variable
        /// maker in an F# function over a sequence of elements; the caller keeps the same cell.
        /// </summary>
        internal static FSharpFunc<IEnumerable<a>, Unit> CreateConstraintAdder<a>(FSharpRef<FSharpSet<BoolExpr>> constraints,
            FSharpFunc<a, FSharpFunc<a, BoolExpr>> mkVarFun)
        {
            return new ConstraintAdder<a>(constraints, mkVarFun);
        }

        internal static FSharpFunc<IEnumerable<a>, Unit> CreateConstraintWriter<a>(FSharpRef<FSharpSet<BoolExpr>> constraints,
            FSharpFunc<a, FSharpFunc<a, BoolExpr>> mkVarFun)
        {
            return new ConstraintWriter<a>(constraints, mkVarFun);
        }

        internal static BoolExpr BuildAssignmentDisjunction<a, b>(int puNum, a n1, b n2)
        {
            // For each PU index i this builds "n1 on i and n2 on i" and then ORs the results, so
            // the expression holds when both nodes share some PU. With puNum = 2 it is
            // (asgVar_n1_0 and asgVar_n2_0) or (asgVar_n1_1 and asgVar_n2_1); with puNum = 1 both
            // terms are constant true.
            var disjuncts = new Microsoft.FSharp.Core.CompilerServices.ListCollector<BoolExpr>();
            for (int i = 0; i < puNum; i++)
            {
                disjuncts.Add(MkBoolConj(AssignVarExpr<a, int>(puNum, n1, i), AssignVarExpr<b, int>(puNum, n2, i)));
            }
            return MkListDisj(disjuncts.Close());
        }

        /// <summary>
        /// These are natural-number variables for a node's position, a buffer's position and a
        /// node's PU index; the null second argument is the F# None option.
        /// </summary>
        internal static NatExpr NodeAtExpr<a>(a i)
        {
            return NatExpr.NewNatVar(Names.QName.NewBasicName(Names.InsertName(string.Format(CultureInfo.InvariantCulture, "nodAt_{0}", i))), null);
        }

        internal static NatExpr BufferAtExpr<a>(a i)
        {
            return NatExpr.NewNatVar(Names.QName.NewBasicName(Names.InsertName(string.Format(CultureInfo.InvariantCulture, "bufAt_{0}", i))), null);
        }

        internal static NatExpr NodeToPuExpr<a>(a i)
        {
            return NatExpr.NewNatVar(Names.QName.NewBasicName(Names.InsertName(string.Format(CultureInfo.InvariantCulture, "nod2PU_{0}", i))), null);
        }

        internal static BoolExpr SwitchDupVar<a>(a i)
        {
            // Builds the swD variable directly, with the same name format SwitchDupExpr uses when
            // switching is allowed, but without checking allowSwitchDup.
            return BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName(string.Format(CultureInfo.InvariantCulture, "swD_{0}", i))));
        }

        /// <summary>
        /// Both factories wrap the pair set ordRel in F# functions: a two-argument comparer that
        /// returns an int, and a sorter that turns a set into a list.
        /// </summary>
        internal static FSharpFunc<b, FSharpFunc<b, int>> CreateOrderComparer<b>(FSharpSet<Tuple<b, b>> ordRel)
        {
            return new OrderComparer<b>(ordRel);
        }

        internal static FSharpFunc<FSharpSet<b>, FSharpList<b>> CreateTopologicalSorter<b>(FSharpSet<Tuple<b, b>> ordRel)
        {
            return new TopologicalSorter<b>(ordRel);
        }

        public static Tuple<FSharpList<int>[], FSharpList<string>[], FSharpMap<int, int>, FSharpSet<int>>
            SolveConstraintsSATminPU(bool useZ3, bool allowSwitchDup,
                FSharpOption<Tuple<FSharpMap<int, int>, FSharpMap<string, int>, int>> optLevelInfo,
                DataflowProcessNetwork dpn)
        {
            // A null option is F# None and means no model yet; the loop runs until the solver
            // returns one.
            FSharpOption<FSharpMap<BoolExpr, bool>> solution = null;
            FSharpSet<BoolExpr> constraints = SetModule.Empty<BoolExpr>();
            FSharpSet<int>[] asg = [];
            FSharpSet<string>[] bufs = [];
            // MoveCode.numPU is static and outlives this call: the search starts at 1 and leaves
            // it at the PU count of the returned solution.
            MoveCode.numPU = 1;

            // incrementally try safisfying constraints for higher numPU until solution is found
            while ((solution == null))
            {
                // Constraints are rebuilt from scratch for each PU count. Item4 is the list handed
                // to the solver, while Item3 (the set form) and the arrays Item1 and Item2 are
                // kept for GetOrderAndAllocation.
                var c = MkConstraintsSAT(MoveCode.numPU, allowSwitchDup, optLevelInfo, dpn);
                constraints = c.Item3;
                asg = c.Item1;
                bufs = c.Item2;

                // solve SAT instance
                if (useZ3) solution = SatSolver.SolveBoolExprZ3(MkListConj(c.Item4)).Item1;
                else solution = SatSolver.SolveBoolExpr(MkListConj(c.Item4));

                if (solution == null)
                {
                    // The instance is unsatisfiable at this count, so one more PU is tried.
                    // Because counts rise by one from 1, the first count that succeeds is the
                    // smallest that satisfies these constraints.
                    MoveCode.numPU++;
                }
                else break;
            }

            // Here solution is non-null, so Value is the model that maps each Boolean expression
            // to its truth value.
            return GetOrderAndAllocation(constraints, asg, bufs, solution.Value);
        }

    }
}
