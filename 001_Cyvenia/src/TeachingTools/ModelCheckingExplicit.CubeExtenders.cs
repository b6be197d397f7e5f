/*
 * Defines small function objects over specification expressions and cubes of atoms, each a
 * subclass of FSharpFunc so it can be passed wherever F# expects a function value. cubeOfAtoms
 * gets component-by-component equality across its eight parts. A family of extender functions each
 * holds one SpecExpr. When invoked on a cube, an extender builds a new cube whose Formulas include
 * that expression. StateIndexLookup keeps three shared reference cells and passes them, with each
 * cube, to LookupStateIndex to obtain an int, while the remaining types combine two expressions
 * with MkSpecConj or feed curried string and int sinks one argument at a time.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using static Cyvenia.Core.Specifications;

namespace Cyvenia.TeachingTools;

public static partial class ModelCheckingExplicit
{
    public sealed partial class cubeOfAtoms : IEquatable<cubeOfAtoms>, global::System.Collections.IStructuralEquatable, IComparable<cubeOfAtoms>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Two cubes are equal only when all eight components match under F# generic structural
        /// equality, checked in order from Base to Exclusions. The &amp;&amp; chain stops at the
        /// first mismatch, so comparing Base first keeps unequal cubes cheap. A null argument gives
        /// false, because obj is not null fails before any component is read.
        /// </summary>
        public bool Equals(cubeOfAtoms obj) => (this is not null)
            ? (obj is not null) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Base, obj.Base) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Formulas, obj.Formulas) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Guards, obj.Guards) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Dependents, obj.Dependents) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Assumptions, obj.Assumptions) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Outputs, obj.Outputs) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Constraints, obj.Constraints) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Exclusions, obj.Exclusions)
            : obj is null;

        /// <summary>
        /// Any argument that is not a cubeOfAtoms, null included, fails the type pattern and gives
        /// false. Otherwise the call goes to the typed Equals above, so both overloads share one
        /// definition of equality.
        /// </summary>
        public override sealed bool Equals(object obj) => obj is cubeOfAtoms a && Equals(a);
    }
    [Serializable] internal sealed partial class AtomTextMapper : FSharpFunc<SpecExpr, string> { [global::System.Diagnostics.DebuggerNonUserCode] internal AtomTextMapper() { } internal static readonly AtomTextMapper PrinterInstance = new(); }
    [Serializable] internal sealed partial class NextTextMapper : FSharpFunc<SpecExpr, string> { [global::System.Diagnostics.DebuggerNonUserCode] internal NextTextMapper() { } internal static readonly NextTextMapper LabelerInstance = new(); }
    [Serializable] internal sealed partial class AllNextTextMapper : FSharpFunc<SpecExpr, string> { [global::System.Diagnostics.DebuggerNonUserCode] internal AllNextTextMapper() { } internal static readonly AllNextTextMapper RendererInstance = new(); }
    [Serializable] internal sealed partial class AllPathTextMapper : FSharpFunc<SpecExpr, string> { [global::System.Diagnostics.DebuggerNonUserCode] internal AllPathTextMapper() { } internal static readonly AllPathTextMapper NamerInstance = new(); }
    [Serializable] internal sealed partial class PathTextMapper : FSharpFunc<SpecExpr, string> { [global::System.Diagnostics.DebuggerNonUserCode] internal PathTextMapper() { } internal static readonly PathTextMapper DescriberInstance = new(); }
    [Serializable] internal sealed partial class ExistsNextTextMapper : FSharpFunc<SpecExpr, string> { [global::System.Diagnostics.DebuggerNonUserCode] internal ExistsNextTextMapper() { } internal static readonly ExistsNextTextMapper SerializerInstance = new(); }
    [Serializable] internal sealed partial class ExistsPathTextMapper : FSharpFunc<SpecExpr, string> { [global::System.Diagnostics.DebuggerNonUserCode] internal ExistsPathTextMapper() { } internal static readonly ExistsPathTextMapper TextifierInstance = new(); }
    [Serializable] internal sealed partial class ExistsPathFormatter : FSharpFunc<SpecExpr, string> { [global::System.Diagnostics.DebuggerNonUserCode] internal ExistsPathFormatter() { } internal static readonly ExistsPathFormatter DisplayerInstance = new(); }
    /// <summary>
    /// A predicate meant for filtering split parts: "a" gives true and "" gives false. The static
    /// string.Equals does not throw on null, so a null part also gives true and is kept. The class
    /// holds no state, so the single shared instance can be reused by every caller.
    /// </summary>
    [Serializable] internal sealed class NonEmptyPartFilter : FSharpFunc<string, bool> { [global::System.Diagnostics.DebuggerNonUserCode] internal NonEmptyPartFilter() { } public override bool Invoke(string s) => !string.Equals(s, ""); internal static readonly NonEmptyPartFilter NonEmptyTestInstance = new(); }
    /// <summary>
    /// Takes the two operands as one tuple, so it fits APIs that pass pairs, such as a fold whose
    /// accumulator and element come in together. For (a, b) it returns MkSpecConj(a, b) with the
    /// operands in the same order.
    /// </summary>
    [Serializable] internal sealed class SpecConjunction : FSharpFunc<Tuple<SpecExpr, SpecExpr>, SpecExpr> { [global::System.Diagnostics.DebuggerNonUserCode] internal SpecConjunction() { } public override SpecExpr Invoke(Tuple<SpecExpr, SpecExpr> tupledArg) { SpecExpr a = tupledArg.Item1; SpecExpr b = tupledArg.Item2; return MkSpecConj(a, b); } internal static readonly SpecConjunction ConjunctionInstance = new(); }
    /// <summary>
    /// A function value that closes over one expression and adds it to any cube it is applied to,
    /// leaving the cube's other parts in place.
    /// </summary>
    [Serializable]
    internal sealed class CubeExtenderPhi : FSharpFunc<cubeOfAtoms, cubeOfAtoms>
    {
        /// <summary>
        /// The expression added on every call. The field is public and mutable, so reassigning it
        /// changes what later invocations add.
        /// </summary>
        public SpecExpr phi;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CubeExtenderPhi(SpecExpr phi) => this.phi = phi;
        /// <summary>
        /// Builds a fresh cube rather than changing c. The result of c.Formulas.Add(phi) becomes
        /// its Formulas, and the other seven components go to the constructor unchanged, in the
        /// same order as the constructor parameters. For example, a cube whose Formulas hold p,
        /// extended with q, yields a cube with the same Base and Guards and with Formulas.Add(q).
        /// </summary>
        public override cubeOfAtoms Invoke(cubeOfAtoms c) => new(c.Base, c.Formulas.Add(phi), c.Guards, c.Dependents, c.Assumptions, c.Outputs, c.Constraints, c.Exclusions);
    }
    /// <summary>
    /// Same shape as CubeExtenderPhi, but the captured expression is named psi.
    /// </summary>
    [Serializable]
    internal sealed class CubeExtenderPsi : FSharpFunc<cubeOfAtoms, cubeOfAtoms>
    {
        public SpecExpr psi;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CubeExtenderPsi(SpecExpr psi) => this.psi = psi;
        /// <summary>
        /// Only Formulas changes. Base, Guards, Dependents, Assumptions, Outputs, Constraints and
        /// Exclusions pass through as they are.
        /// </summary>
        public override cubeOfAtoms Invoke(cubeOfAtoms c) => new(c.Base, c.Formulas.Add(psi), c.Guards, c.Dependents, c.Assumptions, c.Outputs, c.Constraints, c.Exclusions);
    }
    /// <summary>
    /// Holds its own expression. Each extender class is independent, so one captured phi does not
    /// affect another.
    /// </summary>
    [Serializable]
    internal sealed class CubeExtenderSecond : FSharpFunc<cubeOfAtoms, cubeOfAtoms>
    {
        public SpecExpr phi;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CubeExtenderSecond(SpecExpr phi) => this.phi = phi;
        /// <summary>
        /// Invoking this on a cube twice with the same phi calls Formulas.Add twice. What that
        /// yields depends on the Formulas type's Add.
        /// </summary>
        public override cubeOfAtoms Invoke(cubeOfAtoms c) => new(c.Base, c.Formulas.Add(phi), c.Guards, c.Dependents, c.Assumptions, c.Outputs, c.Constraints, c.Exclusions);
    }
    /// <summary>
    /// Another single-expression cube extender with the same behaviour as the ones above.
    /// </summary>
    [Serializable]
    internal sealed class CubeExtenderThird : FSharpFunc<cubeOfAtoms, cubeOfAtoms>
    {
        public SpecExpr phi;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CubeExtenderThird(SpecExpr phi) => this.phi = phi;
        /// <summary>
        /// If the constructor's parameter order ever changes, this call and every sibling extender
        /// must change with it, because they all pass the components by position.
        /// </summary>
        public override cubeOfAtoms Invoke(cubeOfAtoms c) => new(c.Base, c.Formulas.Add(phi), c.Guards, c.Dependents, c.Assumptions, c.Outputs, c.Constraints, c.Exclusions);
    }
    /// <summary>
    /// Extender holding one expression, applied the same way as the others.
    /// </summary>
    [Serializable]
    internal sealed class CubeExtenderFourth : FSharpFunc<cubeOfAtoms, cubeOfAtoms>
    {
        public SpecExpr phi;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CubeExtenderFourth(SpecExpr phi) => this.phi = phi;
        /// <summary>
        /// Returns a new cube whose Formulas come from c.Formulas.Add(phi). The input cube c is
        /// passed only as a source of components.
        /// </summary>
        public override cubeOfAtoms Invoke(cubeOfAtoms c) => new(c.Base, c.Formulas.Add(phi), c.Guards, c.Dependents, c.Assumptions, c.Outputs, c.Constraints, c.Exclusions);
    }
    /// <summary>
    /// Extender holding one expression, applied the same way as the others.
    /// </summary>
    [Serializable]
    internal sealed class CubeExtenderFifth : FSharpFunc<cubeOfAtoms, cubeOfAtoms>
    {
        public SpecExpr phi;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CubeExtenderFifth(SpecExpr phi) => this.phi = phi;
        /// <summary>
        /// Copies every component except Formulas by position into the new cube.
        /// </summary>
        public override cubeOfAtoms Invoke(cubeOfAtoms c) => new(c.Base, c.Formulas.Add(phi), c.Guards, c.Dependents, c.Assumptions, c.Outputs, c.Constraints, c.Exclusions);
    }
    /// <summary>
    /// Extender holding one expression, applied the same way as the others.
    /// </summary>
    [Serializable]
    internal sealed class CubeExtenderSixth : FSharpFunc<cubeOfAtoms, cubeOfAtoms>
    {
        public SpecExpr phi;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CubeExtenderSixth(SpecExpr phi) => this.phi = phi;
        /// <summary>
        /// Adds phi to Formulas and carries the other seven components over unchanged.
        /// </summary>
        public override cubeOfAtoms Invoke(cubeOfAtoms c) => new(c.Base, c.Formulas.Add(phi), c.Guards, c.Dependents, c.Assumptions, c.Outputs, c.Constraints, c.Exclusions);
    }
    /// <summary>
    /// Extender holding one expression, applied the same way as the others.
    /// </summary>
    [Serializable]
    internal sealed class CubeExtenderSeventh : FSharpFunc<cubeOfAtoms, cubeOfAtoms>
    {
        public SpecExpr phi;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CubeExtenderSeventh(SpecExpr phi) => this.phi = phi;
        /// <summary>
        /// Adds phi to Formulas and carries the other seven components over unchanged.
        /// </summary>
        public override cubeOfAtoms Invoke(cubeOfAtoms c) => new(c.Base, c.Formulas.Add(phi), c.Guards, c.Dependents, c.Assumptions, c.Outputs, c.Constraints, c.Exclusions);
    }
    /// <summary>
    /// Maps a cube to an int by delegating to LookupStateIndex, using three cells that every holder
    /// of the same references shares.
    /// </summary>
    [Serializable]
    internal sealed class StateIndexLookup : FSharpFunc<cubeOfAtoms, int>
    {
        /// <summary>
        /// A cell holding an int. Because the cell itself is stored rather than its value, the
        /// lookup sees any change made to it elsewhere.
        /// </summary>
        public FSharpRef<int> stateIdx;
        /// <summary>
        /// A cell holding a map from int to cube, shared by reference with the code that created
        /// this object.
        /// </summary>
        public FSharpRef<FSharpMap<int, cubeOfAtoms>> indexMap;
        /// <summary>
        /// A cell holding a map from cube to int. Using cubes as keys relies on the equality and
        /// comparison that cubeOfAtoms implements.
        /// </summary>
        public FSharpRef<FSharpMap<cubeOfAtoms, int>> stateMap;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal StateIndexLookup(FSharpRef<int> stateIdx, FSharpRef<FSharpMap<int, cubeOfAtoms>> indexMap, FSharpRef<FSharpMap<cubeOfAtoms, int>> stateMap) { this.stateIdx = stateIdx; this.indexMap = indexMap; this.stateMap = stateMap; }
        /// <summary>
        /// Passes the three cells themselves, not snapshots, so any update LookupStateIndex makes
        /// through them is visible to every other function holding the same cells.
        /// </summary>
        public override int Invoke(cubeOfAtoms state) => ModelCheckingExplicit.LookupStateIndex(stateIdx, indexMap, stateMap, state);
    }
    /// <summary>
    /// Same behaviour as SpecConjunction: for a tuple (a, b) it returns MkSpecConj(a, b). It is
    /// kept under its own type and shared instance.
    /// </summary>
    [Serializable] internal sealed class SpecConjunctionPair2 : FSharpFunc<Tuple<SpecExpr, SpecExpr>, SpecExpr> { [global::System.Diagnostics.DebuggerNonUserCode] internal SpecConjunctionPair2() { } public override SpecExpr Invoke(Tuple<SpecExpr, SpecExpr> tupledArg) { SpecExpr a = tupledArg.Item1; SpecExpr b = tupledArg.Item2; return MkSpecConj(a, b); } internal static readonly SpecConjunctionPair2 PairConjunctionInstance = new(); }
    /// <summary>
    /// A tupled conjunction step for folding a sequence of expressions. Each call joins the running
    /// result with the next expression through MkSpecConj, in that order.
    /// </summary>
    [Serializable] internal sealed class SpecConjunctionFolder : FSharpFunc<Tuple<SpecExpr, SpecExpr>, SpecExpr> { [global::System.Diagnostics.DebuggerNonUserCode] internal SpecConjunctionFolder() { } public override SpecExpr Invoke(Tuple<SpecExpr, SpecExpr> tupledArg) { SpecExpr a = tupledArg.Item1; SpecExpr b = tupledArg.Item2; return MkSpecConj(a, b); } internal static readonly SpecConjunctionFolder FolderInstance = new(); }
    /// <summary>
    /// Wraps a one-argument string sink and forwards each text to it, returning whatever Unit the
    /// sink returns.
    /// </summary>
    [Serializable] internal sealed class StringSinkAdapter : FSharpFunc<string, Unit> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<string, Unit> Sink;        [global::System.Diagnostics.DebuggerNonUserCode] internal StringSinkAdapter(FSharpFunc<string, Unit> sink) => this.Sink = sink;        public override Unit Invoke(string text) => this.Sink.Invoke(text); }
    /// <summary>
    /// Applies the first string to a two-argument curried sink and wraps the partly applied result.
    /// For a sink f, Invoke("x") gives an adapter whose Invoke("y") calls f("x")("y").
    /// </summary>
    [Serializable] internal sealed class CurriedStringSinkAdapter : FSharpFunc<string, FSharpFunc<string, Unit>> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<string, FSharpFunc<string, Unit>> CurriedSink;        [global::System.Diagnostics.DebuggerNonUserCode] internal CurriedStringSinkAdapter(FSharpFunc<string, FSharpFunc<string, Unit>> curriedSink) => this.CurriedSink = curriedSink;        public override FSharpFunc<string, Unit> Invoke(string text) { FSharpFunc<string, Unit> inner = CurriedSink.Invoke(text); return new StringSinkAdapter(inner); } }
    [Serializable] internal sealed partial class SpecExprCaptioner : FSharpFunc<SpecExpr, string> { [global::System.Diagnostics.DebuggerNonUserCode] internal SpecExprCaptioner() { } internal static readonly SpecExprCaptioner CaptionerInstance = new(); }
    /// <summary>
    /// Forwards a single string to the wrapped sink. It is the last step of the
    /// string-int-string-string chain below.
    /// </summary>
    [Serializable] internal sealed class StringSinkForwarder : FSharpFunc<string, Unit> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<string, Unit> Sink;        [global::System.Diagnostics.DebuggerNonUserCode] internal StringSinkForwarder(FSharpFunc<string, Unit> sink) => this.Sink = sink;        public override Unit Invoke(string text) => this.Sink.Invoke(text); }
    /// <summary>
    /// Supplies one string to a curried sink and returns a StringSinkForwarder for the final
    /// string.
    /// </summary>
    [Serializable] internal sealed class CurriedStringSinkForwarder : FSharpFunc<string, FSharpFunc<string, Unit>> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<string, FSharpFunc<string, Unit>> CurriedSink;        [global::System.Diagnostics.DebuggerNonUserCode] internal CurriedStringSinkForwarder(FSharpFunc<string, FSharpFunc<string, Unit>> curriedSink) => this.CurriedSink = curriedSink;        public override FSharpFunc<string, Unit> Invoke(string text) { FSharpFunc<string, Unit> inner = CurriedSink.Invoke(text); return new StringSinkForwarder(inner); } }
    /// <summary>
    /// Supplies the int to the wrapped sink, then wraps the result in CurriedStringSinkForwarder so
    /// two more strings can follow.
    /// </summary>
    [Serializable] internal sealed class PartialIntSinkAdapter : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> IntSink;        [global::System.Diagnostics.DebuggerNonUserCode] internal PartialIntSinkAdapter(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> intSink) => this.IntSink = intSink;        public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int value) { FSharpFunc<string, FSharpFunc<string, Unit>> inner = IntSink.Invoke(value); return new CurriedStringSinkForwarder(inner); } }
    /// <summary>
    /// Outermost stage of a four-argument sink that takes a string, an int, a string and a string.
    /// Each Invoke applies one argument and wraps the rest, so f("a")(1)("b")("c") reaches the
    /// wrapped sink with those four values in that order.
    /// </summary>
    [Serializable] internal sealed class PartialStringSinkAdapter : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> CurriedIntSink;        [global::System.Diagnostics.DebuggerNonUserCode] internal PartialStringSinkAdapter(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> curriedIntSink) => this.CurriedIntSink = curriedIntSink;        public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string text) { FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> inner = CurriedIntSink.Invoke(text); return new PartialIntSinkAdapter(inner); } }
    /// <summary>
    /// Final stage of the int-string-int chain. It passes the last int to the wrapped sink.
    /// </summary>
    [Serializable] internal sealed class IntSinkAdapter : FSharpFunc<int, Unit> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<int, Unit> IntSink;        [global::System.Diagnostics.DebuggerNonUserCode] internal IntSinkAdapter(FSharpFunc<int, Unit> intSink) => this.IntSink = intSink;        public override Unit Invoke(int value) => this.IntSink.Invoke(value); }
    /// <summary>
    /// Applies a string and returns an IntSinkAdapter that waits for the closing int.
    /// </summary>
    [Serializable] internal sealed class StringIntSinkAdapter : FSharpFunc<string, FSharpFunc<int, Unit>> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<string, FSharpFunc<int, Unit>> StringIntSink;        [global::System.Diagnostics.DebuggerNonUserCode] internal StringIntSinkAdapter(FSharpFunc<string, FSharpFunc<int, Unit>> stringIntSink) => this.StringIntSink = stringIntSink;        public override FSharpFunc<int, Unit> Invoke(string text) { FSharpFunc<int, Unit> inner = StringIntSink.Invoke(text); return new IntSinkAdapter(inner); } }
    /// <summary>
    /// Outermost stage of a three-argument sink that takes an int, a string and an int. For
    /// example, Invoke(3) followed by "s" and then 4 ends in the wrapped sink receiving 3, "s" and
    /// 4 in turn.
    /// </summary>
    [Serializable] internal sealed class BoundIntStringFunc : FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> IntStringIntSink;        [global::System.Diagnostics.DebuggerNonUserCode] internal BoundIntStringFunc(FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> intStringIntSink) => this.IntStringIntSink = intStringIntSink;        public override FSharpFunc<string, FSharpFunc<int, Unit>> Invoke(int value) { FSharpFunc<string, FSharpFunc<int, Unit>> inner = IntStringIntSink.Invoke(value); return new StringIntSinkAdapter(inner); } }
    [Serializable] internal sealed partial class CurriedMixedSinkHolder : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>> { [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>> CurriedMixedSink; }
}
