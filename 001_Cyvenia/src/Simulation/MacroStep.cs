// Cyvenia.Simulation.MacroStep: simulation of a part of a linked AIF system, one macro step
// (instant) after the other. In a macro step, the variables first take the values carried over
// from the last one (the value a delayed assignment gave them, the old value of a memorized
// variable, the default value of an event variable; an incarnation x@d of a local x starts with
// the value of x); then the immediate assignments whose
// guards hold are executed in micro steps until the values no longer change; finally the delayed
// assignments whose guards hold give the values carried to the next macro step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using Action = Cyvenia.Core.Actions.Action;
using QName = Cyvenia.Core.Names.QName;
using QType = Cyvenia.Core.Types.QType;
using Decl = Cyvenia.Core.Declarations.Decl;
using Flow = Cyvenia.Core.Declarations.Flow;
using Storage = Cyvenia.Core.Declarations.Storage;
using SystemPart = Cyvenia.Systems.Aif.SystemPart;
using AIFSystem = Cyvenia.Systems.Aif.AIFSystem;

namespace Cyvenia.Simulation
{
    public static class MacroStep
    {
        /// <summary>Print the micro steps of each macro step as well.</summary>
        public static bool PrintMicroStepFlag = false;

        /// <summary>The most macro steps a simulation runs.</summary>
        internal const int MaxMacroSteps = 1000;

        static string Lhs2Str(LhsExpr lhs) => lhs.IsLhsVar ? ((LhsExpr.LhsVar)lhs).item1.ToString() : lhs.ToString();

        /// <summary>The variable a left-hand side writes (the array or tuple variable of an element or component).</summary>
        internal static QName LhsVarName(LhsExpr lhs)
        {
            while (!lhs.IsLhsVar) lhs = lhs.IsLhsArrAcc ? ((LhsExpr.LhsArrAcc)lhs).item1 : ((LhsExpr.LhsTupAcc)lhs).item1;
            return ((LhsExpr.LhsVar)lhs).item1;
        }

        static bool SameValues(Dictionary<QName, object> a, Dictionary<QName, object> b) =>
            a.Count == b.Count && a.All(kv => b.TryGetValue(kv.Key, out object v) && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(kv.Value, v));

        static string StateKey(Dictionary<QName, object> carried) =>
            string.Join(";", carried.OrderBy(kv => kv.Key.ToString(), StringComparer.Ordinal).Select(kv => kv.Key.ToString() + "=" + Evaluation.Value2Str(kv.Value)));

