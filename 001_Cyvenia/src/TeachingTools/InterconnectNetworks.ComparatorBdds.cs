/*
 * Builds BDDs for comparator networks. Each comparator on lines (lower, upper) puts the
 * conjunction of its two line BDDs on lower and their disjunction on upper. BddsAfterLevel and
 * BddLevelFunction get a line's BDD after one level of comparators, starting from the joined xBDD
 * and yBDD handle lists, and ComparatorBdd does the per-line work. SetFamilyHolder forms the
 * product of two families of sets, keeping only the minimal unions, with NotCoveredTest and
 * ProperSubsetTest deciding which unions survive. TupleArrayToIntArray maps pairs to their greater
 * lines, which the counting closures then reduce. The remaining classes are F# closures that
 * curry, forward, print or write a BDD to a dot file; their only state is their captured fields
 * and the static Instance singletons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using Cyvenia.Analysis;
namespace Cyvenia.TeachingTools
{
    public static partial class InterconnectNetworks
    {
        // CountDistinctLines x is the number of different lines in x, LineCount x the number of lines 0..max x
        internal static int CountDistinctLines(int[] x)
        {
            // The set drops duplicates, so [3,1,3] becomes {1,3} and the result is 2; an empty
            // array gives 0.
            return SetModule.OfArray(x).Count;
        }

        internal static int LineCount(int[] x)
        {
            // checked makes a maximum of int.MaxValue throw OverflowException instead of wrapping.
            // Example: [0,5] gives 6 here but only 2 from CountDistinctLines.
            return checked(ArrayMaxOrDefault(x) + 1);
        }

        // GreaterLine p is the greater line of the link p
        internal static T GreaterLine<T>(Tuple<T, T> p)
        {
            // Uses F# generic comparison, so any comparable T works. (2,5) and (5,2) both give 5,
            // and equal items return Item1.
            return LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(p.Item1, p.Item2) ? p.Item2 : p.Item1;
        }

        // SetFamilyProduct dnf1 dnf2 is the product of the two families of sets
        internal static FSharpFunc<IEnumerable<FSharpSet<T>>, FSharpSet<FSharpSet<T>>> SetFamilyProduct<T>(IEnumerable<FSharpSet<T>> dnf1)
        {
            // Only captures dnf1. The product is computed when the returned closure is invoked
            // with the second family, so each invocation recomputes it.
            return new SetFamilyHolder<T>(dnf1);
        }

        // BddsAfterLevel xBDD yBDD xVars level maps each line to its BDD after the comparator level
        internal static FSharpFunc<int, int> BddsAfterLevel(FSharpList<int> xBDD, FSharpList<int> yBDD, int xVars, IEnumerable<Tuple<int, int>> level)
        {
            // Returns a closure over the four arguments. Nothing is computed until it is invoked
            // with a line index.
            return new BddLevelFunction(xBDD, yBDD, xVars, level);
        }

        // ComparatorBdd values i upper lower: the comparator (lower, upper) puts the conjunction (the
        // minimum) of its lines on line lower and their disjunction on line upper
        internal static int ComparatorBdd(int[] values, int i, int upper, int lower)
        {
            if (i == lower)
            {
                return BDD.Apply(BDD.BinBoolOps.CONJ, values[lower], values[upper]);
            }
            if (i == upper)
            {
                return BDD.Apply(BDD.BinBoolOps.DISJ, values[lower], values[upper]);
            }
            // Lines the comparator does not touch keep their current BDD handle.
            return values[i];
        }

        [Serializable]
        internal sealed class CountOfPairsFunction : FSharpFunc<Tuple<int, int>[], int>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Tuple<int, int>[], int[]> func1;

            [DebuggerNonUserCode]
            internal CountOfPairsFunction(FSharpFunc<Tuple<int, int>[], int[]> func1)
            {
                this.func1 = func1;
            }

            /// <summary>
            /// Composes two steps: func1 maps the pairs to an int array, then CountDistinctLines reduces that
            /// array to the count.
            /// </summary>
            public override int Invoke(Tuple<int, int>[] x)
            {
                return CountDistinctLines(func1.Invoke(x));
            }
        }

        [Serializable]
        internal sealed class SetFamilyHolder<T> : FSharpFunc<IEnumerable<FSharpSet<T>>, FSharpSet<FSharpSet<T>>>
        {
            public IEnumerable<FSharpSet<T>> sets;

            [DebuggerNonUserCode]
            internal SetFamilyHolder(IEnumerable<FSharpSet<T>> sets)
            {
                this.sets = sets;
            }

            /// <summary>
            /// The product of the two families: the unions of a set of each, without the unions
            /// that contain another one.
            /// </summary>
            public override FSharpSet<FSharpSet<T>> Invoke(IEnumerable<FSharpSet<T>> sets2)
            {
                // If either family is empty, the loops add nothing and the result is the empty
                // family.
                FSharpSet<FSharpSet<T>> product = SetModule.Empty<FSharpSet<T>>();
                foreach (FSharpSet<T> a in sets)
                {
                    foreach (FSharpSet<T> b in sets2)
                    {
                        // a + b is set union. Because product is itself a set, unions that come
                        // out equal are stored once.
                        product = product.Add(a + b);
                    }
                }
                // The test gets the whole unfiltered product, so a union is dropped if any other
                // union is a proper subset of it. Example: {{x},{y}} times {{x}} gives {x} and
                // {x,y}; {x} is inside {x,y}, so only {{x}} is returned.
                return SetModule.Filter(new NotCoveredTest<T>(product), product);
            }
        }

        [Serializable]
        internal sealed class SetFamilyClosureFactory : FSharpTypeFunc
        {
            [DebuggerNonUserCode]
            internal SetFamilyClosureFactory()
            {
            }

            [DebuggerNonUserCode]
            public override object Specialize<T>()
            {
                return new SetFamilyProductFunction<T>(this);
            }

            /// <summary>
            /// Shared singleton, since the factory holds no state.
            /// </summary>
            internal static readonly SetFamilyClosureFactory Instance = new SetFamilyClosureFactory();
        }

        [Serializable]
        internal sealed class SetFamilyProductFunction<T> : OptimizedClosures.FSharpFunc<IEnumerable<FSharpSet<T>>, IEnumerable<FSharpSet<T>>, FSharpSet<FSharpSet<T>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SetFamilyClosureFactory factory;

            [DebuggerNonUserCode]
            internal SetFamilyProductFunction(SetFamilyClosureFactory factory)
            {
                this.factory = factory;
            }

            /// <summary>
            /// The two-argument path applies SetFamilyProduct to the first family and then the result to the
            /// second. Callers that pass both arguments avoid building an intermediate closure.
            /// </summary>
            public override FSharpSet<FSharpSet<T>> Invoke(IEnumerable<FSharpSet<T>> dnf1, IEnumerable<FSharpSet<T>> dnf2)
            {
                return SetFamilyProduct<T>(dnf1).Invoke(dnf2);
            }
        }

        [Serializable]
        internal sealed class ProperSubsetTest<T> : FSharpFunc<FSharpSet<T>, bool>
        {
            public FSharpSet<T> subset;

            [DebuggerNonUserCode]
            internal ProperSubsetTest(FSharpSet<T> subset)
            {
                this.subset = subset;
            }

            public override bool Invoke(FSharpSet<T> candidate)
            {
                // SetModule.IsSubset(candidate, subset) asks whether candidate is contained in
                // subset, not the other way round.
                if (SetModule.IsSubset<T>(candidate, subset))
                {
                    // Equal sets are rejected. Without this, every member of a family would count
                    // as covered by itself, and NotCoveredTest would filter out the whole product.
                    return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpSet<T>>(subset, candidate);
                }
                else
                {
                    return false;
                }
            }
        }

        [Serializable]
        internal sealed class NotCoveredTest<T> : FSharpFunc<FSharpSet<T>, bool>
        {
            public FSharpSet<FSharpSet<T>> family;

            [DebuggerNonUserCode]
            internal NotCoveredTest(FSharpSet<FSharpSet<T>> family)
            {
                this.family = family;
            }

            public override bool Invoke(FSharpSet<T> set)
            {
                // Exists stops at the first member that is a proper subset. The cost is one subset
                // test per family member in the worst case.
                return !SetModule.Exists<FSharpSet<T>>(new ProperSubsetTest<T>(set), family);
            }
        }

        [Serializable]
        internal sealed class SetFamilyClosureAdapter : FSharpFunc<FSharpSet<FSharpSet<BoolExpr>>, FSharpSet<FSharpSet<BoolExpr>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerable<FSharpSet<BoolExpr>>, FSharpSet<FSharpSet<BoolExpr>>> inner;

            [DebuggerNonUserCode]
            internal SetFamilyClosureAdapter(FSharpFunc<IEnumerable<FSharpSet<BoolExpr>>, FSharpSet<FSharpSet<BoolExpr>>> inner)
            {
                this.inner = inner;
            }

            public override FSharpSet<FSharpSet<BoolExpr>> Invoke(FSharpSet<FSharpSet<BoolExpr>> arg10)
            {
                return inner.Invoke(arg10);
            }
        }

        [Serializable]
        internal sealed class SetFamilyCurryFactory : FSharpFunc<FSharpSet<FSharpSet<BoolExpr>>, FSharpFunc<FSharpSet<FSharpSet<BoolExpr>>, FSharpSet<FSharpSet<BoolExpr>>>>
        {
            [DebuggerNonUserCode]
            internal SetFamilyCurryFactory()
            {
            }

            /// <summary>
            /// SetFamilyProduct takes a sequence of sets. An FSharpSet is enumerable, so the set family passes
            /// straight in, and the adapter narrows the result back to a set-to-set function.
            /// </summary>
            public override FSharpFunc<FSharpSet<FSharpSet<BoolExpr>>, FSharpSet<FSharpSet<BoolExpr>>> Invoke(FSharpSet<FSharpSet<BoolExpr>> arg00)
            {
                FSharpFunc<IEnumerable<FSharpSet<BoolExpr>>, FSharpSet<FSharpSet<BoolExpr>>> clo = SetFamilyProduct<BoolExpr>(arg00);
                return new SetFamilyClosureAdapter(clo);
            }

            /// <summary>
            /// Stateless, so a single shared instance is enough.
            /// </summary>
            internal static readonly SetFamilyCurryFactory Instance = new SetFamilyCurryFactory();
        }

        [Serializable]
        internal sealed class PairReducerFactory : FSharpTypeFunc
        {
            [DebuggerNonUserCode]
            internal PairReducerFactory()
            {
            }

            [DebuggerNonUserCode]
            public override object Specialize<T>()
            {
                return new PairReducer<T>(this);
            }

            internal static readonly PairReducerFactory Instance = new PairReducerFactory();
        }

        [Serializable]
        internal sealed class PairReducer<T> : FSharpFunc<Tuple<T, T>, T>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PairReducerFactory factory;

            [DebuggerNonUserCode]
            internal PairReducer(PairReducerFactory factory)
            {
                this.factory = factory;
            }

            /// <summary>
            /// Tuple elements are passed through unchanged to GreaterLine. This type function gives each
            /// element type its own instance, which keeps a link to the shared factory.
            /// </summary>
            public override T Invoke(Tuple<T, T> tupledArg)
            {
                return GreaterLine<T>(tupledArg);
            }
        }

        [Serializable]
        internal sealed class TupleArrayToIntArray : FSharpFunc<Tuple<int, int>[], int[]>
        {
            [DebuggerNonUserCode]
            internal TupleArrayToIntArray()
            {
            }

            public override int[] Invoke(Tuple<int, int>[] array)
            {
                // A null array fails here, before any element is read.
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                else
                {
                    var array2 = new int[array.Length];
                    for (int index = 0; index < array2.Length; index = index + 1)
                    {
                        // A null element would fail inside GreaterLine when p.Item1 is read.
                        // Example: [(0,3),(2,1)] becomes [3,2].
                        array2[index] = GreaterLine(array[index]);
                    }

                    return array2;
                }
            }

            internal static readonly TupleArrayToIntArray Instance = new TupleArrayToIntArray();
        }

        [Serializable]
        internal sealed class PairArrayCountFunction : FSharpFunc<Tuple<int, int>[], int>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Tuple<int, int>[], int[]> func1;

            [DebuggerNonUserCode]
            internal PairArrayCountFunction(FSharpFunc<Tuple<int, int>[], int[]> func1)
            {
                this.func1 = func1;
            }

            /// <summary>
            /// Same composition as CountOfPairsFunction, but the reduction is LineCount instead of CountDistinctLines,
            /// so the two counts may differ for the same input.
            /// </summary>
            public override int Invoke(Tuple<int, int>[] x)
            {
                // With TupleArrayToIntArray.Instance as func1, [(0,3),(2,1)] gives [3,2], so this
                // returns 4 where CountOfPairsFunction returns 2.
                return LineCount(func1.Invoke(x));
            }
        }

        [Serializable]
        internal sealed class WithinBoundFilter : FSharpFunc<Tuple<int, int>, bool>
        {
            public int bound;

            [DebuggerNonUserCode]
            internal WithinBoundFilter(int bound)
            {
                this.bound = bound;
            }

            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                // Example with bound 3: (1,3) passes, (2,4) fails on the second item, and (5,0)
                // fails on the first without reading the second.
                if (item <= bound)
                {
                    return item2 <= bound;
                }
                else
                {
                    return false;
                }
            }
        }

        [Serializable]
        internal sealed class PairArrayFilter : FSharpFunc<Tuple<int, int>[], Tuple<int, int>[]>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Tuple<int, int>, bool> predicate;

            [DebuggerNonUserCode]
            internal PairArrayFilter(FSharpFunc<Tuple<int, int>, bool> predicate)
            {
                this.predicate = predicate;
            }

            public override Tuple<int, int>[] Invoke(Tuple<int, int>[] array)
            {
                return ArrayModule.Filter<Tuple<int, int>>(predicate, array);
            }
        }

        [Serializable]
        internal sealed class IntActionClosure : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> action;

            [DebuggerNonUserCode]
            internal IntActionClosure(FSharpFunc<int, Unit> action)
            {
                this.action = action;
            }

            public override Unit Invoke(int arg20)
            {
                return action.Invoke(arg20);
            }
        }

        [Serializable]
        internal sealed class IntActionCurried : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> curriedAction;

            [DebuggerNonUserCode]
            internal IntActionCurried(FSharpFunc<int, FSharpFunc<int, Unit>> curriedAction)
            {
                this.curriedAction = curriedAction;
            }

            /// <summary>
            /// The result of the first application is wrapped rather than returned directly, so the
            /// caller gets an IntActionClosure.
            /// </summary>
            public override FSharpFunc<int, Unit> Invoke(int arg10)
            {
                FSharpFunc<int, Unit> clo2 = curriedAction.Invoke(arg10);
                return new IntActionClosure(clo2);
            }
        }

        [Serializable]
        internal sealed class IntActionClosureAlt : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> action;

            [DebuggerNonUserCode]
            internal IntActionClosureAlt(FSharpFunc<int, Unit> action)
            {
                this.action = action;
            }

            public override Unit Invoke(int arg20)
            {
                return action.Invoke(arg20);
            }
        }

        [Serializable]
        internal sealed class IntActionCurriedAlt : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> curriedAction;

            [DebuggerNonUserCode]
            internal IntActionCurriedAlt(FSharpFunc<int, FSharpFunc<int, Unit>> curriedAction)
            {
                this.curriedAction = curriedAction;
            }

            public override FSharpFunc<int, Unit> Invoke(int arg10)
            {
                FSharpFunc<int, Unit> clo2 = curriedAction.Invoke(arg10);
                return new IntActionClosureAlt(clo2);
            }
        }

        [Serializable]
        internal sealed class StringActionClosure : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> action;

            [DebuggerNonUserCode]
            internal StringActionClosure(FSharpFunc<string, Unit> action)
            {
                this.action = action;
            }

            public override Unit Invoke(string arg20)
            {
                return action.Invoke(arg20);
            }
        }

        [Serializable]
        internal sealed class StringActionCurried : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> curriedAction;

            [DebuggerNonUserCode]
            internal StringActionCurried(FSharpFunc<string, FSharpFunc<string, Unit>> curriedAction)
            {
                this.curriedAction = curriedAction;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg10)
            {
                FSharpFunc<string, Unit> clo2 = curriedAction.Invoke(arg10);
                return new StringActionClosure(clo2);
            }
        }

        [Serializable]
        internal sealed class BoolIntActionFunction : OptimizedClosures.FSharpFunc<int, bool, Unit>
        {
            [DebuggerNonUserCode]
            internal BoolIntActionFunction()
            {
            }

            public override Unit Invoke(int i, bool sorted)
            {
                Console.Out.Write("output " + i + (sorted ? " is" : " is not") + " sorted\n");
                // In compiled F# code the unit value is represented by null.
                return null;
            }

            /// <summary>
            /// Stateless, so one shared instance serves all callers.
            /// </summary>
            internal static readonly BoolIntActionFunction Instance = new BoolIntActionFunction();
        }

        [Serializable]
        internal sealed class BddLevelFunction : FSharpFunc<int, int>
        {
            public FSharpList<int> xBDD;

            public FSharpList<int> yBDD;

            public int xVars;

            public IEnumerable<Tuple<int, int>> level;

            [DebuggerNonUserCode]
            internal BddLevelFunction(FSharpList<int> xBDD, FSharpList<int> yBDD, int xVars, IEnumerable<Tuple<int, int>> level)
            {
                this.xBDD = xBDD;
                this.yBDD = yBDD;
                this.xVars = xVars;
                this.level = level;
            }

            /// <summary>
            /// The BDD on line i after the comparators of level: lines 0..xVars-1 are those of
            /// xBDD, the others those of yBDD; a comparator (i,j) puts the conjunction on its first
            /// and the disjunction on its second line.
            /// </summary>
            public override int Invoke(int i)
            {
                // The handle array is rebuilt on every call: xBDD's handles come first, then
                // yBDD's, and i indexes into that joined array.
                int[] values = ArrayModule.Append(ListModule.ToArray(xBDD), ListModule.ToArray(yBDD));
                // The first comparator that touches line i decides the result, and later ones are
                // not looked at. Within a level, each line should therefore appear in at most one
                // comparator.
                foreach (Tuple<int, int> c in level)
                {
                    if (c.Item1 == i || c.Item2 == i)
                    {
                        // Item1 is passed as lower and Item2 as upper. Example: level [(0,2)] with
                        // values [a,b,c] gives a∨c for i = 2.
                        return ComparatorBdd(values, i, c.Item2, c.Item1);
                    }
                }
                // A line touched by no comparator keeps its handle. An index outside the joined
                // array throws IndexOutOfRangeException.
                return values[i];
            }
        }

        [Serializable]
        internal sealed class IntFunctionWrapper : FSharpFunc<int, int>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, int> inner;

            [DebuggerNonUserCode]
            internal IntFunctionWrapper(FSharpFunc<int, int> inner)
            {
                this.inner = inner;
            }

            public override int Invoke(int arg10)
            {
                return inner.Invoke(arg10);
            }
        }

        [Serializable]
        internal sealed class BddFunctionFactory : FSharpFunc<Tuple<int, int>[], FSharpFunc<int, int>>
        {
            public FSharpList<int> xBDD;

            public FSharpList<int> yBDD;

            public int xVars;

            [DebuggerNonUserCode]
            internal BddFunctionFactory(FSharpList<int> xBDD, FSharpList<int> yBDD, int xVars)
            {
                this.xBDD = xBDD;
                this.yBDD = yBDD;
                this.xVars = xVars;
            }

            /// <summary>
            /// Every call builds a new level closure from BddsAfterLevel using the captured lists, the
            /// captured variable count and the given pair array. Nothing is cached between calls.
            /// </summary>
            public override FSharpFunc<int, int> Invoke(Tuple<int, int>[] arg00)
            {
                FSharpFunc<int, int> clo = BddsAfterLevel(xBDD, yBDD, xVars, arg00);
                // The new closure is wrapped again, so callers receive an IntFunctionWrapper and
                // not the BddLevelFunction itself.
                return new IntFunctionWrapper(clo);
            }
        }

        [Serializable]
        internal sealed class BddWriter : FSharpFunc<TextWriter, Unit>
        {
            public int bddAdr;

            [DebuggerNonUserCode]
            internal BddWriter(int bddAdr)
            {
                this.bddAdr = bddAdr;
            }

            public override Unit Invoke(TextWriter outStr)
            {
                // Both boolean flags are passed as false to BDD.WriteBddList2DotFile.
                BDD.WriteBddList2DotFile(false, false, FSharpList<int>.Cons(bddAdr, FSharpList<int>.Empty), outStr);
                return null;
            }
        }

        [Serializable]
        internal sealed class StreamWriterAdapter : FSharpFunc<StreamWriter, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TextWriter, Unit> inner;

            [DebuggerNonUserCode]
            internal StreamWriterAdapter(FSharpFunc<TextWriter, Unit> inner)
            {
                this.inner = inner;
            }

            public override Unit Invoke(StreamWriter arg10)
            {
                return inner.Invoke((TextWriter) arg10);
            }
        }

        [Serializable]
        internal sealed class StreamWriterForwarder : FSharpFunc<StreamWriter, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TextWriter, Unit> inner;

            [DebuggerNonUserCode]
            internal StreamWriterForwarder(FSharpFunc<TextWriter, Unit> inner)
            {
                this.inner = inner;
            }

            public override Unit Invoke(StreamWriter arg10)
            {
                return inner.Invoke((TextWriter) arg10);
            }
        }

        [Serializable]
        internal sealed class IntToStringFunction : FSharpFunc<int, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, string> inner;

            [DebuggerNonUserCode]
            internal IntToStringFunction(FSharpFunc<int, string> inner)
            {
                this.inner = inner;
            }

            public override string Invoke(int arg30)
            {
                return inner.Invoke(arg30);
            }
        }

        [Serializable]
        internal sealed class IntToStringCurried : FSharpFunc<int, FSharpFunc<int, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, string>> inner;

            [DebuggerNonUserCode]
            internal IntToStringCurried(FSharpFunc<int, FSharpFunc<int, string>> inner)
            {
                this.inner = inner;
            }

            public override FSharpFunc<int, string> Invoke(int arg20)
            {
                FSharpFunc<int, string> clo3 = inner.Invoke(arg20);
                return new IntToStringFunction(clo3);
            }
        }

        [Serializable]
        internal sealed class IntToStringCurriedFactory : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> inner;

            [DebuggerNonUserCode]
            internal IntToStringCurriedFactory(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> inner)
            {
                this.inner = inner;
            }

            public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(int arg10)
            {
                FSharpFunc<int, FSharpFunc<int, string>> clo2 = inner.Invoke(arg10);
                return new IntToStringCurried(clo2);
            }
        }

        [Serializable]
        internal sealed class BoolExprToBddFunction : FSharpFunc<int, int>
        {
            public BoolExpr[] xVars;

            [DebuggerNonUserCode]
            internal BoolExprToBddFunction(BoolExpr[] xVars)
            {
                this.xVars = xVars;
            }

            public override int Invoke(int i)
            {
                // An index outside the array throws IndexOutOfRangeException before any conversion
                // happens.
                return BDD.BoolExpr2Bdd(xVars[i]);
            }
        }

        [Serializable]
        internal sealed class LevelIndexFunction : FSharpFunc<int, int>
        {
            public int[] values;

            public int lower;

            public int upper;

            [DebuggerNonUserCode]
            internal LevelIndexFunction(int[] values, int lower, int upper)
            {
                this.values = values;
                this.lower = lower;
                this.upper = upper;
            }

            /// <summary>
            /// Arguments reach ComparatorBdd as values, i, upper, lower, which is the reverse of the
            /// lower-then-upper order of the constructor. Keep this order when changing either
            /// side.
            /// </summary>
            public override int Invoke(int i)
            {
                return ComparatorBdd(values, i, upper, lower);
            }
        }

        [Serializable]
        internal sealed partial class CapturedLevelFunction : FSharpFunc<int, int>
        {
            /// <summary>
            /// Has the same three fields, with the same names and types, as LevelIndexFunction.
            /// </summary>
            public int[] values;

            public int lower;

            public int upper;
        }
    }
}
