/*
 * Wraps the explicit CTL model checker's routines as F# function objects so they can be passed to
 * and applied from F# code. Curried wrappers take one argument at a time: each Invoke forwards the
 * argument to the wrapped function and wraps the partial result again, so the later arguments pass
 * through further wrappers. A shared factory turns a string into an atomic specification over a
 * boolean variable. The two writer classes hold a model's transition relation, initial states and
 * per-state labelling, and hand them, along with a StreamWriter, to the structure-writing routines
 * once invoked.
 */
using System;
using System.Diagnostics;
using System.IO;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;
using static Cyvenia.Core.Names;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    /// <summary>
    ///Functions and definitions that are related with CTL model checking
    /// </summary>
    public static partial class ModelCheckingExplicit
    {
        internal sealed partial class CurriedMixedSinkHolder : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>>
        {
            [DebuggerNonUserCode]
            internal CurriedMixedSinkHolder(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>> curriedMixedSink)
            {
                this.CurriedMixedSink = curriedMixedSink;
            }

            /// <summary>
            /// Applies only the first (string) argument to the wrapped four-argument function and
            /// wraps the remaining three-argument function in BoundIntStringFunc, which then
            /// receives the int argument.
            /// </summary>
            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> Invoke(string
                text)
            {
                var rest = CurriedMixedSink.Invoke(text);
                return new ModelCheckingExplicit.BoundIntStringFunc(rest);
            }
        }
        [Serializable]
        internal sealed class BoolAtomFactory : FSharpFunc<string, SpecExpr>
        {
            /// <summary>
            /// The factory keeps no state, so this one shared instance serves every call.
            /// </summary>
            internal static readonly ModelCheckingExplicit.BoolAtomFactory Instance= new ModelCheckingExplicit.BoolAtomFactory();

            [DebuggerNonUserCode]
            internal BoolAtomFactory()
            {
            }

            public override SpecExpr Invoke(string s)
            {
                // Builds the atom from the inside out: the string goes through Names.InsertName,
                // the result becomes a basic qualified name, that name becomes a boolean variable,
                // and the variable becomes an atomic SpecExpr.
                return SpecExpr.NewAtom(BoolExpr.NewBoolVar(QName.NewBasicName(Names.InsertName(s))));
            }
        }
        [Serializable]
        internal sealed class ModelStateWriter : FSharpFunc<StreamWriter, Unit>
        {
            /// <summary>
            /// Flag passed unchanged to WriteModelStructure as its first argument; this class does
            /// not read it.
            /// </summary>
            public bool onlyProp;

            /// <summary>
            /// Transition relation as a set of (source, target) state-index pairs.
            /// </summary>
            public FSharpSet<Tuple<int, int>> transRel;

            public FSharpSet<int> initStates;

            /// <summary>
            /// Maps each state index to its cubeOfAtoms labelling.
            /// </summary>
            public FSharpMap<int, ModelCheckingExplicit.cubeOfAtoms> iMap;

            [DebuggerNonUserCode]
            internal ModelStateWriter(bool onlyProp, FSharpSet<Tuple<int, int>> transRel, FSharpSet<int> initStates,
                   FSharpMap<int, ModelCheckingExplicit.cubeOfAtoms> iMap)
            {
                this.onlyProp = onlyProp;
                this.transRel = transRel;
                this.initStates = initStates;
                this.iMap = iMap;
            }

            public override Unit Invoke(StreamWriter writer)
            {
                // The writer comes last in this call, after the four captured values.
                ModelCheckingExplicit.WriteModelStructure(this.onlyProp, this.transRel, this.initStates, this.iMap, writer);
                // The F# unit value is represented as null in .NET, so null is the correct return
                // for a Unit-returning function.
                return null;
            }
        }
        [Serializable]
        internal sealed class SpecExprAction : FSharpFunc<SpecExpr, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<SpecExpr, Unit> Inner;

            [DebuggerNonUserCode]
            internal SpecExprAction(FSharpFunc<SpecExpr, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(SpecExpr spec)
            {
                // Forwards the argument to the wrapped function and returns its unit result
                // unchanged.
                var result = Inner.Invoke(spec);
                return result;
            }
        }
        [Serializable]
        internal sealed class SpecExprPairFunc : FSharpFunc<SpecExpr, FSharpFunc<SpecExpr, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<SpecExpr, FSharpFunc<SpecExpr, Unit>> Inner;

            [DebuggerNonUserCode]
            internal SpecExprPairFunc(FSharpFunc<SpecExpr, FSharpFunc<SpecExpr, Unit>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<SpecExpr, Unit> Invoke(SpecExpr spec)
            {
                // Partial application: feeds the first SpecExpr to the wrapped function and wraps
                // the remaining one-argument function in SpecExprAction for the second SpecExpr.
                var rest = Inner.Invoke(spec);
                return new ModelCheckingExplicit.SpecExprAction(rest);
            }
        }
        [Serializable]
        internal sealed class SpecExprHandler : FSharpFunc<SpecExpr, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<SpecExpr, Unit> Inner;

            [DebuggerNonUserCode]
            internal SpecExprHandler(FSharpFunc<SpecExpr, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(SpecExpr spec)
            {
                var result= Inner.Invoke(spec);
                return result;
            }
        }
        [Serializable]
        internal sealed class SpecExprPairHandler : FSharpFunc<SpecExpr, FSharpFunc<SpecExpr, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<SpecExpr, FSharpFunc<SpecExpr, Unit>> Inner;

            [DebuggerNonUserCode]
            internal SpecExprPairHandler(FSharpFunc<SpecExpr, FSharpFunc<SpecExpr, Unit>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<SpecExpr, Unit> Invoke(SpecExpr spec)
            {
                // Same currying step as SpecExprPairFunc, but the remainder is wrapped in
                // SpecExprHandler instead.
                var rest = Inner.Invoke(spec);
                return new ModelCheckingExplicit.SpecExprHandler(rest);
            }
        }
        [Serializable]
        internal sealed class PreStructureWriter : FSharpFunc<StreamWriter, Unit>
        {
            public FSharpSet<Tuple<int, int>> transRel;

            public FSharpSet<int> initialStates;

            /// <summary>
            /// Maps each state index to its set of specification expressions.
            /// </summary>
            public FSharpMap<int, FSharpSet<SpecExpr>> indexMap;

            [DebuggerNonUserCode]
            internal PreStructureWriter(FSharpSet<Tuple<int, int>> transRel, FSharpSet<int> initialStates,
                   FSharpMap<int, FSharpSet<SpecExpr>> indexMap)
            {
                this.transRel = transRel;
                this.initialStates = initialStates;
                this.indexMap = indexMap;
            }

            public override Unit Invoke(StreamWriter writer)
            {
                // PreStructure2DotNew takes its arguments in a different order from the fields:
                // the writer first, then the literal "s", then the index map, the initial states
                // and the transition relation.
                ModelCheckingExplicit.PreStructure2DotNew(writer, "s", this.indexMap, this.initialStates,
                                                          this.transRel);
                return null;
            }
        }
    }
}
