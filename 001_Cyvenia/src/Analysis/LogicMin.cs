/*
 * Finds prime implicants for Boolean minimization in the Quine–McCluskey style, and provides
 * helpers to print, order and score the cubes involved. A cube is a pair of atom sets (pos, neg)
 * tagged with a set of int indexes. The table of cubes is a list of columns, each a list of
 * groups. Each column is flattened by ListConcatenator, then CombineLevels and FilterUnsubsumed
 * keep the entries not contained in the next column, and QuineTablePrimeImplicants gives each
 * survivor a fresh _PI variable. The nested FSharpFunc classes wrap cover, cost, expansion and
 * formatting steps so they can be passed to F# list, set and map functions. BuildCubePairs
 * separately produces two Gray-ordered arrays of atom assignments.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Analysis
{
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class LogicMin
    {
        /// <summary>
        /// Recurses to the end of atomL, then processes atoms from last to first, alternately
        /// extending the second or the third tuple element. Each extension doubles that array into
        /// a reflected ordering, so neighbouring maps differ in exactly one atom. Trace for
        /// [z;y;x]: x gives (false,[{x:F},{x:T}],[{}]); y gives (true, same, [{y:F},{y:T}]); z
        /// gives Item2 = [xF zF, xT zF, xT zT, xF zT]. Atoms at odd positions from the end land in
        /// Item2 and the others in Item3.
        /// </summary>
        internal static Tuple<bool, FSharpMap<a, Boolean>[], FSharpMap<a, Boolean>[]> BuildCubePairs<a>(FSharpList<a> atomL)
        {
            // An F# list whose TailOrNull is null is the empty list, which is the recursion's base
            // case.
            if (atomL.TailOrNull != null)
            {
            }
            else
            {
                // A single empty map in each array seeds the doubling. The true flag sends the
                // last atom of the list into Item2.
                return new Tuple<bool, FSharpMap<a, bool>[], FSharpMap<a, bool>[]>(true, new[] { MapModule.Empty<a, Boolean>() }, new[] { MapModule.Empty<a, Boolean>() });
            }

            FSharpList<a> list = atomL;
            a head = list.HeadOrDefault;
            FSharpList<a> tail = list.TailOrNull;
            Tuple<Boolean, FSharpMap<a, Boolean>[], FSharpMap<a, Boolean>[]> tuple = LogicMin.BuildCubePairs<a>(tail);
            FSharpMap<a, Boolean>[] array = tuple.Item3;
            bool notInverted = tuple.Item1;
            FSharpMap<a, Boolean>[] oldHighMaps = tuple.Item2;
            FSharpMap<a, Boolean>[] newLowMaps;
            FSharpMap<a, Boolean>[] newHighMaps;
            FSharpMap<a, Boolean>[] array3;
            int i;

            // When the flag is set, this atom extends Item2 and the flag is returned as false.
            // Otherwise it extends Item3 and returns true, so successive atoms alternate between
            // the two arrays.
            if (notInverted)
            {
                if (oldHighMaps == null)
                    throw new ArgumentNullException("array");
                array3 = new FSharpMap<a, Boolean>[oldHighMaps.Length];
                for (i = 0; i < array3.Length; i++)
                    array3[i] = oldHighMaps[i].Add(head, false);
                newLowMaps = array3;
                if (oldHighMaps == null)
                    throw new ArgumentNullException("array");
                array3 = new FSharpMap<a, Boolean>[oldHighMaps.Length];
                for (i = 0; i < array3.Length; i++)
                    array3[i] = oldHighMaps[i].Add(head, true);
                newHighMaps = array3;

                // The low half followed by the reversed high half keeps one-atom steps across the
                // seam, because the last low map and the first reversed high map differ only in
                // head. Item3 passes through unchanged.
                return new Tuple<bool, FSharpMap<a, bool>[], FSharpMap<a, bool>[]>(false, ArrayModule.Append<FSharpMap<a, bool>>(newLowMaps, ArrayModule.Reverse<FSharpMap<a, bool>>(newHighMaps)), array);
            }
            if (array == null)
                throw new ArgumentNullException("array");
            array3 = new FSharpMap<a, Boolean>[array.Length];
            for (i = 0; i < array3.Length; i++)
                array3[i] = array[i].Add(head, false);
            newLowMaps = array3;
            if (array == null)
                throw new ArgumentNullException("array");
            array3 = new FSharpMap<a, Boolean>[array.Length];
            for (i = 0; i < array3.Length; i++)
                array3[i] = array[i].Add(head, true);
            newHighMaps = array3;


            // This is the mirror branch. It doubles Item3 with head, leaves Item2 as it was, and
            // sets the flag so the next atom goes to Item2.
            return new Tuple<bool, FSharpMap<a, bool>[], FSharpMap<a, bool>[]>(true, oldHighMaps, ArrayModule.Append<FSharpMap<a, bool>>(newLowMaps, ArrayModule.Reverse<FSharpMap<a, bool>>(newHighMaps))); 
        }

        /// <summary>
        /// Builds an HTML product term for rho, following the atom order of atomL. Atoms mapped to
        /// true appear as their name, atoms mapped to false appear inside an overline font tag, and
        /// atoms missing from rho are omitted. Example: atoms [a;b;c] with rho {a:true, c:false}
        /// yields "a" followed by c in the overline tag.
        /// </summary>
        internal static String FormatAssignment<a>(FSharpMap<a, Boolean> rho, FSharpList<a> atomL)
        {
            if (atomL.TailOrNull != null)
            {
            }
            else
            {
                return "";
            }

            FSharpList<a> list = atomL;
            a head = list.HeadOrDefault;
            FSharpList<a> tail = list.TailOrNull;
            // The tail is formatted first, but head's text is prepended, so the output keeps list
            // order.
            String output = LogicMin.FormatAssignment<a>(rho, tail);
            FSharpOption<Boolean> maybeValue = MapModule.TryFind<a, Boolean>(head, rho);
            // An atom with no entry in rho contributes nothing. An empty rho therefore yields "".
            if (maybeValue == null)
            {
                return output;
            }
            if (false == maybeValue.Value)
            {
                String inverted = "<font style=\"text-decoration:overline;\">";
                String varName;
                Object obj2 = (Object)head;
                // Names are rendered through IFormattable with the invariant culture when
                // possible, otherwise through ToString. A null value or a null result becomes "".
                // This is the same rule that ValueFormatter applies.
                if (!(obj2 is IFormattable))
                {
                    if (null == obj2)
                    {
                        varName = "";
                    }
                    else
                    {
                        a tmpObj2 = head;
                        String loc2 = tmpObj2.ToString();
                        if (loc2 != null)
                        {
                            varName = loc2;
                        }
                        else
                        {
                            varName = "";
                        }
                    }
                }
                else
                {
                    IFormattable fmtString2 = (IFormattable)obj2;
                    String loc2 = fmtString2.ToString((string)null, global::System.Globalization.CultureInfo.InvariantCulture);
                    if (loc2 != null)
                    {
                        varName = loc2;
                    }
                    else
                    {
                        varName = "";
                    }
                }
                return inverted + varName + "</font>" + output;
            }

                // The value is true here, so the name is written plainly with no markup.
                String varName3;
                Object obj1 = (Object)head;
                if (!(obj1 is IFormattable))
                {
                    if (null == obj1)
                    {
                        varName3 = "";
                    }
                    else
                    {
                        a tmpObj3 = head;
                        String loc2 = tmpObj3.ToString();
                        if (loc2 != null)
                        {
                            varName3 = loc2;
                        }
                        else
                        {
                            varName3 = "";
                        }
                    }
                }
                else
                {
                    IFormattable fmtString3 = (IFormattable)obj1;
                    String loc2 = fmtString3.ToString((string)null, global::System.Globalization.CultureInfo.InvariantCulture);
                    if (loc2 != null)
                    {
                        varName3 = loc2;
                    }
                    else
                    {
                        varName3 = "";
                    }
                }

                return varName3 + output; 
        }

        /// <summary>
        /// Folds atomL into an integer, with the first atom as the most significant bit: an atom in
        /// pos gives a 1 bit, and any other atom gives a 0 bit. neg is only carried along and never
        /// read. Example: atoms [a;b;c], pos {a,c}, n=0 gives 1, then 2, then 5.
        /// </summary>
        internal static int EncodeCubeIndex<a,b>(FSharpSet<a> pos, b neg, int n, FSharpList<a> atomL)
        {
            while (true)
            {
                if (atomL.TailOrNull != null)
                {
                }
                else
                {
                    return n;
                }

                FSharpList<a> list = atomL;
                a head = list.HeadOrDefault;
                FSharpList<a> tail = list.TailOrNull;
                FSharpSet<a> pos2 = pos;
                b neg2 = neg;
                int n2;
                // The arithmetic is checked, so a list long enough to push n past int range throws
                // OverflowException instead of wrapping. That means more than 30 atoms when the
                // leading bit is 1.
                if (SetModule.Contains<a>(head, pos))
                {
                    n2 = checked(n + n + 1);
                }
                else
                {
                    n2 = checked(n + n);
                }

                atomL = tail;
                n = n2;
                neg = neg2;
                pos = pos2;
            }
        }

        /// <summary>
        /// Splits mL into consecutive groups by the size of each entry's index set, starting at
        /// size i. Sizes that are absent still produce an empty group. Example: sizes [1;1;3] with
        /// i=1 give [[both size 1]; []; [size 3]]. Every set must have at least i members;
        /// otherwise the remainder never empties and the recursion does not end.
        /// </summary>
        internal static FSharpList<FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>>> GroupByCount<a,b,c>(int i, FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>> mL)
        {
            SetSizeMatcher<a, b, c> matcher = new SetSizeMatcher<a, b, c>(i);
            // Partition returns matching entries first and the rest second. The locals are named
            // the other way round: Item holds the non-matching remainder.
            Tuple<FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>>, FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>>> tuple = ListModule.Partition<Tuple<a, Tuple<FSharpSet<b>, c>>>(matcher, mL);
            FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>> Item = tuple.Item2;
            FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>> Item2 = tuple.Item1;
            FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>> list = FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>>.Empty;
            // Recursion stops once nothing is left for larger sizes. The final group is always
            // present, even when it is empty.
            if (Item.Equals(list, LanguagePrimitives.GenericEqualityComparer))
            {
                return FSharpList<FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>>>.Cons(Item2, FSharpList<FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>>>.Empty);
            }
            return FSharpList<FSharpList<Tuple<a, Tuple<FSharpSet<b>, c>>>>.Cons(Item2, LogicMin.GroupByCount<a, b, c>(checked(i + 1), Item));
        }

        /// <summary>
        /// Returns false as soon as i is a subset of some set in cL, and true otherwise, including
        /// when cL is empty. d is passed along but never inspected.
        /// </summary>
        internal static Boolean IsNotSubsumed<a, b, c>(FSharpSet<a> i, b d, FSharpList<Tuple<FSharpSet<a>, c>> cL)
        {
            while (true)
            {
                if (cL.TailOrNull != null)
                {
                }
                else
                {
                    return true;
                }

                FSharpList<Tuple<FSharpSet<a>, c>> list = cL;
                FSharpSet<a> item = list.HeadOrDefault.Item1;
                FSharpList<Tuple<FSharpSet<a>, c>> list2 = list.TailOrNull;
                // IsSubset(i, item) holds when every member of i is in item. Equal sets therefore
                // also count as subsumed.
                if (SetModule.IsSubset<a>(i, item))
                {
                    break;
                }
                FSharpSet<a> pos2 = i;
                b neg2 = d;
                cL = list2;
                d = neg2;
                i = pos2;
            }
            return false;
        }

        /// <summary>
        /// Keeps the entries of level1 whose index set is not contained in any index set of level2,
        /// in their original order. Entries that are dropped are skipped by the loop. Entries that
        /// are kept are consed onto the recursive result.
        /// </summary>
        internal static FSharpList<Tuple<FSharpSet<a>, b>> FilterUnsubsumed<a,b,c>(FSharpList<Tuple<FSharpSet<a>, b>> level1, FSharpList<Tuple<FSharpSet<a>, c>> level2)
        {
            while (true)
            {
                if (level1.TailOrNull != null)
                {
                }
                else
                {
                    return FSharpList<Tuple<FSharpSet<a>, b>>.Empty;
                }

                FSharpList<Tuple<FSharpSet<a>, b>> list = level1;
                FSharpList<Tuple<FSharpSet<a>, b>> tail = list.TailOrNull;
                Tuple<FSharpSet<a>, b> headOrDefault = list.HeadOrDefault;
                if (LogicMin.IsNotSubsumed<a, b, c>(headOrDefault.Item1, headOrDefault.Item2, level2))
                {
                    return FSharpList<Tuple<FSharpSet<a>, b>>.Cons(headOrDefault, LogicMin.FilterUnsubsumed<a, b, c>(tail, level2));
                }

                FSharpList<Tuple<FSharpSet<a>, b>> level3 = tail;
                level1 = level3;
            }
        }

        /// <summary>
        /// Walks adjacent pairs of levels and keeps the entries of each level that are not subsumed
        /// by the next level only. The final level is kept whole, because nothing follows it.
        /// Example: levels [L0; L1; L2] give filter(L0,L1) @ filter(L1,L2) @ L2.
        /// </summary>
        internal static FSharpList<Tuple<FSharpSet<a>, b>> CombineLevels<a, b>(FSharpList<FSharpList<Tuple<FSharpSet<a>, b>>> qt)
        {
            if (qt.TailOrNull == null)
            {
                return FSharpList<Tuple<FSharpSet<a>, b>>.Empty;
            }

            FSharpList<FSharpList<Tuple<FSharpSet<a>, b>>> list = qt;
            // With exactly one level left, there is nothing to compare against, so every entry
            // survives.
            if (list.TailOrNull.TailOrNull == null)
            {
                return list.HeadOrDefault;
            }

            FSharpList<FSharpList<Tuple<FSharpSet<a>, b>>> rest = list.TailOrNull;
            FSharpList<FSharpList<Tuple<FSharpSet<a>, b>>> qt2 = rest.TailOrNull;
            FSharpList<Tuple<FSharpSet<a>, b>> comp = rest.HeadOrDefault;
            FSharpList<Tuple<FSharpSet<a>, b>> comp2 = list.HeadOrDefault;
            // The second level is pushed back onto the remaining levels so that it is compared
            // against its own successor in the recursive call.
            return Operators.op_Append<Tuple<FSharpSet<a>, b>>(LogicMin.FilterUnsubsumed<a, b, b>(comp2, comp), LogicMin.CombineLevels<a, b>(FSharpList<FSharpList<Tuple<FSharpSet<a>, b>>>.Cons(comp, qt2)));
        }

        /// <summary>
        /// Flattens each column of the table, keeps the entries not subsumed by the next column,
        /// and pairs each survivor with a new Boolean variable. Names are numbered from zero in
        /// list order: three survivors become _PI0, _PI1 and _PI2. An empty table yields an empty
        /// list.
        /// </summary>
        public static FSharpList<Tuple<BoolExpr, Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>> QuineTablePrimeImplicants(FSharpList<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>> qt)
        {
             // ListConcatenator turns each column's list of groups into one flat list, so
             // CombineLevels sees one list per column.
             FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>> srcList = LogicMin.CombineLevels<int, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>(ListModule.Map<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>, FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>(LogicMin.ListConcatenator.Instance, qt));
             int lastIndex = checked((int)srcList.Length - 1);
             long length;
             // lastIndex is negative only for an empty list. The loop bound then becomes 0 and no
             // name is created.
             if (lastIndex < 0)
             {
                 length = 0L;
             }
             else
                     length = lastIndex + 1L;

             ulong hiExclusive = (ulong)length;
             ListCollector<Tuple<BoolExpr, Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>> listCollector = default(ListCollector<Tuple<BoolExpr, Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>);
             ulong num = 0uL;
             int count = 0;
             while (num < hiExclusive)
             {
                 int count2 = count;
                 // Each name goes through Names.InsertName before it is wrapped as a BoolVar. The
                 // counter is formatted with the invariant culture, so the digits do not depend on
                 // locale.
                 BoolExpr item = BoolExpr.NewBoolVar(QName.NewBasicName(Names.InsertName("_PI" + count2.ToString((string)null, global::System.Globalization.CultureInfo.InvariantCulture))));
                 listCollector.Add(new Tuple<BoolExpr, Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>(item, srcList[count2]));
                 count++;
                 num++;
             }
            return listCollector.Close();
        }

        /// <summary>
        /// Drops a right operand equal to the constant true, so that BuildConjunction's trailing
        /// true does not appear in the result. Only t2 is tested; a true t1 is still conjoined.
        /// </summary>
        internal static BoolExpr AndSimplified(BoolExpr t1, BoolExpr t2)
        {
            BoolExpr a = BoolExpr.NewBoolConst(true);
            if (t2.Equals(a, LanguagePrimitives.GenericEqualityComparer))
            {
                return t1;
            }

            return BoolExpr.NewBoolConj(t1, t2);
        }

        /// <summary>
        /// Builds a right-nested conjunction of literals in atomL order. An atom in pos becomes the
        /// atom itself, an atom in neg becomes its negation, and any other atom is skipped.
        /// Example: atoms [a;b;c], pos {a}, neg {c} gives Conj(a, Neg c). With no literals the
        /// result is the constant true.
        /// </summary>
        internal static BoolExpr BuildConjunction(FSharpSet<BoolExpr> pos, FSharpSet<BoolExpr> neg, FSharpList<BoolExpr> atomL)
        {
            while (true)
            {
                if (atomL.TailOrNull != null)
                {
                }
                else
                {
                    return BoolExpr.NewBoolConst(true);
                }

                FSharpList<BoolExpr> list = atomL;
                BoolExpr headOrDefault = list.HeadOrDefault;
                FSharpList<BoolExpr> tail = list.TailOrNull;
                // pos is tested before neg, so an atom present in both sets becomes a positive
                // literal.
                if (SetModule.Contains<BoolExpr>(headOrDefault, pos))
                {
                    return LogicMin.AndSimplified(headOrDefault, LogicMin.BuildConjunction(pos, neg, tail));
                }
                if (SetModule.Contains<BoolExpr>(headOrDefault, neg))
                {
                    return LogicMin.AndSimplified(BoolExpr.NewBoolNeg(headOrDefault), LogicMin.BuildConjunction(pos, neg, tail));
                }
                // An atom in neither set adds no literal. The loop simply advances to the next
                // atom.
                FSharpSet<BoolExpr> pos2 = pos;
                FSharpSet<BoolExpr> neg2 = neg;
                atomL = tail;
                neg = neg2;
                pos = pos2;
            }
        }

        /// <summary>
        /// Produces the same value as EncodeCubeIndex. Each atom in pos appends a 1 bit and any
        /// other atom appends a 0 bit, with the first atom most significant and checked overflow.
        /// neg is never read.
        /// </summary>
        internal static int EncodeIndexBits<a,b>(FSharpSet<a> pos, b neg, int n, FSharpList<a> atomL)
        {
            while (true)
            {
                if (atomL.TailOrNull != null)
                {
                }
                else
                {
                    return n;
                }

                FSharpList<a> list = atomL;
                a head = list.HeadOrDefault;
                FSharpList<a> conjElem = list.TailOrNull;
                FSharpSet<a> pos2 = pos;
                b neg2 = neg;
                int n2;
                if (SetModule.Contains<a>(head, pos))
                {
                    n2 = checked(n + n + 1);
                }
                else
                {
                    n2 = checked(n + n);
                }

                atomL = conjElem;
                n = n2;
                neg = neg2;
                pos = pos2;
            }
        }

        /// <summary>
        /// Returns a predicate that is true for entries whose index set contains every member of
        /// idx.
        /// </summary>
        internal static FSharpFunc<Tuple<g, Tuple<FSharpSet<a>, h>>, Boolean> SubsetFilter<a,g,h>(FSharpSet<a> idx)
        {
            return new SubsetPredicate<a, g, h>(idx);
        }

        /// <summary>
        /// Returns a function that maps a table entry to the disjunction of the names of all prime
        /// cubes whose index set contains that entry's index set.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpSet<a>, Tuple<e, f>>, BoolExpr> MakeCoverFunction<a,b,e,f>(FSharpList<Tuple<BoolExpr, Tuple<FSharpSet<a>, b>>> primeCubes)
        {
            return new CoveringDisjunction<a, b, e, f>(primeCubes);
        }

        /// <summary>
        /// Sums the cost of each member of m by looking it up in costFunction. Map lookup raises
        /// KeyNotFoundException for a member with no cost. An empty set costs 0. Example: costs
        /// {p:2, q:3} and m {p,q} give 5.
        /// </summary>
        internal static int TotalCost(FSharpMap<BoolExpr, int> costFunction, FSharpSet<BoolExpr> m)
        {
            FSharpList<int> list = ListModule.Map<BoolExpr, int>(new LogicMin.CostLookup(costFunction), SetModule.ToList<BoolExpr>(m));
            if (list.TailOrNull == null)
            {
                return 0;
            }
            int num = 0;
            FSharpList<int> list2 = list;
            FSharpList<int> tailOrNull = list2.TailOrNull;
            // The loop stops at the empty-list node, so it adds each real element once. The
            // checked addition throws on int overflow.
            while (tailOrNull != null)
            {
                int headOrDefault = list2.HeadOrDefault;
                num = checked(num + headOrDefault);
                list2 = tailOrNull;
                tailOrNull = list2.TailOrNull;
            }
            return num;
        }

        /// <summary>
        /// Renders a cube as one character per atom in atomL order: "1" for an atom in pos, "0" for
        /// one in neg, and "*" for one in neither. Example: atoms [a;b;c], pos {a}, neg {c} gives
        /// "1*0". A pos member takes "1" even if it is also in neg.
        /// </summary>
        internal static String CubeToString(FSharpSet<BoolExpr> pos, FSharpSet<BoolExpr> neg, FSharpList<BoolExpr> atomL)
        {
            if (atomL.TailOrNull != null)
            {
            }
            else
            {
                return "";
            }

            FSharpList<BoolExpr> list = atomL;
            BoolExpr head = list.HeadOrDefault;
            FSharpList<BoolExpr> tail = list.TailOrNull;
            String text;
            if (SetModule.Contains<BoolExpr>(head, pos))
            {
                text = "1";
            }
            else if (SetModule.Contains<BoolExpr>(head, neg))
            {
                text = "0";
            }
            else
            {
                text = "*";
            }
            return text + LogicMin.CubeToString(pos, neg, tail);
        }

        /// <summary>
        /// Formats a table entry as its sorted index set in braces, followed by a colon and the
        /// cube string. Example: idx {5,1} with the cube above gives "{1,5}:1*0".
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
        {
			1,
			2
        })]
        public static String QuineCube2BitvecStr<a>(FSharpList<BoolExpr> atomL, FSharpSet<a> idx, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> _arg1)
        {
            FSharpSet<BoolExpr> pos = _arg1.Item1;
            FSharpSet<BoolExpr> neg = _arg1.Item2;
            // The set is turned into a list and sorted so that the output order depends only on
            // the values. Each value is formatted by ValueFormatter.
            FSharpList<a> sortedIdx = ListModule.Sort<a>(SetModule.ToList<a>(idx));
            return "{" + String.Join(",", ListModule.Map<a, String>(LogicMin.ValueFormatter<a>.Instance, sortedIdx)) + "}" + ":" + LogicMin.CubeToString(pos, neg, atomL);
        }

        /// <summary>
        /// Writes the whole table to Console.Out as nested HTML. The header row has one "order k"
        /// cell per column, for k from 0 up to the column count minus 1. The body row has one cell
        /// per column, holding a table with one row per group, and each group holds a table with
        /// one row per cube string.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
        {
			1,
			1
        })]
        public static void QuineTable2Html(FSharpList<BoolExpr> atomL, FSharpList<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>> qt)
        {
            PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> tableOpen = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<table>\n");
            PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, tableOpen);
            PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> headerRowOpen = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<tr>\n");
            PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, headerRowOpen);
            int lastOrder = checked((int)qt.Length - 1);
            int firstOrder = 0;
            int num;
            // With an empty table lastOrder is -1, so the header row is written with no cells.
            if (lastOrder >= firstOrder)
            {
                int item = firstOrder;
                while (true)
                {
                    PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int> orderHeader = new PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>("  <th>order %d</th>\n");
                    FSharpFunc<int, Unit> printOrder = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, Unit>>(Console.Out, orderHeader);
                    num = item;
                    printOrder.Invoke(num);
                    if (item == lastOrder)
                    {
                        break;
                    }
                    item++;
                }
            }
            PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> headerRowClose = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</tr>\n");
            PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, headerRowClose);
            PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> bodyRowOpen = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<tr>\n");
            PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, bodyRowOpen);
            FSharpList<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>> list = qt;
            FSharpList<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>> tailOrNull = list.TailOrNull;
            // Each loop stops at the empty-list node, so it visits every real element once. Empty
            // columns or groups still emit their opening and closing tags.
            while (tailOrNull != null)
            {
                FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>> headOrDefault = list.HeadOrDefault;
                PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> columnOpen = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<td><table>\n");
                PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, columnOpen);
                FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>> list2 = headOrDefault;
                FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>> tailOrNull2 = list2.TailOrNull;
                while (tailOrNull2 != null)
                {
                    FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>> headOrDefault2 = list2.HeadOrDefault;
                    PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> groupOpen = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<tr><td><table>\n");
                    PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, groupOpen);
                    FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>> list3 = headOrDefault2;
                    FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>> tailOrNull3 = list3.TailOrNull;
                    while (tailOrNull3 != null)
                    {
                        Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> headOrDefault3 = list3.HeadOrDefault;
                        PrintfFormat<FSharpFunc<String, Unit>, TextWriter, Unit, Unit, String> cubeRow = new PrintfFormat<FSharpFunc<String, Unit>, TextWriter, Unit, Unit, String>("  <tr><td>%s</td></tr>\n");
                        FSharpFunc<String, Unit> printCube = PrintfModule.PrintFormatToTextWriter<FSharpFunc<String, Unit>>(Console.Out, cubeRow);
                        // Cube strings are inserted into the HTML exactly as QuineCube2BitvecStr
                        // returns them.
                        string arg = QuineCube2BitvecStr<int>(atomL, headOrDefault3.Item1, headOrDefault3.Item2);
                        printCube.Invoke(arg);
                        list3 = tailOrNull3;
                        tailOrNull3 = list3.TailOrNull;
                    }
                    PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> groupClose = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</table></td></tr>\n");
                    PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, groupClose);
                    list2 = tailOrNull2;
                    tailOrNull2 = list2.TailOrNull;
                }
                PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> columnClose = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</table></td>\n");
                PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, columnClose);
                list = tailOrNull;
                tailOrNull = list.TailOrNull;
            }
            PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> bodyRowClose = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</tr>\n");
            PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, bodyRowClose);
            PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> tableClose = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</table>\n");
            PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, tableClose);
        }

        /// <summary>
        /// Evaluates a BoolExpr under the truth assignment captured at construction, through
        /// Expressions.EvalBoolExpr.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AssignmentEvaluator : FSharpFunc<BoolExpr, Boolean>
        {
            public FSharpMap<BoolExpr, bool> Assignment;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AssignmentEvaluator(FSharpMap<BoolExpr, bool> rho)
            {
                this.Assignment = rho;
            }
            public override Boolean Invoke(BoolExpr e)
            {
                return Expressions.EvalBoolExpr(this.Assignment, e);
            }
        }

        /// <summary>
        /// Predicate used by GroupByCount. It is true when the index set inside the entry has
        /// exactly ExpectedCount members.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SetSizeMatcher<a,b,c> : FSharpFunc<Tuple<a, Tuple<FSharpSet<b>, c>>, bool>
        {
            public int ExpectedCount;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SetSizeMatcher(int expectedCount)
            {
                this.ExpectedCount = expectedCount;
            }
            public override bool Invoke(Tuple<a, Tuple<FSharpSet<b>, c>> tupledArg)
            {
                a item = tupledArg.Item1;
                Tuple<FSharpSet<b>, c> item2 = tupledArg.Item2;
                FSharpSet<b> item3 = item2.Item1;
                return SetModule.Count<b>(item3) == ExpectedCount;
            }
        }

        /// <summary>
        /// Flattens one column of the table, a list of groups, into a single list of entries.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ListConcatenator : FSharpFunc<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>, FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ListConcatenator()
            {
            }
            public override FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>> Invoke(FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>> lists)
            {
                return ListModule.Concat<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>(lists);
            }
            /// <summary>
            /// The function captures no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly ListConcatenator Instance = new ListConcatenator();
        }

        /// <summary>
        /// Evaluates a BoolExpr under the captured assignment. Its behaviour is identical to
        /// AssignmentEvaluator.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BoolExprEvaluator : FSharpFunc<BoolExpr, bool>
        {
            public FSharpMap<BoolExpr, bool> Assignment;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BoolExprEvaluator(FSharpMap<BoolExpr, bool> rho)
            {
                this.Assignment = rho;
            }
            public override Boolean Invoke(BoolExpr e)
            {
                return Expressions.EvalBoolExpr(this.Assignment, e);
            }
        }

        /// <summary>
        /// Holds idx for SubsetFilter. It tests idx against the index set in the second part of
        /// each entry and ignores the first part.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SubsetPredicate<a,g,h> : FSharpFunc<Tuple<g, Tuple<FSharpSet<a>, h>>, bool>
        {
            public FSharpSet<a> idx;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SubsetPredicate(FSharpSet<a> idx)
            {
                this.idx = idx;
            }
            public override bool Invoke(Tuple<g, Tuple<FSharpSet<a>, h>> tupledArg)
            {
                Tuple<FSharpSet<a>, h> item = tupledArg.Item2;
                return SetModule.IsSubset<a>(this.idx, item.Item1);
            }
        }

        /// <summary>
        /// Picks the BoolExpr name out of a (name, cube) pair, for use in the list map inside
        /// CoveringDisjunction.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrimeCubeSelector<a,b> : FSharpFunc<Tuple<BoolExpr, Tuple<FSharpSet<a>, b>>, BoolExpr>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrimeCubeSelector()
            {
            }
            public override BoolExpr Invoke(Tuple<BoolExpr, Tuple<FSharpSet<a>, b>> tupledArg)
            {
                return tupledArg.Item1;
            }
            internal static readonly PrimeCubeSelector<a,b> Instance = new PrimeCubeSelector<a,b>();
        }

        /// <summary>
        /// Holds the named prime cubes. For an entry with index set S, it returns the disjunction
        /// of the names of every prime whose index set contains S.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CoveringDisjunction<a,b,e,f> : FSharpFunc<Tuple<FSharpSet<a>, Tuple<e, f>>, BoolExpr>
        {
            public FSharpList<Tuple<BoolExpr, Tuple<FSharpSet<a>, b>>> primeCubes;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CoveringDisjunction(FSharpList<Tuple<BoolExpr, Tuple<FSharpSet<a>, b>>> primeCubes)
            {
                this.primeCubes = primeCubes;
            }
            public override BoolExpr Invoke(Tuple<FSharpSet<a>, Tuple<e, f>> tupledArg)
            {
                FSharpSet<a> item = tupledArg.Item1;
                // Filtering happens before mapping, so the disjunction lists only the primes that
                // cover S, in their order within primeCubes.
                FSharpList<Tuple<BoolExpr, Tuple<FSharpSet<a>, b>>> list = ListModule.Filter<Tuple<BoolExpr, Tuple<FSharpSet<a>, b>>>(LogicMin.SubsetFilter<a, BoolExpr, b>(item), this.primeCubes);
                return Expressions.MkListDisj(ListModule.Map<Tuple<BoolExpr, Tuple<FSharpSet<a>, b>>, BoolExpr>(LogicMin.PrimeCubeSelector<a,b>.Instance, list));
            }
        }

        /// <summary>
        /// Maps one BoolExpr to its cost via Map.find, which throws when the expression has no
        /// entry.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CostLookup : FSharpFunc<BoolExpr, int>
        {
            public FSharpMap<BoolExpr, int> costFunction;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CostLookup(FSharpMap<BoolExpr, int> costFunction)
            {
                this.costFunction = costFunction;
            }
            public override int Invoke(BoolExpr p)
            {
                return MapModule.Find<BoolExpr, int>(p, this.costFunction);
            }
        }

        /// <summary>
        /// Gives the summed cost of a set of BoolExprs by delegating to TotalCost with the captured
        /// cost map.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SetCostFunction : FSharpFunc<FSharpSet<BoolExpr>, int>
        {
            public FSharpMap<BoolExpr, int> costFunction;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SetCostFunction(FSharpMap<BoolExpr, int> costFunction)
            {
                this.costFunction = costFunction;
            }
            public override int Invoke(FSharpSet<BoolExpr> m)
            {
                return LogicMin.TotalCost(this.costFunction, m);
            }
        }

        /// <summary>
        /// Replaces a BoolExpr by its entry in primeExpand. A key with no entry throws
        /// KeyNotFoundException.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrimeExpander : FSharpFunc<BoolExpr, BoolExpr>
        {
            public FSharpMap<BoolExpr, BoolExpr> primeExpand;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrimeExpander(FSharpMap<BoolExpr, BoolExpr> primeExpand)
            {
                this.primeExpand = primeExpand;
            }
            public override BoolExpr Invoke(BoolExpr p)
            {
                return MapModule.Find<BoolExpr, BoolExpr>(p, this.primeExpand);
            }
        }

        /// <summary>
        /// Expands each member of a set through PrimeExpander and combines the results with
        /// MkListDisj. The order follows the set's ordering.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrimeSetExpander : FSharpFunc<FSharpSet<BoolExpr>, BoolExpr>
        {
            public FSharpMap<BoolExpr, BoolExpr> primeExpand;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrimeSetExpander(FSharpMap<BoolExpr, BoolExpr> primeExpand)
            {
                this.primeExpand = primeExpand;
            }
            public override BoolExpr Invoke(FSharpSet<BoolExpr> m)
            {
                FSharpList<BoolExpr> list = ListModule.Map<BoolExpr, BoolExpr>(new LogicMin.PrimeExpander(this.primeExpand), SetModule.ToList<BoolExpr>(m));
                return Expressions.MkListDisj(list);
            }
        }

        /// <summary>
        /// True only for sets whose TotalCost equals the captured minCost exactly. Every set of
        /// that cost is accepted, not just one.
        /// </summary>
        [global::System.Serializable]
        internal sealed class MinCostPredicate : FSharpFunc<FSharpSet<BoolExpr>, bool>
        {
            public FSharpMap<BoolExpr, int> costFunction;
            public int minCost;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MinCostPredicate(FSharpMap<BoolExpr, int> costFunction, int minCost)
            {
                this.costFunction = costFunction;
                this.minCost = minCost;
            }
            public override Boolean Invoke(FSharpSet<BoolExpr> m)
            {
                return LogicMin.TotalCost(this.costFunction, m) == this.minCost;
            }
        }

        /// <summary>
        /// Turns a value into text by the same rule as FormatAssignment: IFormattable with the
        /// invariant culture first, otherwise ToString. A null value or a null result becomes "".
        /// </summary>
        [global::System.Serializable]
        internal sealed class ValueFormatter<a> : FSharpFunc<a, String>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ValueFormatter()
            {
            }
            public override String Invoke(a value)
            {
                Object value2 = (Object)value;
                if (!(value2 is IFormattable))
                {
                    if (null == value2)
                    {
                        return "";
                    }
                    a tmpValue2 = value;
                    String result2 = tmpValue2.ToString();
                    if (result2 != null)
                    {
                        return result2;
                    }
                    return "";

                }
                IFormattable formattable = (IFormattable)value2;
                String result = formattable.ToString((string)null, global::System.Globalization.CultureInfo.InvariantCulture);
                if (result != null)
                {
                    return result;
                }
                return "";
            }
            internal static readonly LogicMin.ValueFormatter<a> Instance = new LogicMin.ValueFormatter<a>();
        }

        /// <summary>
        /// Returns the QName from a (QName, QType) pair and discards the type.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QNameSelector : FSharpFunc<Tuple<QName, Cyvenia.Core.Types.QType>, QName>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal QNameSelector()
            {
            }
            public override QName Invoke(Tuple<QName, Cyvenia.Core.Types.QType> tupledArg)
            {
                QName item = tupledArg.Item1;
                // item2 not used
                return item;
            }
            internal static readonly QNameSelector Instance = new QNameSelector();
        }

        /// <summary>
        /// Appends "+" to a string.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PositiveSuffixer : FSharpFunc<String, String>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PositiveSuffixer()
            {
            }
            public override String Invoke(String s)
            {
                return s + "+";
            }
            internal static readonly PositiveSuffixer Instance = new PositiveSuffixer();
        }

        /// <summary>
        /// Appends "-" to a string.
        /// </summary>
        [global::System.Serializable]
        internal sealed class NegativeSuffixer : FSharpFunc<String, String>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NegativeSuffixer()
            {
            }
            public override String Invoke(String s)
            {
                return s + "-";
            }
            internal static readonly NegativeSuffixer Instance = new NegativeSuffixer();
        }

        /// <summary>
        /// Wraps a string as "_" plus the string plus "+". Example: "x" becomes "_x+".
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrefixedPositiveSuffixer : FSharpFunc<String, String>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrefixedPositiveSuffixer()
            {
            }
            public override String Invoke(String s)
            {
                return "_" + s + "+";
            }
            internal static readonly PrefixedPositiveSuffixer Instance = new PrefixedPositiveSuffixer();
        }

        /// <summary>
        /// Wraps a string as "_" plus the string plus "-". Example: "x" becomes "_x-".
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrefixedNegativeSuffixer : FSharpFunc<String, String>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrefixedNegativeSuffixer()
            {
            }
            public override String Invoke(String s)
            {
                return "_" + s + "-";
            }
            internal static readonly PrefixedNegativeSuffixer Instance = new PrefixedNegativeSuffixer();
        }
    }
}
