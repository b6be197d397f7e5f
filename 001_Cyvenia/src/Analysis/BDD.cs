/*
 * Provides F# function objects for the BDD code as C# classes, so F# code can pass them wherever a
 * function value is expected. A generic type function yields a per-type closure that sends an
 * (int, a) pair through BDD.IndexPairToVarPair. Several closures each capture one BoolExpr and add
 * it to an immutable F# set. Others wrap BDD.BoolExpr2Bdd and a checked integer negation. Classes
 * without state are shared through static Instance fields.
 */
namespace Cyvenia.Analysis;

public static partial class BDD {
    [System.Serializable]
    internal sealed class BddTypeFunc : Microsoft.FSharp.Core.FSharpTypeFunc {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BddTypeFunc() {
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override object Specialize<a>() {
            // Each specialization wraps BDD.IndexPairToVarPair at type a; the shared Instance is passed as the
            // parent.
            return new NodeLookupFunc<a>(this);
        }

        /// <summary>
        /// The class holds no per-call state, so this one object can serve every caller.
        /// </summary>
        internal static readonly BddTypeFunc Instance = new BddTypeFunc();
    }

    [System.Serializable]
    internal sealed class NodeLookupFunc<a> : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<int, a>, System.Tuple<Cyvenia.Core.Expressions.BoolExpr, a>> {
        public BddTypeFunc TypeFunc;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal NodeLookupFunc(BddTypeFunc typeFunc) {
            TypeFunc = typeFunc;
        }

        public override System.Tuple<Cyvenia.Core.Expressions.BoolExpr, a> Invoke(System.Tuple<int, a> tupledArg) {
            return BDD.IndexPairToVarPair<a>(tupledArg);
        }
    }

    [System.Serializable]
    internal sealed class BoolExprSetAdder : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>, Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>> {
        public Cyvenia.Core.Expressions.BoolExpr Expr;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BoolExprSetAdder(Cyvenia.Core.Expressions.BoolExpr expr) {
            Expr = expr;
        }

        public override Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr> Invoke(Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr> @set) {
            return @set.Add(Expr);
        }
    }

    [System.Serializable]
    internal sealed class BoolExprSetAppender : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>, Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>> {
        public Cyvenia.Core.Expressions.BoolExpr Expr;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BoolExprSetAppender(Cyvenia.Core.Expressions.BoolExpr expr) {
            Expr = expr;
        }

        public override Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr> Invoke(Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr> @set) {
            return @set.Add(Expr);
        }
    }

    [System.Serializable]
    internal sealed class BoolExprSetInserter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>, Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>> {
        public Cyvenia.Core.Expressions.BoolExpr Expr;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BoolExprSetInserter(Cyvenia.Core.Expressions.BoolExpr expr) {
            Expr = expr;
        }

        public override Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr> Invoke(Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr> @set) {
            return @set.Add(Expr);
        }
    }

    [System.Serializable]
    internal sealed class BoolExprSetExtender : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>, Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>> {
        public Cyvenia.Core.Expressions.BoolExpr Expr;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BoolExprSetExtender(Cyvenia.Core.Expressions.BoolExpr expr) {
            Expr = expr;
        }

        public override Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr> Invoke(Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr> @set) {
            return @set.Add(Expr);
        }
    }

    [System.Serializable]
    internal sealed class BoolExprToBddFunc : Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, int> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BoolExprToBddFunc() {
        }

        public override int Invoke(Cyvenia.Core.Expressions.BoolExpr e) {
            return BDD.BoolExpr2Bdd(e);
        }

        internal static readonly BoolExprToBddFunc Instance = new BoolExprToBddFunc();
    }

    [System.Serializable]
    internal sealed class IntNegateFunc : Microsoft.FSharp.Core.FSharpFunc<int, int> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal IntNegateFunc() {
        }

        public override int Invoke(int x) {
            // Negation runs in a checked context. Invoke(5) gives -5, but Invoke(int.MinValue)
            // throws OverflowException instead of wrapping back to int.MinValue.
            return checked(-x);
        }

        internal static readonly IntNegateFunc Instance = new IntNegateFunc();
    }
}
