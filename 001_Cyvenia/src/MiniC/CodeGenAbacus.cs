/*
 * Computes backward may and must liveness sets per command line from a map of numbered commands.
 * It turns live sets into per-variable line intervals and interference edges, colors the
 * interference graph, and writes it as a Graphviz DOT graph. It also lays out memory addresses for
 * globals, locals without registers and temporaries. LivenessAnalysis keeps its two maps in
 * FSharpRef cells that the lookup helpers and lambdas read while the fixed-point loop overwrites
 * them. Every lookup helper turns a missing key into an empty set or map instead of letting the
 * exception escape. The address folds thread a (next address, name map) pair, so a later layout
 * can continue from an earlier size.
 */
namespace Cyvenia.MiniC;

using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using static Types;
using static GlobalVars;

public static partial class CodeGenAbacus {

  /// <summary>
  /// Looks up the may-live set for line; MapModule.Find throws on a missing key, and the catch
  /// turns that into an empty set.
  /// </summary>
  internal static FSharpSet<string> MayVarsAt(FSharpRef<FSharpMap<int, FSharpSet<string>>> mayVarMap, int line)
  {
    FSharpSet<string> result;
    try { result = MapModule.Find(line, mayVarMap.contents); } catch (Exception e) { result = SetModule.Empty<string>(); }
    return result;
  }

  /// <summary>
  /// Same lookup on the must-live map, with the same empty-set fallback.
  /// </summary>
  internal static FSharpSet<string> MustVarsAt(FSharpRef<FSharpMap<int, FSharpSet<string>>> mstVarMap, int line)
  {
    FSharpSet<string> result;
    try { result = MapModule.Find(line, mstVarMap.contents); } catch (Exception e) { result = SetModule.Empty<string>(); }
    return result;
  }

  /// <summary>
  /// Builds the per-successor step of LivenessAnalysis: for a successor l_, its recorded may set
  /// minus the variables written by the command at line. The map cell is read when the lambda runs,
  /// so it sees values stored earlier in the current sweep. cmdp must contain line, since that Find
  /// is not caught.
  /// </summary>
  internal static FSharpFunc<int, FSharpSet<string>> MayVarsFuncOf(FSharpMap<int, CmdType> cmdp, FSharpRef<FSharpMap<int, FSharpSet<string>>> mayVarMap, int line)
  {
    var res = new Lambda<int, FSharpSet<string>>(l_ =>
      {
        FSharpSet<string> result;
        try { result = MapModule.Find(l_, mayVarMap.contents); } catch (Exception e) { result = SetModule.Empty<string>(); }
        // Example: if successor l_ holds {x,y} and the command at line writes x, the result is
        // {y}.
        return result - Types.WrittenByCmd(MapModule.Find(line, cmdp));
      }); // end of lambda abstraction
    return res;
  }

  /// <summary>
  /// Must-set counterpart of MayVarsFuncOf, with the same empty fallback and the same removal of
  /// this command's writes.
  /// </summary>
  internal static FSharpFunc<int, FSharpSet<string>> MustVarsFuncOf(FSharpMap<int, CmdType> cmdp, FSharpRef<FSharpMap<int, FSharpSet<string>>> mstVarMap, int line)
  {
    var res = new Lambda<int, FSharpSet<string>>(l_ =>
      {
        FSharpSet<string> result;
        try { result = MapModule.Find(l_, mstVarMap.contents); } catch (Exception e) { result = SetModule.Empty<string>(); }
        return result - Types.WrittenByCmd(MapModule.Find(line, cmdp));
      }); // end of lambda abstraction
    return res;
  }

  /// <summary>
  /// Joins the elements with commas in the set's ascending order, each rendered through ToString;
  /// the identity map only serves to reach an array.
  /// </summary>
  internal static String JoinElements<B>(FSharpSet<B> vs)
  {
    return string.Join(",", SetModule.ToArray(SetModule.Map(FuncConvert.FromFunc((B vd) => { return vd; }), vs)));
  }

