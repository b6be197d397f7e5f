/*
 * Builds timed implications over a path through the efsm node array, turns a compiled module into
 * guarded formulas, and provides small helpers that print HTML lists and read query parameters.
 * getCompilationResult compiles a module and fills one shared substitution map from its
 * abbreviations and control flags. It then rewrites every condition and guarded action with that
 * map until nothing changes. BuildStateFormula calls BuildTimedConstraints, which walks a list of
 * (formula, state) steps. Each formula is shifted to its step's instant, and the target state's
 * guards are added one instant later. The two lists that come back become the premise and the
 * conclusion of one implication.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using QType = Cyvenia.Core.Types.QType;
using QModule = Cyvenia.Quartz.Statements.QModule;
using AIFModule = Cyvenia.Systems.Aif.AIFModule;

namespace Cyvenia.TeachingTools
{
    public static partial class Quartz
    {
        internal static Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>> BuildTimedConstraints(NodeOfEFSM[] efsm, BoolExpr phiMid, BoolExpr phiOmega, int t, FSharpList<Tuple<BoolExpr, int>> sPL)
        {
            // Exactly one element left: in an F# list only the empty list has a null tail, so a
            // non-null tail whose own tail is null marks the last step, which closes the chain
            // with phiOmega.
            if ((sPL.TailOrNull != null) && (sPL.TailOrNull.TailOrNull == null)) {
                int s2 = sPL.HeadOrDefault.Item2;
                BoolExpr phiOut = sPL.HeadOrDefault.Item1;
                BoolExpr tbex = Cyvenia.TeachingTools.Quartz.TimedBoolExpr(MakeQNameShifter(t), phiOut);
                FSharpList<BoolExpr> phiTrans = GuardsAsBoolExprs(checked(t + 1), efsm[s2].surfActSet);
                var tbex2 = Cyvenia.TeachingTools.Quartz.TimedBoolExpr(MakeQNameShifter(checked(t + 1)), phiOmega);
                return new Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>>(FSharpList<BoolExpr>.Cons(tbex, phiTrans), FSharpList<BoolExpr>.Cons(tbex2, FSharpList<BoolExpr>.Empty));
            }
            // Two or more elements: this step's constraints are prepended to those built for the
            // rest at t + 1, so the instants rise along the list.
            if (sPL.TailOrNull != null) {
                FSharpList<Tuple<BoolExpr, int>> moreCons = sPL.TailOrNull;
                int s3 = sPL.HeadOrDefault.Item2;
                BoolExpr phiOut2 = sPL.HeadOrDefault.Item1;
                BoolExpr tbex3 = Cyvenia.TeachingTools.Quartz.TimedBoolExpr(MakeQNameShifter(t), phiOut2);
                FSharpList<BoolExpr> phiTrans2 = GuardsAsBoolExprs(checked(t + 1), efsm[s3].surfActSet);
                var tbex4 = Cyvenia.TeachingTools.Quartz.TimedBoolExpr(MakeQNameShifter(checked(t + 1)), phiMid);
                var t1 = BuildTimedConstraints(efsm, phiMid, phiOmega, checked(t + 1), moreCons);
                FSharpList<BoolExpr> phiQs = t1.Item2;
                FSharpList<BoolExpr> phiPi = t1.Item1;
                return new Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>>(FSharpList<BoolExpr>.Cons(tbex3, ListModule.Append(phiTrans2, phiPi)), FSharpList<BoolExpr>.Cons(tbex4, phiQs));
            }
            // An empty sPL yields two empty lists.
            return new Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>>(FSharpList<BoolExpr>.Empty, FSharpList<BoolExpr>.Empty);
        }

        /// <summary>
        /// Builds one implication for starting node s. The premise is phiAlpha and the guards of s
        /// at instant 0, together with every step constraint; the conclusion is the conjunction of
        /// the phiMid/phiOmega constraints. Steps also start at 0, so the first step formula shares
        /// instant 0 with phiAlpha, while its target's guards sit at 1.
        /// </summary>
        internal static BoolExpr BuildStateFormula(NodeOfEFSM[] efsm, int s, FSharpList<Tuple<BoolExpr, int>> sPL, BoolExpr phiAlpha, BoolExpr phiMid, BoolExpr phiOmega)
        {
            var t4_2 = Cyvenia.TeachingTools.Quartz.BuildTimedConstraints(efsm, phiMid, phiOmega, 0, sPL);
            FSharpList<BoolExpr> phiQs = t4_2.Item2;
            FSharpList<BoolExpr> phiPi = t4_2.Item1;
            FSharpList<BoolExpr> phiTrans = GuardsAsBoolExprs(0, efsm[s].surfActSet);
            BoolExpr tbex = Cyvenia.TeachingTools.Quartz.TimedBoolExpr(MakeQNameShifter(0), phiAlpha);
            BoolExpr test = MkListConj(ListModule.Append(FSharpList<BoolExpr>.Cons(tbex, phiTrans), phiPi));
            return MkBoolImpl(test, MkListConj(phiQs));
        }

        /// <summary>
        /// Applies RewriteExpr with the map's current contents again and again until a pass returns
        /// a structurally equal expression. This fully expands substitutions whose results mention
        /// other mapped names. The loop ends only once such an unchanged pass is reached.
        /// </summary>
        internal static Expr RewriteExprToFixpoint(FSharpRef<FSharpMap<LhsExpr, Expr>> m, Expr e)
        {
            bool f2 = true;
            Expr curr = e;
            while (f2)
            {
                Expr prev = curr;
                curr = RewriteExpr(m.contents, prev);
                f2 = !curr.Equals(prev, LanguagePrimitives.GenericEqualityComparer);
            }
            return curr;
        }

        /// <summary>
        /// The same fixpoint loop as RewriteExprToFixpoint, for boolean expressions.
        /// </summary>
        internal static BoolExpr RewriteBoolToFixpoint(FSharpRef<FSharpMap<LhsExpr, Expr>> m, BoolExpr e)
        {
            bool f3 = true;
            BoolExpr curr = e;
            while (f3)
            {
                BoolExpr prev = curr;
                curr = RewriteBool(m.contents, prev);
                f3 = !curr.Equals(prev, LanguagePrimitives.GenericEqualityComparer);
            }
            return curr;
        }

        /// <summary>
        /// Returns the instant, instant-done and terminate conditions, then the surface and depth
        /// lists of control flow and of data flow, each after substitution through the shared map.
        /// </summary>
        public static Tuple<BoolExpr, BoolExpr, BoolExpr, FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>>, FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>>, FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>>, FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>>> getCompilationResult(QModule qm)
        {
            AIFModule result = Cyvenia.Quartz.Compiler.Compile(false, qm);
            // One shared map: m, m, m, m and m below are all this
            // same reference, so every Add goes into it.
            FSharpRef<FSharpMap<LhsExpr, Expr>> m = new FSharpRef<FSharpMap<LhsExpr, Expr>>(Microsoft.FSharp.Collections.MapModule.Empty<LhsExpr, Expr>());
            // Each abbreviation entry maps its name, as a boolean variable, back to the expression
            // it stands for, so the fixpoint rewrite inlines abbreviations wherever they appear.
            var enumerator = result.abbrevs.nameOfExpr.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    var kvp = enumerator.Current;
                    var lhsVar = LhsExpr.NewLhsVar(kvp.Value, QType.Qbool);
                    var bexpr = Expr.NewEbool(kvp.Key);
                    m.contents = m.contents.Add(lhsVar, bexpr);
                }
            } finally {
                ((IDisposable)enumerator).Dispose();
            }
            // The flag StartName is replaced by the variable "st"; the four other flags are replaced
            // by false.
            Expr e = Expr.NewEbool(BoolExpr.NewBoolVar(QName.NewBasicName(InsertName("st"))));
            Expr e2 = Expr.NewEbool(BoolExpr.NewBoolConst(false));
            Expr e3 = Expr.NewEbool(BoolExpr.NewBoolConst(false));
            Expr e4 = Expr.NewEbool(BoolExpr.NewBoolConst(false));
            Expr e5 = Expr.NewEbool(BoolExpr.NewBoolConst(false));
            // The flags are added after the abbreviations, and Map.Add replaces an existing key,
            // so a flag entry wins over an abbreviation of the same name.
            LhsExpr k1 = LhsExpr.NewLhsVar(result.context.StartName, QType.Qbool);
            m.contents = m.contents.Add(k1, e);
            LhsExpr k2 = LhsExpr.NewLhsVar(result.context.PromptName, QType.Qbool);
            m.contents = m.contents.Add(k2, e2);
            LhsExpr k3 = LhsExpr.NewLhsVar(result.context.AbortName, QType.Qbool);
            m.contents = m.contents.Add(k3, e3);
            LhsExpr k4 = LhsExpr.NewLhsVar(result.context.SuspendName, QType.Qbool);
            m.contents = m.contents.Add(k4, e4);
            LhsExpr k5 = LhsExpr.NewLhsVar(result.context.StrongAbortName, QType.Qbool);
            m.contents = m.contents.Add(k5, e5);
            // f is given the ref itself, so it works with the map as filled by this point.
            FSharpFunc<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>, Tuple<BoolExpr, Cyvenia.Core.Actions.Action>> f = new ActionSubstituter(m);
            return new Tuple<BoolExpr, BoolExpr, BoolExpr, FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>>, FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>>, FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>>, FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>>>(Cyvenia.TeachingTools.Quartz.RewriteBoolToFixpoint(m, result.context.InstantCondition), Cyvenia.TeachingTools.Quartz.RewriteBoolToFixpoint(m, result.context.InstantDoneCondition), Cyvenia.TeachingTools.Quartz.RewriteBoolToFixpoint(m, result.context.TerminateCondition), Microsoft.FSharp.Collections.ListModule.Map(f, result.controlFlow.surface), Microsoft.FSharp.Collections.ListModule.Map(f, result.controlFlow.depth), Microsoft.FSharp.Collections.ListModule.Map(f, result.dataFlow.surface), Microsoft.FSharp.Collections.ListModule.Map(f, result.dataFlow.depth));
        }

        /// <summary>
        /// Writes the guarded actions to standard output as an HTML list, one li element per pair
        /// formatted as guard =&gt; action through %O. An empty list still prints the opening and
        /// closing tags.
        /// </summary>
        internal static void PrintTransitionList(FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>> gaL)
        {
            PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("  <ul>\n"));
            FSharpList<Tuple<BoolExpr, Cyvenia.Core.Actions.Action>> tmp = gaL;
            while (tmp.TailOrNull != null) {
                Tuple<BoolExpr, Cyvenia.Core.Actions.Action> firstTup = tmp.HeadOrDefault;
                BoolExpr fstFormula = firstTup.Item1;
                Cyvenia.Core.Actions.Action fstAction = firstTup.Item2;
                PrintfModule.PrintFormatToTextWriter<FSharpFunc<BoolExpr, FSharpFunc<Cyvenia.Core.Actions.Action, Unit>>>(Console.Out, new PrintfFormat<FSharpFunc<BoolExpr, FSharpFunc<Cyvenia.Core.Actions.Action, Unit>>, TextWriter, Unit, Unit, Tuple<BoolExpr, Cyvenia.Core.Actions.Action>>("<li>%O => %O</li>\n")).Invoke(fstFormula).Invoke(fstAction);
                tmp = tmp.TailOrNull;
            }
            PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("  </ul>\n"));
        }

        /// <summary>
        /// Reads a form field as a list of checked values. NameValueCollection.Get joins repeated
        /// keys with commas and returns null for an absent key, which gives an empty array. For
        /// "a,,b", splitting with RemoveEmptyEntries gives ["a", "b"].
        /// </summary>
        internal static string[] GetCheckedValues(NameValueCollection qscoll, string chckbox)
        {
            var value = qscoll.Get(chckbox);
            if (string.Equals(value, null)) {
                return [];
            }
            return value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
