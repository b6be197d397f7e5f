/*
 * Holds the shared, process-wide state for building BDDs: constant false and true nodes,
 * expression lookup tables, the node table, a unique table keyed by integer triples, an apply
 * cache keyed by algorithm and operand list, and node id allocation with its limits. Every field
 * is static, so all code using these tables reads and changes the same instances.
 */
namespace App.Configuration;

internal static class BddCaches
{
    internal static readonly Cyvenia.Analysis.BDD.BddNode FalseNode = new Cyvenia.Analysis.BDD.BddNode(0, 0, 0, null);
    internal static readonly Cyvenia.Analysis.BDD.BddNode TrueNode = new Cyvenia.Analysis.BDD.BddNode(1, 0, 0, null);
    internal static Cyvenia.Core.Expressions.BoolExpr[] Exprs = [];
    internal static Microsoft.FSharp.Collections.FSharpMap<Cyvenia.Core.Expressions.BoolExpr, int> ExprIndices = Microsoft.FSharp.Collections.MapModule.Empty<Cyvenia.Core.Expressions.BoolExpr, int>();
    internal static Microsoft.FSharp.Core.FSharpOption<int>[] CachedIndices = [];
    internal static Cyvenia.Analysis.BDD.BddNode[] NodeTable = [];
    internal static readonly System.Collections.Generic.Dictionary<System.Tuple<int, int, int>, int> UniqueTable = new System.Collections.Generic.Dictionary<System.Tuple<int, int, int>, int>();
    internal static readonly System.Collections.Generic.Dictionary<System.Tuple<Cyvenia.Analysis.BDD.BddAlgorithm, Microsoft.FSharp.Collections.FSharpList<int>>, int> ApplyCache = new System.Collections.Generic.Dictionary<System.Tuple<Cyvenia.Analysis.BDD.BddAlgorithm, Microsoft.FSharp.Collections.FSharpList<int>>, int>();
    /// <summary>
    /// Starts at 2, after the 0 and 1 passed as first arguments to FalseNode and TrueNode.
    /// </summary>
    internal static int NextNodeId = 2;
    internal static Microsoft.FSharp.Collections.FSharpSet<int> FreeIds = Microsoft.FSharp.Collections.SetModule.Empty<int>();
    internal static int MaxNodes = 1000000;
    /// <summary>
    /// This field has no initializer, so it starts at 0.
    /// </summary>
    internal static int CacheLimit;
}
