/*
 * Supplies structural equality, ordering and hashing for two automaton records: one over generic
 * input, output and state types, and one whose inputs and outputs are sets of Boolean expressions
 * and whose transitions each carry one Boolean expression. Equality walks the fields in
 * declaration order and stops at the first mismatch. Ordering compares inputs, outputs and states
 * here and hands any tie to Automata.CompareSemi, while hashing and comparer-based equality go
 * entirely through Automata.HashSemi and Automata.EqualsSemi. The rest is small serializable
 * FSharpFunc subclasses: shared stateless functions that register a name, build a Boolean variable
 * from a name number, or render that variable as LaTeX, and chains of wrappers that rewrap each
 * partial result of a curried function so it stays curried.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Analysis
{
    public static partial class Automata
    {
        public sealed partial class AutomatonExpl<input, output, state> : IEquatable<AutomatonExpl<input, output, state>>
        {
            /// <summary>
            /// Compares InputSet, OutputSet, StateSet, InitStates, TransitionSet, GfConstraintSets
            /// and AcceptStates in that order, then AcceptanceKind. It returns false at the first
            /// field that differs, so later fields are not examined once one differs. A null
            /// argument gives false.
            /// </summary>
            public bool Equals(AutomatonExpl<input, output, state> obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(InputSet, obj.InputSet))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(OutputSet, obj.OutputSet))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(StateSet, obj.StateSet))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(InitStates, obj.InitStates))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(TransitionSet, obj.TransitionSet))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(GfConstraintSets, obj.GfConstraintSets))
                                            {
                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(AcceptStates, obj.AcceptStates))
                                                {
                                                    return AcceptanceKind.Equals(obj.AcceptanceKind);
                                                }
                                                return false;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Anything that is not an AutomatonExpl with the same three type arguments gives
            /// false, including null. For example, an AutomatonExpl&lt;int, int, string&gt; never
            /// equals an AutomatonExpl&lt;int, int, int&gt;, even when their sets print alike.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is AutomatonExpl<input, output, state> other)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// A record of eight fields that are set once in the constructor and only read within this
        /// file. The lowercase properties expose the fields under the record's own names, and the
        /// CompilationMapping index, 0 to 7, fixes the field order that F# reflection and
        /// structured printing use.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class AutomatonSemi<state> : IEquatable<AutomatonSemi<state>>, IStructuralEquatable, IComparable<AutomatonSemi<state>>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<Expressions.BoolExpr> InputExprs;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<Expressions.BoolExpr> OutputExprs;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<state> StateSet;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<state> InitStates;
            /// <summary>
            /// Each transition is a (source, guard, target) triple. Because the container is a set,
            /// adding the same triple twice stores it once.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<Tuple<state, Expressions.BoolExpr, state>> TransitionSet;
            /// <summary>
            /// A set of state sets, so two equal inner groups collapse into a single entry.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<FSharpSet<state>> GfConstraintSets;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<state> AcceptStates;
            /// <summary>
            /// Compared last in Equals, through its own Equals method rather than the generic F#
            /// equality used for the sets.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Specifications.AcceptanceType AcceptanceKind;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpSet<Expressions.BoolExpr> inputs
            {
                [DebuggerNonUserCode]
                get { return InputExprs; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpSet<Expressions.BoolExpr> outputs
            {
                [DebuggerNonUserCode]
                get { return OutputExprs; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpSet<state> states
            {
                [DebuggerNonUserCode]
                get { return StateSet; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpSet<state> init
            {
                [DebuggerNonUserCode]
                get { return InitStates; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public FSharpSet<Tuple<state, Expressions.BoolExpr, state>> trans
            {
                [DebuggerNonUserCode]
                get { return TransitionSet; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpSet<FSharpSet<state>> cstrGF
            {
                [DebuggerNonUserCode]
                get { return GfConstraintSets; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public FSharpSet<state> accept
            {
                [DebuggerNonUserCode]
                get { return AcceptStates; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public Specifications.AcceptanceType acptType
            {
                [DebuggerNonUserCode]
                get { return AcceptanceKind; }
            }

            /// <summary>
            /// Stores the eight arguments exactly as given, with no validation and no rejection of
            /// null. FSharpSet values are immutable, so sharing them with the caller cannot let the
            /// caller change this record afterwards.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AutomatonSemi<>))]
            public AutomatonSemi(FSharpSet<Expressions.BoolExpr> inputs, FSharpSet<Expressions.BoolExpr> outputs, FSharpSet<state> states, FSharpSet<state> init, FSharpSet<Tuple<state, Expressions.BoolExpr, state>> trans, FSharpSet<FSharpSet<state>> cstrGF, FSharpSet<state> accept, Specifications.AcceptanceType acptType)
            {
                this.InputExprs = inputs;
                this.OutputExprs = outputs;
                this.StateSet = states;
                this.InitStates = init;
                this.TransitionSet = trans;
                this.GfConstraintSets = cstrGF;
                this.AcceptStates = accept;
                this.AcceptanceKind = acptType;
            }

            public override string ToString()
            {
                // Uses F# structured printing with the %+A format, which lays the record out field
                // by field under the property names above.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AutomatonSemi<state>, string>, Unit, string, string, AutomatonSemi<state>>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by inputs first, then outputs, then states, using
            /// LanguagePrimitives.GenericComparer. Only when all three tie does
            /// Automata.CompareSemi decide, receiving this, obj and a null third argument. For
            /// example, if the input sets compare as -1, that -1 is returned and the outputs are
            /// never looked at. A null argument returns 1, so it sorts before any instance.
            /// </summary>
            public int CompareTo(AutomatonSemi<state> obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int cmpInputs = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, InputExprs, obj.InputExprs);
                        // The negative and positive branches return the same value; both simply
                        // mean a nonzero result ends the comparison.
                        if (cmpInputs < 0)
                        {
                            return cmpInputs;
                        }
                        else if (cmpInputs > 0)
                        {
                            return cmpInputs;
                        }
                        // Reached only when the input sets compare equal.
                        int cmpOutputs = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, OutputExprs, obj.OutputExprs);
                        if (cmpOutputs < 0)
                        {
                            return cmpOutputs;
                        }
                        else if (cmpOutputs > 0)
                        {
                            return cmpOutputs;
                        }
                        // Reached only when both the input and output sets tie.
                        int cmpStates = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, StateSet, obj.StateSet);
                        if (cmpStates < 0)
                        {
                            return cmpStates;
                        }
                        else if (cmpStates > 0)
                        {
                            return cmpStates;
                        }
                        return Automata.CompareSemi(this, obj, null);
                    }
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// A null argument casts without error and reaches the null case above, giving 1. An
            /// object of any other type makes the cast throw InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((AutomatonSemi<state>)obj);
            }

            /// <summary>
            /// Follows the same inputs, outputs, states order as the generic CompareTo, but threads
            /// the caller's comparer through every field comparison and into
            /// CompareSemiWithComparer, so a custom comparer governs every field.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // The cast happens before any check, so a non-AutomatonSemi argument throws here
                // instead of comparing unequal.
                AutomatonSemi<state> other = (AutomatonSemi<state>)obj;
                if (this != null)
                {
                    if ((AutomatonSemi<state>)obj != null)
                    {
                        int cmpInputs = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, InputExprs, other.InputExprs);
                        if (cmpInputs < 0)
                        {
                            return cmpInputs;
                        }
                        else if (cmpInputs > 0)
                        {
                            return cmpInputs;
                        }
                        int cmpOutputs = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, OutputExprs, other.OutputExprs);
                        if (cmpOutputs < 0)
                        {
                            return cmpOutputs;
                        }
                        else if (cmpOutputs > 0)
                        {
                            return cmpOutputs;
                        }
                        int cmpStates = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, StateSet, other.StateSet);
                        if (cmpStates < 0)
                        {
                            return cmpStates;
                        }
                        else if (cmpStates > 0)
                        {
                            return cmpStates;
                        }
                        // All three leading fields tie, so the comparison of the remaining fields
                        // goes to the shared helper together with the same comparer.
                        return Automata.CompareSemiWithComparer(comp, this, other, null);
                    }
                    return 1;
                }
                if ((AutomatonSemi<state>)obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The hash is computed entirely by Automata.HashSemi using the supplied comparer.
            /// Records that are equal under that comparer need equal hashes for dictionaries and
            /// hash sets to find them.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return Automata.HashSemi(comp, this, null);
                }
                return 0;
            }

            /// <summary>
            /// Passes LanguagePrimitives.GenericEqualityComparer to the comparer overload, so both
            /// hash entry points go through HashSemi.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// A null argument gives false. Otherwise Automata.EqualsSemi decides with the given
            /// comparer, not the field chain that the single-argument Equals uses.
            /// </summary>
            public bool Equals(AutomatonSemi<state> obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return Automata.EqualsSemi(this, obj, comp, null);
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// The pattern match sends null and objects of other types to false. Unlike
            /// CompareTo(object), this method never throws on a mismatched type.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                AutomatonSemi<state> self = this;

                if (obj is AutomatonSemi<state> other)
                {
                    return self.Equals(other, comp);
                }
                return false;
            }

            /// <summary>
            /// Uses the same field-by-field chain as AutomatonExpl.Equals. Each set is compared
            /// with the ER form of F# generic equality, under which a NaN inside a value equals
            /// itself, so equality stays reflexive when records are used as keys.
            /// </summary>
            public bool Equals(AutomatonSemi<state> obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(InputExprs, obj.InputExprs))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(OutputExprs, obj.OutputExprs))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(StateSet, obj.StateSet))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(InitStates, obj.InitStates))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(TransitionSet, obj.TransitionSet))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(GfConstraintSets, obj.GfConstraintSets))
                                            {
                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(AcceptStates, obj.AcceptStates))
                                                {
                                                    return AcceptanceKind.Equals(obj.AcceptanceKind);
                                                }
                                                return false;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Same type filter as the AutomatonExpl override: null or any other type gives false
            /// before the typed Equals runs.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is AutomatonSemi<state> other)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// A string-to-int function that hands the string to Names.InsertName and returns that
        /// call's result. It captures nothing, so the single shared Instance can be passed wherever
        /// a function value is needed.
        /// </summary>
        [Serializable]
        internal sealed class NameInserter : FSharpFunc<string, int>
        {
            [DebuggerNonUserCode]
            internal NameInserter()
            {
            }

            public override int Invoke(string s)
            {
                return Cyvenia.Core.Names.InsertName(s);
            }

            internal static readonly NameInserter Instance = new NameInserter();
        }

        /// <summary>
        /// Maps a name number to a Boolean variable expression built on a basic name. For example,
        /// Invoke(3) returns BoolVar(BasicName 3). Like NameInserter it is stateless and shared
        /// through Instance.
        /// </summary>
        [Serializable]
        internal sealed class IntToBoolVarFunction : FSharpFunc<int, Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal IntToBoolVarFunction()
            {
            }

            public override Expressions.BoolExpr Invoke(int x)
            {
                return Expressions.BoolExpr.NewBoolVar(Names.QName.NewBasicName(x));
            }

            internal static readonly IntToBoolVarFunction Instance = new IntToBoolVarFunction();
        }

        /// <summary>
        /// The last link of the state, input, state chain: it passes the final state to the stored
        /// function and returns that function's Unit result unchanged.
        /// </summary>
        [Serializable]
        internal sealed class StateUnitClosure<state> : FSharpFunc<state, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<state, Unit> Inner;

            [DebuggerNonUserCode]
            internal StateUnitClosure(FSharpFunc<state, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(state value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the input to the stored function and wraps the state-to-Unit function that comes
        /// back, so the caller always receives one of this file's closures.
        /// </summary>
        [Serializable]
        internal sealed class InputToStateClosure<input, state> : FSharpFunc<input, FSharpFunc<state, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<input, FSharpFunc<state, Unit>> Inner;

            [DebuggerNonUserCode]
            internal InputToStateClosure(FSharpFunc<input, FSharpFunc<state, Unit>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<state, Unit> Invoke(input value)
            {
                FSharpFunc<state, Unit> next = Inner.Invoke(value);
                return new StateUnitClosure<state>(next);
            }
        }

        /// <summary>
        /// The entry of a three-argument chain. Applying a state, an input and then a state goes
        /// through this class, InputToStateClosure and StateUnitClosure in turn. The inner function
        /// sees the same arguments in the same order, and any effect happens only when it runs.
        /// </summary>
        [Serializable]
        internal sealed class StateInputCurryClosure<input, state> : FSharpFunc<state, FSharpFunc<input, FSharpFunc<state, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<state, FSharpFunc<input, FSharpFunc<state, Unit>>> Inner;

            [DebuggerNonUserCode]
            internal StateInputCurryClosure(FSharpFunc<state, FSharpFunc<input, FSharpFunc<state, Unit>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<input, FSharpFunc<state, Unit>> Invoke(state value)
            {
                FSharpFunc<input, FSharpFunc<state, Unit>> next = Inner.Invoke(value);
                return new InputToStateClosure<input, state>(next);
            }
        }

        /// <summary>
        /// The same shape as StateUnitClosure, used as the final link of the chain that also takes
        /// an output.
        /// </summary>
        [Serializable]
        internal sealed class StateUnitWrapper<state> : FSharpFunc<state, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<state, Unit> Inner;

            [DebuggerNonUserCode]
            internal StateUnitWrapper(FSharpFunc<state, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(state value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the output and wraps the resulting state-to-Unit function in StateUnitWrapper.
        /// </summary>
        [Serializable]
        internal sealed class OutputToStateClosure<output, state> : FSharpFunc<output, FSharpFunc<state, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<output, FSharpFunc<state, Unit>> Inner;

            [DebuggerNonUserCode]
            internal OutputToStateClosure(FSharpFunc<output, FSharpFunc<state, Unit>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<state, Unit> Invoke(output value)
            {
                FSharpFunc<state, Unit> next = Inner.Invoke(value);
                return new StateUnitWrapper<state>(next);
            }
        }

        /// <summary>
        /// Applies the input and wraps the output-taking remainder in OutputToStateClosure.
        /// </summary>
        [Serializable]
        internal sealed class InputOutputCurryClosure<input, output, state> : FSharpFunc<input, FSharpFunc<output, FSharpFunc<state, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<input, FSharpFunc<output, FSharpFunc<state, Unit>>> Inner;

            [DebuggerNonUserCode]
            internal InputOutputCurryClosure(FSharpFunc<input, FSharpFunc<output, FSharpFunc<state, Unit>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<output, FSharpFunc<state, Unit>> Invoke(input value)
            {
                FSharpFunc<output, FSharpFunc<state, Unit>> next = Inner.Invoke(value);
                return new OutputToStateClosure<output, state>(next);
            }
        }

        /// <summary>
        /// The entry of a four-argument chain. Applying state, input, output and state in order
        /// passes through this class, InputOutputCurryClosure, OutputToStateClosure and
        /// StateUnitWrapper before the stored function finally returns Unit.
        /// </summary>
        [Serializable]
        internal sealed class StateInputOutputCurryClosure<input, output, state> : FSharpFunc<state, FSharpFunc<input, FSharpFunc<output, FSharpFunc<state, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<state, FSharpFunc<input, FSharpFunc<output, FSharpFunc<state, Unit>>>> Inner;

            [DebuggerNonUserCode]
            internal StateInputOutputCurryClosure(FSharpFunc<state, FSharpFunc<input, FSharpFunc<output, FSharpFunc<state, Unit>>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<input, FSharpFunc<output, FSharpFunc<state, Unit>>> Invoke(state value)
            {
                FSharpFunc<input, FSharpFunc<output, FSharpFunc<state, Unit>>> next = Inner.Invoke(value);
                return new InputOutputCurryClosure<input, output, state>(next);
            }
        }

        /// <summary>
        /// Builds the same variable as IntToBoolVarFunction and renders it with
        /// Expressions.BoolExpr2Latex. For example, Invoke(3) gives the LaTeX text for
        /// BoolVar(BasicName 3).
        /// </summary>
        [Serializable]
        internal sealed class BoolVarLatexFunction : FSharpFunc<int, string>
        {
            [DebuggerNonUserCode]
            internal BoolVarLatexFunction()
            {
            }

            public override string Invoke(int x)
            {
                return Expressions.BoolExpr2Latex(Expressions.BoolExpr.NewBoolVar(Names.QName.NewBasicName(x)));
            }

            internal static readonly BoolVarLatexFunction Instance = new BoolVarLatexFunction();
        }

        /// <summary>
        /// The final link of a two-string chain: it forwards the second string to the stored
        /// function.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitWrapper : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;

            [DebuggerNonUserCode]
            internal StringUnitWrapper(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Applies the first string and wraps the remaining string-to-Unit function in
        /// StringUnitWrapper, so both arguments reach the inner function in order.
        /// </summary>
        [Serializable]
        internal sealed class StringCurryClosure : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

            [DebuggerNonUserCode]
            internal StringCurryClosure(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(text);
                return new StringUnitWrapper(next);
            }
        }

        [Serializable]
        internal sealed partial class EmptyIntToTextFunction : FSharpFunc<int, string>
        {
            /// <summary>
            /// Parameterless constructor; the class captures no values.
            /// </summary>
            [DebuggerNonUserCode]
            internal EmptyIntToTextFunction()
            {
            }
        }
    }
}