  /// <summary>
  /// Runs a backward fixed-point liveness pass over cmdp and returns (must map, may map) in that
  /// order; when optOstr is Some, every sweep also prints each line's sets.
  /// </summary>
  public static Tuple<FSharpMap<int, FSharpSet<string>>, FSharpMap<int, FSharpSet<string>>> LivenessAnalysis<A>(FSharpOption<A> optOstr, FSharpMap<int, CmdType> cmdp) where A : TextWriter
  {
    // MapModule.ToList yields ascending line order, so the reverse visits the highest line first;
    // in straight-line code a line's successor has then already been updated in the same sweep.
    FSharpList<Tuple<int, CmdType>> map = ListModule.Reverse(MapModule.ToList(cmdp));
    // Every line starts with an empty set, so each line has an entry and the first sweep compares
    // against empty.
    FSharpRef<FSharpMap<int, FSharpSet<string>>> mayVarMap = new FSharpRef<FSharpMap<int, FSharpSet<string>>>(MapModule.Map(FuncConvert.FromFunc((int key, CmdType value) => { return SetModule.Empty<string>(); }), cmdp));
    FSharpRef<FSharpMap<int, FSharpSet<string>>> mstVarMap = new FSharpRef<FSharpMap<int, FSharpSet<string>>>(MapModule.Map(FuncConvert.FromFunc((int key, CmdType value) => { return SetModule.Empty<string>(); }), cmdp));
    // An F# option's None is represented as null, hence the null checks here and at the print
    // sites.
    var ostr = (optOstr == null) ? null : optOstr.Value;
    if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<A>>(optOstr, null))
    {
        PrintfModule.PrintFormatToTextWriter(
          ostr,
          new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("-----------------------------------------\n"));
    }
    bool changed = true;
    while (changed) {
      changed = false;
      {
        FSharpList<Tuple<int, CmdType>> rest = map;
        // TailOrNull is null only on the empty list, so the loop handles every element, including
        // the last one, whose tail is the empty list; for an empty cmdp it does nothing.
        FSharpList<Tuple<int, CmdType>> tail = rest.TailOrNull;
        while (!(tail == null))
        {
          Tuple<int, CmdType> entry = rest.HeadOrDefault;
          {
            int l = entry.Item1;
            CmdType cmd = entry.Item2;
            FSharpSet<int> suc = Types.SuccOfCmd(l, cmd);
            // The may set after the command is the union over all successors; with no successors,
            // UnionMany gives the empty set.
            FSharpSet<string> outIn = SetModule.UnionMany(SetModule.Map(MayVarsFuncOf(cmdp, mayVarMap, l), suc));
            FSharpSet<string> outInP;
            // Must-live is the intersection over successors; IntersectMany throws when there are
            // none, and the catch gives exit lines an empty must set.
            try { outInP = SetModule.IntersectMany(SetModule.Map(MustVarsFuncOf(cmdp, mstVarMap, l), suc)); } catch (Exception e) { outInP = SetModule.Empty<string>(); }
            FSharpSet<string> inStat, inStatP;
            // The successors' sets come without this command's writes (MayVarsFuncOf and
            // MustVarsFuncOf remove them), so each entry set is reads plus what stays live after.
            inStat = Types.MayReadByCmd(cmd) + outIn;
            inStatP = Types.MustReadByCmd(cmd) + outInP;
            // The old values are read before they are overwritten below, so the comparison is
            // against the last sweep's result or the initial empty set.
            FSharpSet<string> oldIn = MayVarsAt(mayVarMap, l);
            FSharpSet<string> oldInP = MustVarsAt(mstVarMap, l);
            // The leading changed test keeps the flag set once any line in this sweep differs; it
            // is cleared only at the start of the next sweep.
            if (changed || !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpSet<string>>(oldIn, inStat)) { changed = true; }
            if (changed || !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpSet<string>>(oldInP, inStatP)) { changed = true; }
            // Storing at once lets lines visited later in the same sweep see this line's new sets.
            mayVarMap.contents = mayVarMap.contents.Add(l, inStat);
            mstVarMap.contents = mstVarMap.contents.Add(l, inStatP);
          }

          rest = tail;
          tail = rest.TailOrNull;
        }
        // The table is printed after every sweep, not only the last, so the output shows the sets
        // converging.
        if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<A>>(optOstr, null))
        {
          ostr = (optOstr == null) ? null : optOstr.Value;
          rest = map;
          tail = rest.TailOrNull;
          while (!(tail == null))
          {
            Tuple<int, CmdType> printed = rest.HeadOrDefault;
            {
              int l = printed.Item1;
              // Each row is the line number padded to four digits, then the must set, then the may
              // set, e.g. 0007 : {x} ⊆ {x,y}.
              PrintfModule.PrintFormatToTextWriter(
                ostr,
                new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<int, string, string>>("%04d : {%s} ⊆ {%s}\n")).Invoke(l).Invoke(JoinElements(MustVarsAt(mstVarMap, l))).Invoke(JoinElements(MayVarsAt(mayVarMap, l)));
            }

            rest = tail;
            tail = rest.TailOrNull;
          }

          PrintfModule.PrintFormatToTextWriter(
            ostr,
            new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("-----------------------------------------\n"));
        }
      }
    } // end while
    return new Tuple<FSharpMap<int, FSharpSet<string>>, FSharpMap<int, FSharpSet<string>>>(mstVarMap.contents, mayVarMap.contents);
  }

  internal static FSharpSet<string> MayVarsLookup(FSharpRef<FSharpMap<int, FSharpSet<string>>> mayVarMap, int line)
  {
    FSharpSet<string> result;
    try { result = MapModule.Find(line, mayVarMap.contents); } catch (Exception e) { result = SetModule.Empty<string>(); }
    return result;
  }

  internal static FSharpSet<string> MustVarsLookup(FSharpRef<FSharpMap<int, FSharpSet<string>>> mstVarMap, int line)
  {
    FSharpSet<string> result;
    try { result = MapModule.Find(line, mstVarMap.contents); } catch (Exception e) { result = SetModule.Empty<string>(); }
    return result;
  }

  /// <summary>
  /// Returns the predecessor set recorded for line, or an empty set when line has no entry.
  /// </summary>
  internal static FSharpSet<int> PredecessorsOf(FSharpRef<FSharpMap<int, FSharpSet<int>>> predMap, int line)
  {
    FSharpSet<int> result;
    try { result = MapModule.Find(line, predMap.contents); } catch (Exception e) { result = SetModule.Empty<int>(); }
    return result;
  }

  internal static String JoinEntries<A>(FSharpSet<A> vs)
  {
    return string.Join(",", SetModule.ToArray(SetModule.Map(FuncConvert.FromFunc((A vd) => { return vd; }), vs)));
  }

  /// <summary>
  /// Returns the variable-to-lines map recorded for line in defMap, or an empty map if line is
  /// absent.
  /// </summary>
  internal static FSharpMap<string, FSharpSet<int>> DefinitionsAt(FSharpRef<FSharpMap<int, FSharpMap<string, FSharpSet<int>>>> defMap, int line)
  {
    FSharpMap<string, FSharpSet<int>> result;
    try { result = MapModule.Find(line, defMap.contents); } catch (Exception e) { result = MapModule.Empty<string, FSharpSet<int>>(); }
    return result;
  }

  internal static FSharpMap<string, FSharpSet<int>> AccessesAt(FSharpRef<FSharpMap<int, FSharpMap<string, FSharpSet<int>>>> accMap, int line)
  {
    FSharpMap<string, FSharpSet<int>> result;
    try { result = MapModule.Find(line, accMap.contents); } catch (Exception e) { result = MapModule.Empty<string, FSharpSet<int>>(); }
    return result;
  }

  internal static FSharpSet<int> PredecessorsOrEmpty(FSharpRef<FSharpMap<int, FSharpSet<int>>> predMap, int line)
  {
    FSharpSet<int> result;
    try { result = MapModule.Find(line, predMap.contents); } catch (Exception e) { result = SetModule.Empty<int>(); }
    return result;
  }

  /// <summary>
  /// The F# map indexer throws KeyNotFoundException for a missing line, which becomes an empty
  /// successor set here.
  /// </summary>
  internal static FSharpSet<int> SuccessorsOf(FSharpRef<FSharpMap<int, FSharpSet<int>>> succ, int line)
  {
    FSharpSet<int> result;
    try { result = succ.contents[line]; } catch (Exception e) { result = SetModule.Empty<int>(); }
    return result;
  }

  /// <summary>
  /// Returns an action that widens v's (first, last) interval to cover line; a variable seen for
  /// the first time starts at (line, line).
  /// </summary>
  internal static FSharpFunc<string, Unit> RecordRangeAt(FSharpRef<FSharpMap<string, Tuple<int, int>>> rangeMap, int line)
  {
    var res = new Lambda<string, Unit>(v =>
      {
        FSharpMap<string, Tuple<int, int>> map1 = rangeMap.contents;
        Tuple<int, int> range;
        try { range = MapModule.Find(v, rangeMap.contents); } catch (Exception e) { range = new Tuple<int, int>(line, line); }
        int first = range.Item1;
        int last = range.Item2;
        int min = Math.Min(first, line);
        int max = Math.Max(last, line);
        rangeMap.contents = map1.Add(v, new Tuple<int, int>(min, max));
        return null;
    });
    return res;
  }

  /// <summary>
  /// Builds one interval per variable, from the lowest to the highest line where it is live; gaps
  /// do not split it, so a variable live at 2 and 9 only gets (2,9).
  /// </summary>
  public static FSharpMap<string, Tuple<int, int>> getLiveIntervals(FSharpMap<int, FSharpSet<string>> activeVars)
  {
    FSharpRef<FSharpMap<string, Tuple<int, int>>> rangeMap = new FSharpRef<FSharpMap<string, Tuple<int, int>>>(MapModule.Empty<string, Tuple<int, int>>());
    FSharpFunc<int, FSharpFunc<FSharpSet<string>, Unit>> step;
    step = new Lambda<int, FSharpFunc<FSharpSet<string>, Unit>>(l => {
        return new Lambda<FSharpSet<string>, Unit>(vars => {
          SetModule.Iterate(RecordRangeAt(rangeMap, l), vars);
                    return null;
                });
        });
    // Each (line, vars) entry calls RecordRangeAt for every variable in vars, all sharing the one
    // rangeMap cell.
    MapModule.Iterate(step, activeVars);
    return rangeMap.contents;
  }

  /// <summary>
  /// Curried as (accumulated edges, line, value), the shape of a folder over a map keyed by line;
  /// the edges come from the liveVars and usedVars entries for that line.
  /// </summary>
  internal static FSharpFunc<FSharpSet<Tuple<string, string>>, FSharpFunc<int, FSharpFunc<A, FSharpSet<Tuple<string, string>>>>> InterferencePairsAt<A>(FSharpMap<int, FSharpSet<string>> liveVars, FSharpMap<int, FSharpSet<string>> usedVars)
  {
    var res = new Lambda<FSharpSet<Tuple<string, string>>, FSharpFunc<int, FSharpFunc<A, FSharpSet<Tuple<string, string>>>>>(igedges =>
      {
        var perLine = new Lambda<int, FSharpFunc<A, FSharpSet<Tuple<string, string>>>>(line =>
          {
            return new Lambda<A, FSharpSet<Tuple<string, string>>>(item => {
              FSharpSet<Tuple<string, string>> addvar = SetModule.Empty<Tuple<string, string>>();
              // A line missing from either map counts as an empty set, which adds no edges.
              FSharpSet<string> lv = liveVars.ContainsKey(line) ? liveVars[line] : SetModule.Empty<string>();
              FSharpSet<string> uv = usedVars.ContainsKey(line) ? usedVars[line] : SetModule.Empty<string>();
              IEnumerator<string> enumerator1 = ((IEnumerable<string>)lv).GetEnumerator();
              try {
                while (enumerator1.MoveNext())
                {
                  var liveVar = enumerator1.Current;
                  {
                    string l_1 = liveVar;
                    IEnumerator<string> enumerator2 = ((IEnumerable<string>)uv).GetEnumerator();
                    try {
                      while (enumerator2.MoveNext())
                      {
                        var usedVar = enumerator2.Current;
                        {
                          string u = usedVar;
                          // Equal names are skipped; every other pair goes in both directions,
                          // e.g. live {a,b} with used {a} adds (b,a) and (a,b).
                          if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<string>(l_1, u)) {
                            addvar = SetModule.Add(new Tuple<string, string>(l_1, u), addvar);
                            addvar = SetModule.Add(new Tuple<string, string>(u, l_1), addvar);
                          }
                        }
                      }
                    } finally {
                      enumerator2.Dispose();
                    }
                  }
                }
              } finally {
                enumerator1.Dispose();
              }
              // The line's edges are unioned into the incoming set, so a pair found on several
              // lines is kept once.
              return addvar + igedges;
          });
        }); // end of lambda abstraction
      return perLine;
    }); // end of lambda abstraction
    return res;
  }

  /// <summary>
  /// Returns a function that drops vd from a node's neighbour set and recomputes the degree as the
  /// size of what remains, discarding the tuple's old second item.
  /// </summary>
  internal static FSharpFunc<Tuple<C, D, FSharpSet<B>>, Tuple<C, int, FSharpSet<B>>> NodeSimplifierOf<B, C, D>(B vd)
  {
    var res = new Lambda<Tuple<C, D, FSharpSet<B>>, Tuple<C, int, FSharpSet<B>>>(t =>
      {
        C cd = t.Item1;
        FSharpSet<B> bs = SetModule.Remove(vd, t.Item3);
        int degree = bs.Count;
        return new Tuple<C, int, FSharpSet<B>>(cd, degree, bs);
    }); // end of lambda abstraction
    return res;
  }

  /// <summary>
  /// Returns the smallest value not below i that colset lacks, e.g. {1,2,4} from i=1 gives 3; the
  /// checked add throws OverflowException instead of wrapping.
  /// </summary>
  internal static int FirstFreeColor(FSharpSet<int> colset, int i)
  {
    while (colset.Contains(i)) {
      i = checked(i + 1);
    }
    return i;
  }

  /// <summary>
  /// Curried comparer on the second item of each tuple: equal values give 0, otherwise
  /// Operators.Compare decides.
  /// </summary>
  internal static FSharpFunc<Tuple<B, C, D>, FSharpFunc<Tuple<B, C, E>, int>> DegreeOrdering<B, C, D, E>()
  {
    var res = new Lambda<Tuple<B, C, D>, FSharpFunc<Tuple<B, C, E>, int>>(first =>
      {
        var cmp = new Lambda<Tuple<B, C, E>, int>(second =>
          {
            C firstDegree = first.Item2;
            C secondDegree = second.Item2;
            return ((!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<C>(firstDegree, secondDegree)) ? Operators.Compare(firstDegree, secondDegree) : 0);
          }); // end of lambda abstraction
        return cmp;
    }); // end of lambda abstraction
    return res;
  }

  /// <summary>
  /// Builds one (node, 0, neighbours) tuple per node and hands the list to SimplifyAndColor,
  /// returning its node-to-color map.
  /// </summary>
  public static FSharpMap<A, int> ChaitinBriggsColoring<A>(FSharpSet<A> nodesIG, FSharpSet<Tuple<A, A>> edgesIG)
  {
    FSharpFunc<A, Tuple<A, int, FSharpSet<A>>> step;
    step = new Lambda<A, Tuple<A, int, FSharpSet<A>>>(vd => {
        // Neighbours come only from pairs whose first item is vd, so a pair listed in one
        // direction shows up in one node's set only.
        IEnumerable<A> vneighs = from t in edgesIG where t.Item1.Equals(vd) select t.Item2;
        return new Tuple<A, int, FSharpSet<A>>(vd, 0, new FSharpSet<A>(vneighs));
    });
    return SimplifyAndColor(ListModule.Map(step, SetModule.ToList(nodesIG)));
  }

  /// <summary>
  /// Maps color numbers 1 to 18 to Graphviz color names for node fill; any other number, including
  /// 0, gives white.
  /// </summary>
  internal static String ColorName(int c)
  {
    switch (c)
    {
      case 1: return "red";
      case 2: return "yellow";
      case 3: return "green";
      case 4: return "aquamarine";
      case 5: return "orange";
      case 6: return "magenta";
      case 7: return "maroon";
      case 8: return "lightgray";
      case 9: return "plum";
      case 10: return "brown";
      case 11: return "sienna";
      case 12: return "sandybrown";
      case 13: return "orange";
      case 14: return "cornflowerblue";
      case 15: return "seagreen";
      case 16: return "moccasin";
      case 17: return "salmon";
      case 18: return "darkgoldenrod";
      default: return "white";
    }
  }

  /// <summary>
  /// Writes an undirected Graphviz DOT graph: one filled node per variable labeled name:R plus its
  /// color number, then one line per edge pair.
  /// </summary>
  public static void InferenceGraph2DotFile(TextWriter ostr, FSharpMap<string, int> colorMap, FSharpSet<string> nodesIG, FSharpSet<Tuple<string, string>> edgesIG)
  {
    var printNode = (string v, int c) => {
        ostr.Write(v);
        ostr.Write(" ");
        ostr.Write("[label=\"");
        ostr.Write(v);
        ostr.Write(":R");
        ostr.Write(c);
        ostr.Write("\"");
        ostr.Write(",fillcolor=" + ColorName(c));
        ostr.Write(",style=\"filled\"");
        ostr.Write(",shape=ellipse];\n");
    };
    FSharpFunc<string, Unit> step1 = FuncConvert.FromFunc((string v) => {
      int c;
      // A node missing from colorMap is drawn with color 1.
      try { c = colorMap[v]; } catch { c = 1; }
      printNode(v, c);
      return (Unit)null;
    });
    FSharpFunc<Tuple<string, string>, Unit> visitEdges = FuncConvert.FromFunc((Tuple<string, string> tup) => {
      ostr.Write("\"" + tup.Item1 + "\""); ostr.Write(" -- \""); ostr.Write(tup.Item2); ostr.Write("\"\n");
      return (Unit)null;
    });
    ostr.WriteLine("graph G {");
    // Iterate over node set
    SetModule.Iterate(step1, nodesIG);
    // Iterate over edges
    SetModule.Iterate(visitEdges, edgesIG);
    // Finish dot file
    ostr.WriteLine("}");
  }

  /// <summary>
  /// Places globals at consecutive addresses from 0, each advancing by its type's Size(); e.g. a of
  /// size 1 then b of size 4 gives a at 0, b at 1, total 5.
  /// </summary>
  public static Tuple<int, FSharpMap<string, int>> MkMemMaps(Tuple<string, TypeC>[] globalDecls)
  {
    FSharpFunc<Tuple<int, FSharpMap<string, int>>, FSharpFunc<Tuple<string, TypeC>, Tuple<int, FSharpMap<string, int>>>> xdecls2MemMap = new Lambda<Tuple<int, FSharpMap<string, int>>, FSharpFunc<Tuple<string, TypeC>, Tuple<int, FSharpMap<string, int>>>>(pair =>
      {
        var res = new Lambda<Tuple<string, TypeC>, Tuple<int, FSharpMap<string, int>>>(decl =>
        {
            int addr = pair.Item1;
            FSharpMap<string, int> memMap = pair.Item2;
            string name = decl.Item1;
            TypeC typ = decl.Item2;
            // A repeated name is remapped to the later address while the earlier space stays
            // counted; checked throws instead of wrapping past int.MaxValue.
            return new Tuple<int, FSharpMap<string, int>>(checked(addr + typ.Size()), memMap.Add(name, addr));
        }); // end of lambda abstraction
        return res;
    }); // end of lambda abstraction
    Tuple<int, FSharpMap<string, int>> folded = ArrayModule.Fold(xdecls2MemMap, new Tuple<int, FSharpMap<string, int>>(0, MapModule.Empty<string, int>()), globalDecls);
    return new Tuple<int, FSharpMap<string, int>>(folded.Item1, folded.Item2);
  }

  /// <summary>
  /// Folder that gives each element one address cell: the element maps to the current address and
  /// the next address is one higher.
  /// </summary>
  internal static FSharpFunc<Tuple<int, FSharpMap<B, int>>, FSharpFunc<B, Tuple<int, FSharpMap<B, int>>>> AddressFoldFunc<B>()
  {
    var res = new Lambda<Tuple<int, FSharpMap<B, int>>, FSharpFunc<B, Tuple<int, FSharpMap<B, int>>>>(pair =>
      {
        var step = new Lambda<B, Tuple<int, FSharpMap<B, int>>>(v =>
          {
            int addr = pair.Item1;
            FSharpMap<B, int> memMap = pair.Item2;
            return new Tuple<int, FSharpMap<B, int>>(checked(addr + 1), memMap.Add(v, addr));
          }); // end of lambda abstraction
        return step;
    }); // end of lambda abstraction
    return res;
  }

  /// <summary>
  /// Names whose color is at least AVR() form the register map; the remaining locals and
  /// temporaries get memory addresses continuing from strtAdr and strtMemMap.
  /// </summary>
  public static Tuple<FSharpMap<string, int>, int, FSharpMap<string, int>> MkMemRegMaps<A>(A globalDecls, Tuple<string, TypeC>[] localDecls, FSharpSet<string> tmpVars, FSharpMap<string, int> coloring, int strtAdr, FSharpMap<string, int> strtMemMap)
  {
    FSharpMap<string, int> varRegMap = MapModule.Filter(FuncConvert.FromFunc((string v, int c) => { return c >= AVR(); }), coloring);
    FSharpSet<string> regVarnames;
    IEnumerable<string> value = ListModule.Map(FuncConvert.FromFunc((Tuple<string, int> entry) => { string v = entry.Item1; return v; }), MapModule.ToList(varRegMap));
    FSharpList<string> list = ListModule.OfSeq(value);
    regVarnames = new FSharpSet<string>(list);
    // Only VarCType declarations without a register are laid out; other declaration kinds get no
    // address here.
    Tuple<string, TypeC>[] memdecls = ArrayModule.Filter(FuncConvert.FromFunc((Tuple<string, TypeC> x) => { return (x.Item2 is TypeC.VarCType ? 1 : 0) != 0 && !regVarnames.Contains(x.Item1); }), localDecls);
    // Temporaries that got a register take no memory cell.
    FSharpSet<string> localtmps = tmpVars - regVarnames;
    FSharpFunc<Tuple<int, FSharpMap<string, int>>, FSharpFunc<Tuple<string, TypeC>, Tuple<int, FSharpMap<string, int>>>> xdecls2MemMap =
      new Lambda<Tuple<int, FSharpMap<string, int>>, FSharpFunc<Tuple<string, TypeC>, Tuple<int, FSharpMap<string, int>>>>(pair =>
      {
        var res = new Lambda<Tuple<string, TypeC>, Tuple<int, FSharpMap<string, int>>>(decl =>
          {
                    int addr = pair.Item1;
                    FSharpMap<string, int> memMap = pair.Item2;
                    string name = decl.Item1;
                    TypeC typ = decl.Item2;
                    return new Tuple<int, FSharpMap<string, int>>(checked(addr + typ.Size()), memMap.Add(name, addr));
          }); // end of lambda abstraction
        return res;
    }); // end of lambda abstraction
    // Example: strtAdr 10, an unregistered local x of size 2, and temporaries t1 and t2 without
    // registers give x at 10, t1 at 12, t2 at 13 in set order, and a size of 14.
    Tuple<int, FSharpMap<string, int>> memFolded = ArrayModule.Fold(xdecls2MemMap, new Tuple<int, FSharpMap<string, int>>(strtAdr, strtMemMap), memdecls);
    int memsiz = memFolded.Item1;
    FSharpMap<string, int> localmemmap = memFolded.Item2;
    Tuple<int, FSharpMap<string, int>> tmpFolded = SetModule.Fold(AddressFoldFunc<string>(), new Tuple<int, FSharpMap<string, int>>(memsiz, localmemmap), localtmps);
    int siz = tmpFolded.Item1;
    FSharpMap<string, int> map2 = tmpFolded.Item2;
    // Returns the register map, the first free address after all locals and temporaries, and the
    // memory map, which still holds the strtMemMap entries.
    return new Tuple<FSharpMap<string, int>, int, FSharpMap<string, int>>(varRegMap, siz, map2);
  }

}
