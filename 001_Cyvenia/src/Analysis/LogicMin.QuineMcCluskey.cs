using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Analysis
{
    public static partial class LogicMin
    {
        /// <summary>
        /// Minimises phi over the atoms atomL (the first atom is the most significant bit of a
        /// minterm index) by Quine/McCluskey: minterms where phi holds or careSet does not are
        /// merged column by column into the Quine table; its unsubsumed cubes are the prime
        /// implicants; Petrick's method gives the irredundant covers of the minterms where phi and
        /// careSet hold, and a cover of least literal count gives the minimal DNF. Returns the
        /// table, the named prime implicants, the minimal DNF, the covers and the chosen cover.
        /// </summary>
        public static Tuple<FSharpList<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>>, FSharpList<Tuple<BoolExpr, Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>, BoolExpr, FSharpSet<FSharpSet<BoolExpr>>, FSharpSet<BoolExpr>> QuineMcCluskeyMinimalDNF(FSharpList<BoolExpr> atomL, BoolExpr careSet, BoolExpr phi)
        {
            BoolExpr[] atoms = atomL.ToArray();
            int n = atoms.Length;
            List<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>> current = new List<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>();
            List<int> required = new List<int>();
            for (int k = 0; k < (1 << n); k++)
            {
                FSharpMap<BoolExpr, bool> rho = MapModule.Empty<BoolExpr, bool>();
                for (int j = 0; j < n; j++)
                {
                    rho = rho.Add(atoms[j], ((k >> (n - 1 - j)) & 1) == 1);
                }
                bool f = new AssignmentEvaluator(rho).Invoke(phi);
                bool care = new AssignmentEvaluator(rho).Invoke(careSet);
                if (f || !care)
                {
                    FSharpSet<BoolExpr> pos = SetModule.OfSeq(atoms.Where(a => rho[a]));
                    FSharpSet<BoolExpr> neg = SetModule.OfSeq(atoms.Where(a => !rho[a]));
                    current.Add(new Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>(SetModule.Singleton(EncodeCubeIndex(pos, neg, 0, atomL)), new Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>(pos, neg)));
                }
                if (f && care)
                {
                    required.Add(k);
                }
            }
            // the columns of the Quine table: cubes of the same order, grouped by their number of
            // positive literals; two cubes of neighbouring groups that differ in one atom merge
            List<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>> columns = new List<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>>();
            while (current.Count > 0)
            {
                FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>> groups = GroupByCount(0, ListModule.OfSeq(current));
                columns.Add(groups);
                List<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>> next = new List<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>();
                HashSet<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> seen = new HashSet<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>();
                FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>[] g = groups.ToArray();
                for (int i = 0; i + 1 < g.Length; i++)
                {
                    foreach (Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> a in g[i])
                    {
                        foreach (Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> b in g[i + 1])
                        {
                            FSharpSet<BoolExpr> flipped = SetModule.Difference(b.Item2.Item1, a.Item2.Item1);
                            if (flipped.Count == 1 && SetModule.IsSubset(a.Item2.Item1, b.Item2.Item1)
                                && a.Item2.Item2.Equals(b.Item2.Item2.Add(flipped.MinimumElement)))
                            {
                                Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> cube = new Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>(a.Item2.Item1, b.Item2.Item2);
                                if (seen.Add(cube))
                                {
                                    next.Add(new Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>(SetModule.Union(a.Item1, b.Item1), cube));
                                }
                            }
                        }
                    }
                }
                current = next;
            }
            FSharpList<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>> qt = ListModule.OfSeq(columns);
            FSharpList<Tuple<BoolExpr, Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>> primes = QuineTablePrimeImplicants(qt);
            // Petrick's method: the product over the required minterms of the sums of the prime
            // implicants covering them, multiplied out with absorption
            HashSet<FSharpSet<BoolExpr>> covers = new HashSet<FSharpSet<BoolExpr>> { SetModule.Empty<BoolExpr>() };
            foreach (int k in required)
            {
                BoolExpr[] sum = primes.Where(p => p.Item2.Item1.Contains(k)).Select(p => p.Item1).ToArray();
                List<FSharpSet<BoolExpr>> product = covers.SelectMany(c => sum.Select(p => c.Add(p))).Distinct().ToList();
                covers = new HashSet<FSharpSet<BoolExpr>>(product.Where(c => !product.Any(d => d.Count < c.Count && SetModule.IsSubset(d, c))));
            }
            FSharpMap<BoolExpr, int> costFunction = MapModule.OfSeq(primes.Select(p => new Tuple<BoolExpr, int>(p.Item1, p.Item2.Item2.Item1.Count + p.Item2.Item2.Item2.Count)));
            FSharpMap<BoolExpr, BoolExpr> primeExpand = MapModule.OfSeq(primes.Select(p => new Tuple<BoolExpr, BoolExpr>(p.Item1, BuildConjunction(p.Item2.Item2.Item1, p.Item2.Item2.Item2, atomL))));
            FSharpSet<FSharpSet<BoolExpr>> coverSet = SetModule.OfSeq(covers);
            int minCost = coverSet.Min(c => new SetCostFunction(costFunction).Invoke(c));
            FSharpSet<BoolExpr> minimalCover = SetModule.Filter(new MinCostPredicate(costFunction, minCost), coverSet).MinimumElement;
            BoolExpr minimalDnf = new PrimeSetExpander(primeExpand).Invoke(minimalCover);
            return new Tuple<FSharpList<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>>, FSharpList<Tuple<BoolExpr, Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>, BoolExpr, FSharpSet<FSharpSet<BoolExpr>>, FSharpSet<BoolExpr>>(qt, primes, minimalDnf, coverSet, minimalCover);
        }
    }
}
