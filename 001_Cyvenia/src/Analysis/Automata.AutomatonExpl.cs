/*
 * Writes a witness path with a repeating cycle of variable assignments as a Graphviz DOT graph. It
 * finds the period of a transition relation's powers, once over explicit sets of state pairs and
 * once over BDD addresses. It collects the BDD nodes reached below input-variable decisions. It
 * also defines AutomatonExpl, an immutable record of an explicit automaton with structural
 * comparison, equality and hashing. Several helpers take FSharpRef cells and write their results
 * into them, so callers read power lists and periods from those cells after the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Analysis
{
    public static partial class Automata
    {
        /// <summary>
        /// States are numbered in one run: initPath entries get 0 to n-1 and cyclePath entries get
        /// n to n+m-1, where n and m are the list lengths. Each state links to the next, and one
        /// extra edge closes the loop from the last state back to State n. For example, n = 2 and m
        /// = 3 gives State0 to State4, edges 0-&gt;1, 1-&gt;2, 2-&gt;3, 3-&gt;4, and the back edge
        /// 4-&gt;2.
        /// </summary>
        public static void Witness2DotFile(FSharpList<FSharpMap<BoolExpr, bool>> initPath, FSharpList<FSharpMap<BoolExpr, bool>> cyclePath, TextWriter outStr)
        {
            PrintfModule.PrintFormatToTextWriter(outStr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("digraph G {\n"));
            // The format is curried: the printf call yields a function taking two strings, which
            // NodeStyleWriter wraps so that InvokeFast can pass both attribute strings in one
            // call.
            FSharpFunc<string, FSharpFunc<string, Unit>> x = PrintfModule.PrintFormatToTextWriter(outStr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("  node[%s,%s];\n"));
            FSharpFunc<string, string>.InvokeFast<Unit>(new NodeStyleWriter(x), "shape=rectangle,color=black,style=\"rounded,filled\",fillcolor=pink", "fontname=Courier,fontsize=10,fontcolor=blue");
            // These edge defaults apply to every edge written below, including the back edge.
            PrintfModule.PrintFormatToTextWriter(outStr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("  edge[%s];\n")).Invoke("arrowsize=0.5,color=black");
            for (int i = 0; i <= initPath.Length - 1; i++)
            {
                WriteDotState(outStr, i, initPath[i]);
            }

            for (int i = 0; i <= cyclePath.Length - 1; i++)
            {
                // Cycle states are offset by initPath.Length so their numbers continue after the
                // prefix instead of colliding with it; checked arithmetic throws on overflow.
                WriteDotState(outStr, checked(i + initPath.Length), cyclePath[i]);
            }

            int stateCount = checked(initPath.Length + cyclePath.Length);
            // The upper bound stateCount - 2 makes the last chain edge end at State(stateCount-1);
            // with a single state the loop runs zero times.
            for (int num = 0; num <= checked(stateCount - 2); num++)
            {
                var f = PrintfModule.PrintFormatToTextWriter(outStr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("  State%d -> State%d\n"));
                FSharpFunc<int, int>.InvokeFast<Unit>(new EdgeWriter(f), num, checked(num + 1));
            }

            var f2 = PrintfModule.PrintFormatToTextWriter(outStr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("  State%d -> State%d\n"));
            // The source is the last state, stateCount - 1, and the target is initPath.Length, the
            // number given to the first cycle state.
            FSharpFunc<int, int>.InvokeFast<Unit>(new CycleBackEdgeWriter(f2), checked(stateCount - 1), initPath.Length);
            PrintfModule.PrintFormatToTextWriter(outStr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("}\n"));
        }

        /// <summary>
        /// Returns a curried function: the first relation, pairs (a, b), is fixed now, and the
        /// result takes pairs (b, c) and yields a set of (a, c) pairs, as the signature shows; the
        /// joining itself is done by TransRelComposer.
        /// </summary>
        internal static FSharpFunc<IEnumerable<Tuple<b, c>>, FSharpSet<Tuple<a, c>>> ComposeTransRelations<a, b, c>(IEnumerable<Tuple<a, b>> tr1)
        {
            return new TransRelComposer<a, b, c>(tr1);
        }

        /// <summary>
        /// The returned function keeps the reference cells and trSet1, so calls on it work on the
        /// same association table, relation sets and operation table that the caller holds.
        /// </summary>
        internal static FSharpFunc<IEnumerable<FSharpSet<Tuple<state, state>>>, Unit> ExpandTransRelPowers<input, state>(FSharpTypeFunc multiplyTransRel, FSharpRef<FSharpMap<FSharpSet<Tuple<state, state>>, FSharpSet<FSharpList<input>>>> assocTable, FSharpRef<FSharpSet<FSharpSet<Tuple<state, state>>>> allTransRels, FSharpRef<FSharpSet<FSharpSet<Tuple<state, state>>>> newTransRels, FSharpRef<FSharpMap<Tuple<FSharpSet<Tuple<state, state>>, FSharpSet<Tuple<state, state>>>, FSharpSet<Tuple<state, state>>>> operTable, IEnumerable<FSharpSet<Tuple<state, state>>> trSet1)
        {
            return new TransRelEnumerationClosure<input, state>(multiplyTransRel, assocTable, allTransRels, newTransRels, operTable, trSet1);
        }

        /// <summary>
        /// Builds powers of tr in trPowLst, newest first. Each round combines tr with the current
        /// head through TransRelMultiplier and searches the list for an equal set; the found index
        /// plus one is the period. Example: if tr combined with tr equals tr, the first round finds
        /// it at index 0, so the period is 1; if only the third power equals tr, the second round
        /// finds it at index 1 in [tr², tr], giving 2.
        /// </summary>
        internal static int FindTransRelPeriod<state>(FSharpTypeFunc multiplyTransRel, FSharpRef<FSharpList<FSharpSet<Tuple<state, state>>>> trPowLst, FSharpRef<FSharpOption<int>> trPeriod, FSharpSet<Tuple<state, state>> tr)
        {
            // Both cells are reset first, so values from an earlier call cannot affect the search.
            trPowLst.contents = FSharpList<FSharpSet<Tuple<state, state>>>.Cons(tr, FSharpList<FSharpSet<Tuple<state, state>>>.Empty);
            trPeriod.contents = (FSharpOption<int>)null;
            // A null option is None, so the loop runs until some new power equals an earlier one.
            while (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(trPeriod.contents, (FSharpOption<int>)null))
            {
                FSharpSet<Tuple<state, state>> a = trPowLst.contents[0];
                FSharpSet<Tuple<state, state>> newTR = FSharpFunc<FSharpSet<Tuple<state, state>>, FSharpSet<Tuple<state, state>>>.InvokeFast<FSharpSet<Tuple<state, state>>>(TransRelMultiplier<state>.Instance, tr, a);
                // The search runs before newTR is pushed, so it matches only earlier powers, never
                // newTR itself.
                trPeriod.contents = ListModule.TryFindIndex(new SameTransRelPredicate<state>(newTR), trPowLst.contents);
                // newTR is pushed even on the final round, so after return the list's head is the
                // repeated power.
                trPowLst.contents = FSharpList<FSharpSet<Tuple<state, state>>>.Cons(newTR, trPowLst.contents);
            }

            // GetValue cannot fail here because the loop exits only once the option holds a value.
            return checked(1 + OptionModule.GetValue(trPeriod.contents));
        }

        /// <summary>
        /// Linear scan of an F# list using structural equality; TailOrNull is null only for the
        /// empty list, which ends the walk with false.
        /// </summary>
        internal static bool ContainsExpr<a>(BoolExpr value, a e, FSharpList<BoolExpr> xs1)
        {
            while (!ReferenceEquals(xs1.TailOrNull, null))
            {
                FSharpList<BoolExpr> source2 = xs1.TailOrNull;
                BoolExpr v = xs1.HeadOrDefault;
                if (value.Equals(v, LanguagePrimitives.GenericEqualityComparer))
                {
                    return true;
                }

                xs1 = source2;
            }

            return false;
        }

        /// <summary>
        /// Walks down from bddAdr while the decision variable of the node is in inputVarL. At each
        /// such node the lowChild branch is handled by recursion and the loop continues down highChild. The
        /// first node whose variable is not an input is added to the set. So the set holds the
        /// sub-diagrams reached once all leading input decisions are made.
        /// </summary>
        internal static void CollectBddNodes(FSharpList<BoolExpr> inputVarL, FSharpRef<FSharpSet<int>> allTransRels, int bddAdr)
        {
            while (true)
            {
                // MemoBdd maps an address to its node, and Index2BoolExpr turns the node's
                // variable index back into the expression that is tested against inputVarL.
                BDD.BddNode bddNode = BDD.MemoBdd[bddAdr];
                BoolExpr value = BDD.Index2BoolExpr[bddNode.varIndex];
                if (!ContainsExpr(value, value, inputVarL))
                {
                    break;
                }

                // Recursing on the low child and looping on the high child means a run of high
                // children adds no extra call frames.
                CollectBddNodes(inputVarL, allTransRels, bddNode.lowChild);
                bddAdr = bddNode.highChild;
            }

            // Addresses go into a set, so a sub-diagram reached along several input paths is
            // stored once.
            allTransRels.contents = allTransRels.contents.Add(bddAdr);
        }

        /// <summary>
        /// The returned updater shares the reference cells with the caller, so the operation table
        /// and relation sets it touches are the caller's own; midStVarBdd and the relabelling maps
        /// are captured with them.
        /// </summary>
        internal static FSharpFunc<IEnumerable<int>, Unit> CreateTransRelUpdater(int midStVarBdd, FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable, FSharpRef<FSharpSet<int>> allTransRels, FSharpRef<FSharpSet<int>> newTransRels, FSharpRef<FSharpMap<int, int>> now2mid, FSharpRef<FSharpMap<int, int>> nxt2mid, IEnumerable<int> trSet1)
        {
            return new BddTransRelUpdater(midStVarBdd, operTable, allTransRels, newTransRels, now2mid, nxt2mid, trSet1);
        }

        /// <summary>
        /// Same period search as FindTransRelPeriod, but each relation is a BDD address. A step
        /// relabels tr through nxt2mid and the head power through now2mid, then ExistsAnd over
        /// midStVarBdd forms the next power from the two diagrams. SameBddPredicate decides when a
        /// power repeats, and the period is the found index plus one, as in the set-based version.
        /// </summary>
        internal static int FindBddTransPeriod(int midStVarBdd, FSharpRef<FSharpMap<int, int>> now2mid, FSharpRef<FSharpMap<int, int>> nxt2mid, FSharpRef<FSharpList<int>> trPowLst, FSharpRef<FSharpOption<int>> trPeriod, int tr)
        {
            // Resetting the cells keeps powers from a previous relation out of this search.
            trPowLst.contents = FSharpList<int>.Cons(tr, FSharpList<int>.Empty);
            trPeriod.contents = (FSharpOption<int>)null;
            while (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(trPeriod.contents, (FSharpOption<int>)null))
            {
                int a = trPowLst.contents[0];
                int newTR = BDD.ExistsAnd(midStVarBdd, BDD.Relabel(nxt2mid.contents, tr), BDD.Relabel(now2mid.contents, a));
                trPeriod.contents = ListModule.TryFindIndex(new SameBddPredicate(newTR), trPowLst.contents);
                // The final power is also pushed, so callers see the full list of powers,
                // including the repeat, in trPowLst.
                trPowLst.contents = FSharpList<int>.Cons(newTR, trPowLst.contents);
            }

            return checked(1 + OptionModule.GetValue(trPeriod.contents));
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class AutomatonExpl<input, output, state> : IEquatable<AutomatonExpl<input, output, state>>, IStructuralEquatable, IComparable<AutomatonExpl<input, output, state>>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The public properties below expose these fields read-only. Their CompilationMapping
            /// indices, 0 to 7, give the record's field order, which F# reflection and %+A printing
            /// follow.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<input> InputSet;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<output> OutputSet;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<state> StateSet;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<state> InitStates;

            /// <summary>
            /// Each transition is a four-tuple of a state, an input, an optional output and a
            /// state, so a step may carry no output.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<Tuple<state, input, FSharpOption<output>, state>> TransitionSet;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<FSharpSet<state>> GfConstraintSets;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<state> AcceptStates;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AcceptanceType AcceptanceKind;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpSet<input> inputs
            {
                [DebuggerNonUserCode]
                get
                {
                    return InputSet;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpSet<output> outputs
            {
                [DebuggerNonUserCode]
                get
                {
                    return OutputSet;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpSet<state> states
            {
                [DebuggerNonUserCode]
                get
                {
                    return StateSet;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpSet<state> init
            {
                [DebuggerNonUserCode]
                get
                {
                    return InitStates;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public FSharpSet<Tuple<state, input, FSharpOption<output>, state>> trans
            {
                [DebuggerNonUserCode]
                get
                {
                    return TransitionSet;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpSet<FSharpSet<state>> cstrGF
            {
                [DebuggerNonUserCode]
                get
                {
                    return GfConstraintSets;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public FSharpSet<state> accept
            {
                [DebuggerNonUserCode]
                get
                {
                    return AcceptStates;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public AcceptanceType acptType
            {
                [DebuggerNonUserCode]
                get
                {
                    return AcceptanceKind;
                }
            }

            /// <summary>
            /// Stores the arguments as given with no checks; DynamicDependency keeps every field
            /// and property when trimming, so that reflection-based %+A printing can still read
            /// them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AutomatonExpl<,,>))]
            public AutomatonExpl(FSharpSet<input> inputs, FSharpSet<output> outputs, FSharpSet<state> states, FSharpSet<state> init, FSharpSet<Tuple<state, input, FSharpOption<output>, state>> trans, FSharpSet<FSharpSet<state>> cstrGF, FSharpSet<state> accept, AcceptanceType acptType)
            {
                InputSet = inputs;
                OutputSet = outputs;
                StateSet = states;
                InitStates = init;
                TransitionSet = trans;
                GfConstraintSets = cstrGF;
                AcceptStates = accept;
                AcceptanceKind = acptType;
            }

            public override string ToString()
            {
                // %+A prints the record with its field names through F# structural formatting.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AutomatonExpl<input, output, state>, string>, Unit, string, string, AutomatonExpl<input, output, state>>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders lexicographically: inputs, then outputs, then states, each by the generic
            /// comparer, returning the first nonzero result; only a tie on all three goes on to
            /// CompareExpl. A null argument sorts before this instance, giving 1.
            /// </summary>
            public int CompareTo(AutomatonExpl<input, output, state> obj)
            {
                if (this == null)
                {
                    return (!ReferenceEquals(obj, null)) ? (-1) : 0;
                }

                if (ReferenceEquals(obj, null))
                {
                    return 1;
                }

                int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, InputSet, obj.InputSet);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, OutputSet, obj.OutputSet);
                if (num2 < 0)
                {
                    return num2;
                }

                if (num2 > 0)
                {
                    return num2;
                }

                int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, StateSet, obj.StateSet);
                if (num3 < 0)
                {
                    return num3;
                }

                if (num3 > 0)
                {
                    return num3;
                }

                return CompareExpl(this, obj, null);
            }

            public int CompareTo(object obj)
            {
                // A non-null argument of another type makes this cast throw InvalidCastException.
                return CompareTo((AutomatonExpl<input, output, state>)obj);
            }

            /// <summary>
            /// Same order as the typed CompareTo, but every comparison uses the supplied comparer,
            /// so nested sets are compared by the caller's rules.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (AutomatonExpl<input, output, state>)obj;
                if (this == null)
                {
                    return (!ReferenceEquals(other, null)) ? (-1) : 0;
                }

                if (!ReferenceEquals(other, null))
                {
                    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, InputSet, other.InputSet);
                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, OutputSet, other.OutputSet);
                    if (num2 < 0)
                    {
                        return num2;
                    }

                    if (num2 > 0)
                    {
                        return num2;
                    }

                    int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, StateSet, other.StateSet);
                    if (num3 < 0)
                    {
                        return num3;
                    }

                    if (num3 > 0)
                    {
                        return num3;
                    }

                    return CompareExplWithComparer(comp, this, other, null);
                }

                return 1;
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                // Hashing is delegated to HashExpl with the comparer that is passed in.
                return (this != null) ? HashExpl(comp, this, null) : 0;
            }

            public override sealed int GetHashCode()
            {
                // Using the generic equality comparer keeps the parameterless hash in step with
                // the comparer-based overload.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(AutomatonExpl<input, output, state> obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return ReferenceEquals(obj, null);
                }

                // A null argument is unequal to this instance; otherwise EqualsExpl compares the
                // fields using comp.
                return !ReferenceEquals(obj, null) && EqualsExpl(this, obj, comp, null);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                AutomatonExpl<input, output, state> automatonExpl = this;
                AutomatonExpl<input, output, state> obj2;
                // An argument of another type, or null, gives false instead of throwing, unlike
                // CompareTo(object).
                if ((obj2 = (obj as AutomatonExpl<input, output, state>)) != null)
                {
                    return automatonExpl.Equals(obj2, comp);
                }

                return false;
            }
        }
    }
}
