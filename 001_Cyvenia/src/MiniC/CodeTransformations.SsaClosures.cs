/*
 * A set of curried function objects that split a five-argument operation into one-argument steps:
 * a set of name/type pairs, an ExprC, then three string-to-ExprC maps, ending in a pair of a map
 * and a Statement. DeclarationSetTransformer and DeclarationSetTransformerAlt start the chains by
 * handing three shared ref cells and the set to CreateDeclarationWriter. Each later class stores
 * the function returned by the previous step, applies it to its own argument at once, and wraps
 * the result in the class for the next step. Callers must supply the arguments in order: set,
 * expression, first map, second map, third map.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using static Cyvenia.MiniC.Types;

namespace Cyvenia.MiniC;

public static partial class CodeTransformations
{
    internal sealed partial class PartialApplyMapSecond : FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>
    {
        /// <summary>
        /// Keeps the three-map function so that each supplied map moves the chain one step further.
        /// </summary>
        [DebuggerNonUserCode]
        internal PartialApplyMapSecond(FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> clo2)
        {
            // The field is declared outside this part of the class. Only this assignment and the
            // use in Invoke appear here.
            this.InnerFunction = clo2;
        }

        /// <summary>
        /// Takes the first of the three maps. The result is a TwoStepRewriter, which holds the
        /// function still waiting for the second and third maps.
        /// </summary>
        public override FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> Invoke(FSharpMap<string, ExprC> arg20)
        {
            // The stored function runs now with this map, so anything it does on receiving its
            // first map happens at this step, not when the final map arrives.
            FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> clo = InnerFunction.Invoke(arg20);
            return new TwoStepRewriter(clo);
        }
    }

    /// <summary>
    /// Second link of the first chain, built by DeclarationSetTransformer. It receives the ExprC
    /// and passes the function awaiting the maps to PartialApplyMapSecond.
    /// </summary>
    [Serializable]
    internal sealed class PartialApplyExprFirst : FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>> WrappedFunction;

        [DebuggerNonUserCode]
        internal PartialApplyExprFirst(FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>> clo1)
        {
            this.WrappedFunction = clo1;
        }

        /// <summary>
        /// Applies the wrapped function to the expression straight away and returns a step that
        /// expects the first of the three maps.
        /// </summary>
        public override FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> Invoke(ExprC arg10)
        {
            FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> clo = WrappedFunction.Invoke(arg10);
            return new PartialApplyMapSecond(clo);
        }
    }

    /// <summary>
    /// Entry point of the first chain, holding ref cells that every function built from it shares.
    /// The full call order is Invoke(set).Invoke(expr).Invoke(m1).Invoke(m2).Invoke(m3), which
    /// yields a tuple of a map and a Statement.
    /// </summary>
    [Serializable]
    internal sealed class DeclarationSetTransformer : FSharpFunc<FSharpSet<Tuple<string, TypeC>>, FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>>>
    {
        /// <summary>
        /// The cell itself is stored, not its int value, so a change written through it by one
        /// caller is seen by all holders of the same cell.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<int> abbrvVarIdx;

        /// <summary>
        /// Shared ref cell holding a map from names to TypeC. Each function this object creates
        /// reads and writes the same cell.
        /// </summary>
        public FSharpRef<FSharpMap<string, TypeC>> allDeclarations;

        /// <summary>
        /// Shared ref cell holding a list of name/type pairs. Like the other two cells, it is
        /// passed on as a reference and not copied.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<FSharpList<Tuple<string, TypeC>>> newDeclarations;

        [DebuggerNonUserCode]
        internal DeclarationSetTransformer(FSharpRef<int> abbrvVarIdx, FSharpRef<FSharpMap<string, TypeC>> allDeclarations, FSharpRef<FSharpList<Tuple<string, TypeC>>> newDeclarations)
        {
            this.abbrvVarIdx = abbrvVarIdx;
            this.allDeclarations = allDeclarations;
            this.newDeclarations = newDeclarations;
        }

        /// <summary>
        /// CreateDeclarationWriter is called each time a set is supplied, so two sets produce two
        /// independent writers that still share all three cells.
        /// </summary>
        public override FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>> Invoke(FSharpSet<Tuple<string, TypeC>> arg00)
        {
            FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>> _arg = CodeTransformations.CreateDeclarationWriter(abbrvVarIdx, allDeclarations, newDeclarations, arg00);
            return new PartialApplyExprFirst(_arg);
        }
    }

    /// <summary>
    /// Last link of the chain that runs through PartialApplyMapThird. It only forwards to the
    /// stored function, so the result for the final map m is exactly WrappedFunction.Invoke(m).
    /// </summary>
    [Serializable]
    internal sealed class MapToStmtResult : FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> WrappedFunction;

        [DebuggerNonUserCode]
        internal MapToStmtResult(FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> clo4)
        {
            this.WrappedFunction = clo4;
        }

        /// <summary>
        /// Invoking this with the third map completes the chain and returns the tuple of a map and
        /// a Statement.
        /// </summary>
        public override Tuple<FSharpMap<string, ExprC>, Statement> Invoke(FSharpMap<string, ExprC> arg40)
        {
            return WrappedFunction.Invoke(arg40);
        }
    }

    /// <summary>
    /// Holds the function that still needs the second and third maps, reached from
    /// PartialApplyMapSecondAlt.
    /// </summary>
    [Serializable]
    internal sealed class PartialApplyMapThird : FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> WrappedFunction;

        [DebuggerNonUserCode]
        internal PartialApplyMapThird(FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> clo3)
        {
            this.WrappedFunction = clo3;
        }

        /// <summary>
        /// Applies the second map now and wraps the remaining one-map function in MapToStmtResult.
        /// </summary>
        public override FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> Invoke(FSharpMap<string, ExprC> arg30)
        {
            FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> clo = WrappedFunction.Invoke(arg30);
            return new MapToStmtResult(clo);
        }
    }

    /// <summary>
    /// Takes the first map in the Alt chain. Unlike PartialApplyMapSecond, it hands the result to
    /// PartialApplyMapThird rather than to TwoStepRewriter.
    /// </summary>
    [Serializable]
    internal sealed class PartialApplyMapSecondAlt : FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> WrappedFunction;

        [DebuggerNonUserCode]
        internal PartialApplyMapSecondAlt(FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> clo2)
        {
            this.WrappedFunction = clo2;
        }

        /// <summary>
        /// The wrapped function is applied to the first map here, and PartialApplyMapThird receives
        /// the function awaiting the second map.
        /// </summary>
        public override FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> Invoke(FSharpMap<string, ExprC> arg20)
        {
            FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> clo = WrappedFunction.Invoke(arg20);
            return new PartialApplyMapThird(clo);
        }
    }

    /// <summary>
    /// Second link of the Alt chain, holding the function that CreateDeclarationWriter returned for
    /// the set.
    /// </summary>
    [Serializable]
    internal sealed class PartialApplyExprFirstAlt : FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>> WrappedFunction;

        [DebuggerNonUserCode]
        internal PartialApplyExprFirstAlt(FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>> clo1)
        {
            this.WrappedFunction = clo1;
        }

        /// <summary>
        /// Applies the expression and returns PartialApplyMapSecondAlt, which expects the first
        /// map.
        /// </summary>
        public override FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> Invoke(ExprC arg10)
        {
            FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> clo = WrappedFunction.Invoke(arg10);
            return new PartialApplyMapSecondAlt(clo);
        }
    }

    /// <summary>
    /// Same construction as DeclarationSetTransformer, with the same three shared cells and the
    /// same CreateDeclarationWriter call. The difference is that the steps after the expression go
    /// through the Alt classes.
    /// </summary>
    [Serializable]
    internal sealed class DeclarationSetTransformerAlt : FSharpFunc<FSharpSet<Tuple<string, TypeC>>, FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<int> abbrvVarIdx;

        public FSharpRef<FSharpMap<string, TypeC>> allDeclarations;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<FSharpList<Tuple<string, TypeC>>> newDeclarations;

        [DebuggerNonUserCode]
        internal DeclarationSetTransformerAlt(FSharpRef<int> abbrvVarIdx, FSharpRef<FSharpMap<string, TypeC>> allDeclarations, FSharpRef<FSharpList<Tuple<string, TypeC>>> newDeclarations)
        {
            this.abbrvVarIdx = abbrvVarIdx;
            this.allDeclarations = allDeclarations;
            this.newDeclarations = newDeclarations;
        }

        /// <summary>
        /// A new writer is created for this set with the current cell references, and
        /// PartialApplyExprFirstAlt then waits for the expression.
        /// </summary>
        public override FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>> Invoke(FSharpSet<Tuple<string, TypeC>> arg00)
        {
            FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>> _arg = CodeTransformations.CreateDeclarationWriter(abbrvVarIdx, allDeclarations, newDeclarations, arg00);
            return new PartialApplyExprFirstAlt(_arg);
        }
    }

    /// <summary>
    /// Final forwarding step used after PartialApplyMapThirdAlt. It returns the tuple from the
    /// stored function unchanged.
    /// </summary>
    [Serializable]
    internal sealed class MapToStmtResultAlt : FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> WrappedFunction;

        [DebuggerNonUserCode]
        internal MapToStmtResultAlt(FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> clo4)
        {
            this.WrappedFunction = clo4;
        }

        public override Tuple<FSharpMap<string, ExprC>, Statement> Invoke(FSharpMap<string, ExprC> arg40)
        {
            return WrappedFunction.Invoke(arg40);
        }
    }

    /// <summary>
    /// Holds the function awaiting the second and third maps in the chain that starts from
    /// PartialApplyMapSecondLast.
    /// </summary>
    [Serializable]
    internal sealed class PartialApplyMapThirdAlt : FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> WrappedFunction;

        [DebuggerNonUserCode]
        internal PartialApplyMapThirdAlt(FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> clo3)
        {
            this.WrappedFunction = clo3;
        }

        /// <summary>
        /// Applies the second map at once and leaves MapToStmtResultAlt to take the third.
        /// </summary>
        public override FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> Invoke(FSharpMap<string, ExprC> arg30)
        {
            FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> clo = WrappedFunction.Invoke(arg30);
            return new MapToStmtResultAlt(clo);
        }
    }

    /// <summary>
    /// Starts a chain at the first of the three maps rather than at a declaration set, for a
    /// function already given its set and expression. The steps then go through
    /// PartialApplyMapThirdAlt and MapToStmtResultAlt.
    /// </summary>
    [Serializable]
    internal sealed class PartialApplyMapSecondLast : FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> WrappedFunction;

        [DebuggerNonUserCode]
        internal PartialApplyMapSecondLast(FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> clo2)
        {
            this.WrappedFunction = clo2;
        }

        /// <summary>
        /// Applying maps m1, m2 and m3 in turn gives
        /// WrappedFunction.Invoke(m1).Invoke(m2).Invoke(m3), with each call made as soon as its map
        /// is supplied.
        /// </summary>
        public override FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> Invoke(FSharpMap<string, ExprC> arg20)
        {
            FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> clo = WrappedFunction.Invoke(arg20);
            return new PartialApplyMapThirdAlt(clo);
        }
    }
}