        /// <summary>
        /// Runs the part from its first instant until it has terminated (no label holds any more),
        /// its run repeats a state it has been in before (then it would go on alike for ever), or
        /// MaxMacroSteps have been made. The result holds the values of the variables in each macro
        /// step (the interface only, or all variables with Evaluation.PrintHiddenFlag); with print,
        /// each macro step (and with PrintMicroStepFlag its micro steps) is printed to the console.
        /// </summary>
        public static FSharpList<FSharpMap<QName, string>> Simulate(bool print, SystemPart p, AIFSystem sys)
        {
            TextWriter o = Console.Out;
            List<Tuple<QName, Decl>> decls = p.interfaceDecls.Concat(p.localDecls).ToList();
            List<Tuple<QName, Decl>> shown = Evaluation.PrintHiddenFlag ? decls : p.interfaceDecls.ToList();
            List<Tuple<BoolExpr, Action>> acts = p.abbreviations.Concat(p.controlFlow).Concat(p.dataFlow).ToList();
            Dictionary<QName, object> carried = new Dictionary<QName, object>();
            foreach (Tuple<QName, Decl> xd in decls)
                if (xd.Item2.storage.IsMemorized) carried[xd.Item1] = Evaluation.DefaultValue(xd.Item2.type);
            Dictionary<string, int> seen = new Dictionary<string, int>();
            List<FSharpMap<QName, string>> trace = new List<FSharpMap<QName, string>>();
            for (int step = 0; step < MaxMacroSteps; step++)
            {
                if (print) o.Write("--- macro step {0} ---\n", step);
                // values carried to this step; an incarnation x@d of a local x starts with the value of x
                Dictionary<QName, object> start = new Dictionary<QName, object>();
                foreach (Tuple<QName, Decl> xd in decls)
                    start[xd.Item1] = carried.TryGetValue(xd.Item1, out object v) ? v
                        : xd.Item1.IsIncarnatedName && carried.TryGetValue(((QName.IncarnatedName)xd.Item1).Item.Item2, out v) ? v : Evaluation.DefaultValue(xd.Item2.type);
                // micro steps: the immediate assignments until a fixpoint
                Dictionary<QName, object> cur = start;
                int micro = 0;
                while (true)
                {
                    Dictionary<QName, object> next = new Dictionary<QName, object>(start);
                    foreach (Tuple<BoolExpr, Action> ga in acts)
                    {
                        if (!ga.Item2.IsAssignNow || !Evaluation.EvalBool(cur, ga.Item1)) continue;
                        var a = ((Action.AssignNow)ga.Item2).item;
                        Evaluation.AssignLhs(cur, next, a.Item1, Evaluation.EvalExpr(cur, a.Item3));
                    }
                    if (SameValues(next, cur)) break;
                    micro++;
                    if (micro > acts.Count + 1)
                        throw new Global.TodoException("simulation: the immediate assignments of macro step " + step + " reach no fixpoint (causality cycle)");
                    if (print && PrintMicroStepFlag)
                    {
                        // the changes of the shown variables (all of them with PrintHiddenFlag)
                        string changes = string.Concat(shown.Where(xd => !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(next[xd.Item1], cur[xd.Item1]))
                            .Select(xd => string.Format(" {0} = {1};", xd.Item1, Evaluation.Value2Str(next[xd.Item1]))));
                        if (changes.Length > 0) o.Write("  micro step {0}:{1}\n", micro, changes);
                    }
                    cur = next;
                }
                // assertions of this step
                foreach (Tuple<BoolExpr, Action> ga in p.assertions)
                    if (ga.Item2.IsAssert && Evaluation.EvalBool(cur, ga.Item1))
                    {
                        var a = ((Action.Assert)ga.Item2).item;
                        if (!Evaluation.EvalBool(cur, a.Item2) && print) o.Write("  assertion {0} violated\n", a.Item1);
                    }
                FSharpMap<QName, string> values = MapModule.Empty<QName, string>();
                foreach (Tuple<QName, Decl> xd in shown)
                {
                    values = values.Add(xd.Item1, Evaluation.Value2Str(cur[xd.Item1]));
                    if (print) o.Write("  {0} = {1}\n", xd.Item1, Evaluation.Value2Str(cur[xd.Item1]));
                }
                trace.Add(values);
                // delayed assignments and memorized values give the values of the next step
                Dictionary<QName, object> carry = new Dictionary<QName, object>();
                foreach (Tuple<QName, Decl> xd in decls)
                    if (xd.Item2.storage.IsMemorized) carry[xd.Item1] = cur[xd.Item1];
                // those to whole variables first: a delayed assignment to an element changes the value a local hands over
                foreach (Tuple<BoolExpr, Action> ga in acts.OrderBy(ga => ga.Item2.IsAssignNxt && ((Action.AssignNxt)ga.Item2).item.Item1.IsLhsVar ? 0 : 1))
                {
                    if (!ga.Item2.IsAssignNxt || !Evaluation.EvalBool(cur, ga.Item1)) continue;
                    var a = ((Action.AssignNxt)ga.Item2).item;
                    Evaluation.AssignLhs(cur, carry, a.Item1, Evaluation.EvalExpr(cur, a.Item3));
                }
                carried = carry;
                bool active = decls.Any(xd => xd.Item2.flow.IsLabel && carried.TryGetValue(xd.Item1, out object l) && (bool)l);
                if (!active)
                {
                    if (print) o.Write("--- terminated ---\n");
                    break;
                }
                string key = StateKey(carried);
                if (seen.TryGetValue(key, out int before))
                {
                    if (print) o.Write("--- macro step {0} would repeat macro step {1} ---\n", step + 1, before + 1);
                    break;
                }
                seen[key] = step;
            }
            return ListModule.OfSeq(trace);
        }
    }
}
