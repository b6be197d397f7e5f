/*
 * Serves a propositional-logic minimization page. LogicMinimizationTool writes a CSS block to
 * standard output and reads the method, variable order, formula and care set from a query
 * collection. It parses them, runs LogicMin.QuineMcCluskeyMinimalDNF once, and hands its five
 * results to a printer chosen by the method string. NodeClass is a tagged value whose three cases
 * are shared instances told apart only by an integer tag. BddCallExpr is an abstract tagged base
 * whose three cases are built by static factories and ordered first by case, then by
 * PropLogic.CompareBddCallExprs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using static Cyvenia.Core.Expressions;
using Cyvenia.Quartz;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Analysis;

namespace Cyvenia.TeachingTools
{
    public static partial class PropLogic
    {
        /// <summary>
        /// Entry point for the minimization page: all four keys Method, VarOrder, Formula and
        /// CareSet must be present, because NameValueCollection.Get returns null for an absent key
        /// and the Trim calls below would then throw. Output goes to Console.Out, so the caller
        /// decides where the HTML ends up.
        /// </summary>
        public static void LogicMinimizationTool(NameValueCollection qscoll)
        {
            // The style block is written before any parsing, so it appears in the output even when
            // a later parse or minimization step throws.
            Console.Out.Write("<style>\n");
            Console.Out.Write("table, th, td {\n");
            Console.Out.Write("    border: 1px solid black;\n");
            Console.Out.Write("    border-collapse: collapse;\n");
            Console.Out.Write("}\n");
            Console.Out.Write("th, td {\n");
            Console.Out.Write("    padding: 5px;\n");
            Console.Out.Write("}\n");
            Console.Out.Write("th {\n");
            Console.Out.Write("    color: blue;\n");
            Console.Out.Write("    background-color: #ffd480;\n");
            Console.Out.Write("}\n");
            Console.Out.Write("</style>\n");

            // Whitespace is trimmed so that a value such as " KV Diagrams " still matches the
            // exact, case-sensitive comparisons further down.
            string method = qscoll.Get("Method").Trim();
            string varOrder = qscoll.Get("VarOrder").Trim();
            string formula = qscoll.Get("Formula").Trim();
            string careSet = qscoll.Get("CareSet").Trim();

            // Variable names may be separated by semicolons, commas, spaces or line breaks, and
            // RemoveEmptyEntries drops the gaps between runs of separators: "a, b;;c" yields the
            // three names a, b and c, while an all-separator string yields an empty array.
            string[] varNames = varOrder.Split(new char[] { ';', ',', ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            BoolExpr[] vars = new BoolExpr[varNames.Length];
            for (int i = 0; i < vars.Length; i++)
            {
                // Each name is parsed as a full expression rather than kept as text, so the
                // variable list holds the same BoolExpr form that the formula and care set use.
                vars[i] = Compiler.ParsePropLogicExpr(varNames[i]);
            }
            // The list keeps the array order, which is the variable order given by the user and
            // the order handed to the minimizer and both printers.
            FSharpList<BoolExpr> varList = ArrayModule.ToList(vars);
            BoolExpr formulaExpr = Compiler.ParsePropLogicExpr(formula);
            // The care set is parsed like the formula and passed as its own argument, so the
            // minimizer and the printers receive it separately from the formula.
            BoolExpr careSetExpr = Compiler.ParsePropLogicExpr(careSet);

            // A single minimization run produces every artifact that either printer needs, so the
            // work is the same whichever method is selected.
            var minimization = LogicMin.QuineMcCluskeyMinimalDNF(varList, careSetExpr, formulaExpr);
            // The tuple is unpacked by position: Item1 holds the prime implicant tables, Item2 the
            // prime implicants, Item3 the minimal DNF, Item4 the cubes and Item5 the minimal
            // cover. Reordering these lines would pass the wrong values to the printers.
            var primeImplicantTables = minimization.Item1;
            var primeImplicants = minimization.Item2;
            FSharpSet<BoolExpr> minimalCover = minimization.Item5;
            FSharpSet<FSharpSet<BoolExpr>> cubes = minimization.Item4;
            BoolExpr minimalDnf = minimization.Item3;

            // Only the exact strings "KV Diagrams" and "Quine/McCluskey" select a printer. Since
            // the two strings differ, at most one branch runs, and any other method value leaves
            // the output as just the style block.
            if (string.Equals(method, "KV Diagrams"))
            {
                PrintKarnaughDiagrams(varList, formulaExpr, careSetExpr, minimalCover, null);
            }
            if (string.Equals(method, "Quine/McCluskey"))
            {
                // The Quine/McCluskey printer receives every minimization result, whereas the
                // Karnaugh printer above uses only the minimal cover; both get null as their final
                // argument.
                PrintQuineMcCluskeyTables(varList, formulaExpr, careSetExpr, primeImplicantTables, primeImplicants, minimalCover, cubes, minimalDnf, null);
            }
        }

        /// <summary>
        /// Tagged value with three cases, LeafF, LeafT and NodeI, carrying tags 0, 1 and 2 and no
        /// other data. Equality, hashing and ordering all depend on the tag alone.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        internal sealed class NodeClass : IEquatable<NodeClass>, IStructuralEquatable, IComparable<NodeClass>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Tag of the case, 0, 1 or 2 for the shared instances; every comparison and hash below
            /// reads this field and nothing else.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Each case is held as one static instance, so the case properties return the same
            /// object on every call and no allocation takes place per use.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly NodeClass _unique_LeafF = new NodeClass(0);

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeClass))]
            [DebuggerNonUserCode]
            internal NodeClass(int _tag)
            {
                // The constructor is internal, so code inside the assembly could still build a
                // second instance with an existing tag; the tag-based Equals keeps such an
                // instance equal to the shared one.
                this._tag = _tag;
            }

            /// <summary>
            /// Marked through CompilationMapping as union case 0, which lets FSharp.Core formatting
            /// and reflection treat this property as that case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static NodeClass LeafF
            {
                [DebuggerNonUserCode]
                get
                {
                    return _unique_LeafF;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            internal bool IsLeafF
            {
                [DebuggerNonUserCode]
                get
                {
                    // Case tests compare the tag rather than the reference, so they also hold for
                    // an instance that is not the shared one.
                    return Tag == 0;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly NodeClass _unique_LeafT = new NodeClass(1);

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static NodeClass LeafT
            {
                [DebuggerNonUserCode]
                get
                {
                    return _unique_LeafT;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            internal bool IsLeafT
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag == 1;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly NodeClass _unique_NodeI = new NodeClass(2);

            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static NodeClass NodeI
            {
                [DebuggerNonUserCode]
                get
                {
                    return _unique_NodeI;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            internal bool IsNodeI
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag == 2;
                }
            }

            /// <summary>
            /// Read-only view of the tag field, used by the IsLeafF, IsLeafT and IsNodeI tests.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            internal int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag;
                }
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Used by the DebuggerDisplay attribute on the class; the "%+0.8A" format renders
                // the value through FSharp.Core structured printing.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NodeClass, string>>(new PrintfFormat<FSharpFunc<NodeClass, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                // Renders the value through FSharp.Core structured printing with "%+A", so the
                // text follows FSharp.Core's printing of the case.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NodeClass, string>>(new PrintfFormat<FSharpFunc<NodeClass, string>, Unit, string, string, NodeClass>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by tag, giving LeafF &lt; LeafT &lt; NodeI, and places a null argument below
            /// any instance. For example, LeafF against NodeI returns 0 − 2 = −2. Because the tags
            /// lie in 0..2, the subtraction cannot overflow.
            /// </summary>
            public int CompareTo(NodeClass obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = _tag;
                        int num2 = obj._tag;
                        if (num == num2)
                        {
                            return 0;
                        }
                        return num - num2;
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
            /// The cast throws InvalidCastException for any object that is not a NodeClass, and a
            /// null argument reaches the typed overload as null.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((NodeClass)obj);
            }

            /// <summary>
            /// The comparer argument is not consulted, since the tag fully decides the order; the
            /// result matches the typed CompareTo.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                NodeClass nodeClass = (NodeClass)obj;
                if (this != null)
                {
                    if ((NodeClass)obj != null)
                    {
                        int num = _tag;
                        int num2 = nodeClass._tag;
                        if (num == num2)
                        {
                            return 0;
                        }
                        return num - num2;
                    }
                    return 1;
                }
                if ((NodeClass)obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The hash is the tag itself, so the three cases hash to 0, 1 and 2, which is
            /// consistent with tag-based Equals.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return _tag;
                }
                return 0;
            }

            /// <summary>
            /// Delegates to the structural overload using FSharp.Core's generic equality comparer,
            /// and that overload ignores the comparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal exactly when both tags match; a null argument gives false.
            /// </summary>
            internal bool Equals(NodeClass obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = _tag;
                        int num2 = obj._tag;
                        return num == num2;
                    }
                    return false;
                }

                return obj == null;
            }

            /// <summary>
            /// Returns false rather than throwing when the object is null or is not a NodeClass.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                NodeClass nodeClass = this;
                NodeClass nodeClass2 = obj as NodeClass;
                if (nodeClass2 != null)
                {
                    return nodeClass.Equals(nodeClass2, comp);
                }
                return false;
            }

            /// <summary>
            /// Typed equality with the same tag rule as the structural version, so both overloads
            /// agree.
            /// </summary>
            public bool Equals(NodeClass obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = _tag;
                        int num2 = obj._tag;
                        return num == num2;
                    }
                    return false;
                }

                return obj == null;
            }

            /// <summary>
            /// Non-NodeClass arguments, including null, give false; otherwise the typed overload
            /// decides.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                NodeClass nodeClass = obj as NodeClass;
                if (nodeClass != null)
                {
                    return Equals(nodeClass);
                }
                return false;
            }
        }

        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        public abstract partial class BddCallExpr : IEquatable<BddCallExpr>, IStructuralEquatable, IComparable<BddCallExpr>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The internal constructor means new cases can only be defined inside this assembly;
            /// callers build values through the NewBddArg, NewBddCallApply and NewBddCallNode
            /// factories.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BddCallExpr))]
            [DebuggerNonUserCode]
            internal BddCallExpr()
            {
            }

            /// <summary>
            /// Marked as union case 0 and produces a BddArg wrapping the given integer.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static BddCallExpr NewBddArg(int item)
            {
                return new BddArg(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBddArg
            {
                [DebuggerNonUserCode]
                get
                {
                    return this is BddArg;
                }
            }

            /// <summary>
            /// Case 1 takes a string, an array of sub-expressions and an integer, and passes them
            /// to BddCallApply in that order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            public static BddCallExpr NewBddCallApply(string item1, BddCallExpr[] item2, int item3)
            {
                return new BddCallApply(item1, item2, item3);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBddCallApply
            {
                [DebuggerNonUserCode]
                get
                {
                    return this is BddCallApply;
                }
            }

            /// <summary>
            /// Case 2 takes its four parts as a single tuple of a BoolExpr, two sub-expressions and
            /// an integer, rather than as separate parameters.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            public static BddCallExpr NewBddCallNode(Tuple<BoolExpr, BddCallExpr, BddCallExpr, int> item)
            {
                return new BddCallNode(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsBddCallNode
            {
                [DebuggerNonUserCode]
                get
                {
                    return this is BddCallNode;
                }
            }

            /// <summary>
            /// Derives the tag from the runtime type instead of storing it: BddCallNode gives 2,
            /// BddCallApply gives 1, and anything else, meaning BddArg, gives 0.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    int result;
                    if (this is BddCallNode)
                    {
                        result = 2;
                    }
                    else if (this is BddCallApply)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 0;
                    }
                    return result;
                }
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BddCallExpr, string>>(new PrintfFormat<FSharpFunc<BddCallExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Orders first by case tag, so every BddArg precedes every BddCallApply, which
            /// precedes every BddCallNode; a null argument sorts below any instance.
            /// </summary>
            public int CompareTo(BddCallExpr obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int result;
                        BddCallExpr bddCallExpr = this;
                        int num;
                        if (bddCallExpr is BddCallNode)
                        {
                            num = 2;
                        }
                        else if (bddCallExpr is BddCallApply)
                        {
                            num = 1;
                        }
                        else
                        {
                            num = 0;
                        }
                        int num2 = num;
                        BddCallExpr bddCallExpr2 = obj;
                        int num3;
                        if (bddCallExpr2 is BddCallNode)
                        {
                            num3 = 2;
                        }
                        else if (bddCallExpr2 is BddCallApply)
                        {
                            num3 = 1;
                        }
                        else
                        {
                            num3 = 0;
                        }
                        int num4 = num3;
                        // Two values of the same case are ordered by
                        // PropLogic.CompareBddCallExprs, which is called with a null third
                        // argument.
                        if (num2 == num4)
                        {
                            result = PropLogic.CompareBddCallExprs(this, obj, null);
                        }
                        else
                        {
                            // Values of different cases are ordered by tag difference; for
                            // example, a BddCallNode against a BddArg gives 2 − 0 = 2.
                            result = num2 - num4;
                        }
                        return result;
                    }
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            public int CompareTo(object obj)
            {
                // The cast throws InvalidCastException for any object that is not a BddCallExpr,
                // and a null argument is passed on as null.
                return CompareTo((BddCallExpr)obj);
            }
        }
    }
}
