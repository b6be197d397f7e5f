/*
 * Decides satisfiability of clause sets with a DPLL search and reports the resulting model.
 * OneSatDPLL turns a BoolExpr into clauses with BoolExpr2Clauses, prints them and hands them to
 * DPLL as an array. NextSatDPLL appends one clause built from an earlier model by
 * SplitAtomsByModel and runs DPLL again on the longer array. DPLL creates per-variable arrays
 * sized by Index2BoolExpr.Length plus reference cells, shares them with ClauseUpdater and
 * DecisionStepper, then calls resetAssignment, initWatches, writeWatches and decide in that order.
 * A None model in any result tuple means no model was found.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Analysis.BDD;


namespace Cyvenia.Analysis
{
  public static partial class SatSolver {
    /// <summary>
    /// Returns the clause array held in clauseHash when it finishes, numClauses exactly as passed
    /// in, and the model (Some assignment array, or None); quiet, write and debug only steer
    /// logging and are forwarded to the helpers.
    /// </summary>
    public static Tuple<Tuple<FSharpSet<int>, FSharpSet<int>>[], int, FSharpOption<FSharpOption<bool>[]>> DPLL
    (bool quiet, FSharpFunc<string, Unit> write, bool debug,
     FSharpSet<int> atomSet,
     Tuple<FSharpSet<int>, FSharpSet<int>>[] clauseArr, int numClauses) {
      FSharpFunc<int[], FSharpFunc<int, Unit>> changeTracer = ChangeTracer.Instance;
      FSharpFunc<int[], FSharpFunc<int, Unit>> clauseTracer = ClauseTracer.Instance;
      FSharpFunc<int, string> litToString = AtomNamer.Instance;
      // Every per-variable array below gets this length, so any variable index in atomSet or
      // clauseArr must be smaller than Index2BoolExpr.Length.
      int noVars = Index2BoolExpr.Length;
      FSharpOption<bool>[] deltaK =
        ArrayModule.Create<FSharpOption<bool>>(noVars, default(FSharpOption<bool>));
      // The trail is a list of (int, bool, bool, clause) entries inside a reference cell, so
      // helpers given the cell can replace the whole list and DPLL sees the change.
      FSharpRef<FSharpList<Tuple<int, bool, bool,
                             Tuple<FSharpSet<int>, FSharpSet<int>>>>> trail =
        new FSharpRef<FSharpList<Tuple<int, bool, bool,
                                 Tuple<FSharpSet<int>, FSharpSet<int>>>>>(
          FSharpList<Tuple<int, bool, bool,
                          Tuple<FSharpSet<int>, FSharpSet<int>>>>.Empty);
      // M is the assignment being built, where None marks an unassigned variable; this same array
      // is what comes back as the model.
      FSharpOption<bool>[] M = ArrayModule.Create<FSharpOption<bool>>(noVars, default(FSharpOption<bool>));
      FSharpRef<FSharpSet<int>> atoms = new FSharpRef<FSharpSet<int>>(atomSet);
      FSharpRef<Tuple<FSharpSet<int>, FSharpSet<int>>[]> clauseHash =
        new FSharpRef<Tuple<FSharpSet<int>, FSharpSet<int>>[]>(clauseArr);
      // The clauses go into an F# set, so duplicate clauses in clauseArr collapse to a single
      // entry in the queue.
      FSharpRef<FSharpSet<Tuple<FSharpSet<int>, FSharpSet<int>>>> workingQueue =
        new FSharpRef<FSharpSet<Tuple<FSharpSet<int>, FSharpSet<int>>>>(
          SetModule.OfArray<Tuple<FSharpSet<int>, FSharpSet<int>>>(clauseArr));
      FSharpRef<int> iterK = new FSharpRef<int>(0);

      // One empty immutable set fills every slot; sharing it causes no aliasing because any change
      // stores a new set in the slot.
      FSharpSet<int>[] watch1Vars =
        ArrayModule.Create<FSharpSet<int>>(noVars, SetModule.Empty<int>());
      FSharpSet<int>[] watch2Vars =
        ArrayModule.Create<FSharpSet<int>>(noVars, SetModule.Empty<int>());
      int[] watch1Lits = ArrayModule.Create<int>(noVars, 0);
      int[] watch2Lits = ArrayModule.Create<int>(noVars, 0);
      int[] watch10ccsOf = ArrayModule.Create<int>(noVars, 0);
      int[] watch20ccsOf = ArrayModule.Create<int>(noVars, 0);
      FSharpRef<FSharpSet<int>> newTWL = new FSharpRef<FSharpSet<int>>(SetModule.Empty<int>());
      FSharpRef<FSharpSet<int>> freeVars = new FSharpRef<FSharpSet<int>>(SetModule.Empty<int>());
      FSharpOption<int>[] maybe10ccsIndex =
        ArrayModule.Create<FSharpOption<int>>(noVars, default(FSharpOption<int>));
      FSharpRef<FSharpSet<int>> watched = new FSharpRef<FSharpSet<int>>(SetModule.Empty<int>());

      // isTWL and decisionStep wrap the same arrays and reference cells that are passed to the
      // helpers below, so changes made through either one are seen by all of them.
      FSharpFunc<int, FSharpFunc<Tuple<FSharpSet<int>, FSharpSet<int>>, Unit>> isTWL =
        new ClauseUpdater(clauseTracer, M, iterK, watch1Vars,
                          watch1Lits, watch2Lits,
                          watch10ccsOf, watch20ccsOf,
                          newTWL, freeVars);
      FSharpFunc<int, Unit> decisionStep =
        new DecisionStepper(changeTracer, clauseTracer, M, atoms, clauseHash,
                            iterK, watch1Vars, watch2Vars, watch1Lits,
                            watch2Lits, watch10ccsOf, watch20ccsOf,
                            newTWL, freeVars, watched);

      // With no clauses there is nothing to search: the result is Some(M) with every entry still
      // None.
      if (workingQueue.contents.IsEmpty) {
        return new
            Tuple<Tuple<FSharpSet<int>, FSharpSet<int>>[], int,
                  FSharpOption<FSharpOption<bool>[]>>(clauseHash.contents, numClauses,
                                                      FSharpOption<FSharpOption<bool>[]>.Some(M));
      }
      // ClauseSatisfiedTest runs against the still-unassigned M; if any clause passes it, None is
      // returned before any watches are set up or any search begins.
      if (SetModule.Exists<Tuple<FSharpSet<int>, FSharpSet<int>>>(new ClauseSatisfiedTest(M),
                                                                  workingQueue.contents)) {
        return new
            Tuple<Tuple<FSharpSet<int>, FSharpSet<int>>[], int,
                  FSharpOption<FSharpOption<bool>[]>>(clauseHash.contents, numClauses,
                                                      default(FSharpOption<FSharpOption<bool>[]>));
      }
      // The trail is set to the empty list before resetAssignment runs, so the reset always starts
      // from an empty list, even if the trail was filled earlier in this call.
      trail.contents = FSharpList<Tuple<int, bool, bool,
                                       Tuple<FSharpSet<int>, FSharpSet<int>>>>.Empty;
      // The assignment reset comes before initWatches, so the watch arrays are built against the
      // fresh state of M, atoms and the trail.
      resetAssignment(noVars, trail, M, atoms, null);
      initWatches(noVars, clauseHash, iterK, watch1Vars, watch2Vars, watch1Lits,
                  watch2Lits, watch10ccsOf, watch20ccsOf, newTWL, freeVars, isTWL, null);
      string format = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Unit>("--------------------------------------------------\n"));

      // Only the separator line is gated by quiet here; writeWatches and decide get quiet and make
      // their own choice.
      if (!quiet) {
        write.Invoke(format);
      }

      writeWatches(quiet, write, debug, litToString, noVars, trail, M, clauseHash,
                   iterK, watch1Vars, watch2Vars, watch1Lits, watch2Lits,
                   watch10ccsOf, watch20ccsOf, newTWL, freeVars, maybe10ccsIndex,
                   watched, null);
      // decide holds the search itself and gives back the model option returned by DPLL; its last
      // argument is passed as true on this entry call.
      FSharpOption<FSharpOption<bool>[]> model =
        decide(quiet, write, debug, changeTracer, clauseTracer, litToString,
               noVars, deltaK, trail, M, atoms, clauseHash, workingQueue, iterK,
               watch1Vars, watch2Vars, watch1Lits, watch2Lits, watch10ccsOf,
               watch20ccsOf, newTWL, freeVars, maybe10ccsIndex, watched,
               decisionStep, true);

      return new
          Tuple<Tuple<FSharpSet<int>, FSharpSet<int>>[], int,
                FSharpOption<FSharpOption<bool>[]>>(clauseHash.contents, numClauses,
                                                    model);
    }

    public static Tuple<FSharpSet<int>, Tuple<FSharpSet<int>, FSharpSet<int>>[],
                        int, FSharpOption<FSharpOption<bool>[]>>
    OneSatDPLL(bool quiet, FSharpFunc<string, Unit> write, bool debug,
               BoolExpr phi) {
      string _arg81 = "-------------------------------------------------------\n";
      // DPLL and its helpers log through write1, a QuietLogWriter wrapping write, while the lines
      // printed in this method go straight to write, each checked against quiet.
      FSharpFunc<string, Unit> write1 = new QuietLogWriter(quiet, write);
      Tuple<FSharpSet<BoolExpr>, FSharpSet<int>,
            FSharpSet<Tuple<FSharpSet<int>, FSharpSet<int>>>> tuple =
        BoolExpr2Clauses(phi);
      FSharpSet<Tuple<FSharpSet<int>, FSharpSet<int>>> clause = tuple.Item3;
      FSharpSet<int> atomSet = tuple.Item2;
      int noVars = Index2BoolExpr.Length;
      FSharpOption<bool>[] deltaK =
        ArrayModule.Create<FSharpOption<bool>>(noVars, default(FSharpOption<bool>));
      // Counting the set means duplicate clauses are counted once; for example, two equal clauses
      // out of five give numClauses = 4.
      int numClauses = SetModule.Count<Tuple<FSharpSet<int>, FSharpSet<int>>>(clause);
      Tuple<Tuple<FSharpSet<int>, FSharpSet<int>>[], int,
            FSharpOption<FSharpOption<bool>[]>> tupledArg;
      Tuple<FSharpSet<int>, FSharpSet<int>>[] clauseArr;
      if (!quiet)
        write.Invoke(_arg81);
      string _arg82 =
        PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Unit>("computed the following clauses:\n"));
      if (!quiet)
        write.Invoke(_arg82);
      // ClausePrinter receives the deltaK array, which is all None at this point, so clauses print
      // against an empty assignment.
      SetModule.Iterate<Tuple<FSharpSet<int>,
                              FSharpSet<int>>>(new ClausePrinter(quiet,
                                                                 write,
                                                                 deltaK),
                                               clause);
      if (!quiet)
        write.Invoke("-------------------------------------------------------\n");
      // SetModule.ToArray yields the clauses in the set's sorted order, so the array order passed
      // to DPLL does not depend on the order of conversion.
      tupledArg = DPLL(quiet, write1, debug, atomSet, SetModule.ToArray<Tuple<FSharpSet<int>, 
                                                                         FSharpSet<int>>>(clause),
                       numClauses);
      FSharpOption<FSharpOption<bool>[]> model = tupledArg.Item3;
      clauseArr = tupledArg.Item1;
      if (!quiet)
        write.Invoke(_arg81);
      // default(FSharpOption<...>) is null, which F# uses for None, so this branch runs exactly
      // when DPLL found no model.
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<FSharpOption<bool>[]>
                                                                    > (model,
                                                                       default(FSharpOption<FSharpOption<bool>[]>))) {
        if (!quiet) {
          write.Invoke("no model\n");
        }
      }
      else  {
        string _arg83 =
          PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Unit>("found the following model:\n"));
        if (!quiet) {
          write.Invoke(_arg83);
        }
        // GetValue cannot fail here because the None case was handled in the branch above.
        WriteCube(new CubePrinter(quiet, write),
                  OptionModule.GetValue<FSharpOption<bool>[]>(model));
      }
      if (!quiet)
        write.Invoke(_arg81);
      // clauseArr is the array DPLL returned, not the one passed in, so callers of NextSatDPLL
      // continue from the clauses as DPLL left them.
      return new
          Tuple<FSharpSet<int>, Tuple<FSharpSet<int>, FSharpSet<int>>[], int,
                FSharpOption<FSharpOption<bool>[]>>(atomSet, clauseArr, numClauses,
                                                    model);
    }

    /// <summary>
    /// Two filters over the same model c select atoms into atsPos and atsNeg; both results are then
    /// narrowed by isNotDefVar. For example, with ats = {1,2,3}, if the positive filter keeps {1,3}
    /// and the negative filter keeps {2}, and isNotDefVar rejects 3, the result is ({1},{2}).
    /// </summary>
    internal static Tuple<FSharpSet<int>, FSharpSet<int>> SplitAtomsByModel
    (FSharpSet<int> ats, FSharpFunc<int, bool> isNotDefVar,
     FSharpOption<bool>[] c) {
      FSharpSet<int> atsPos =
        SetModule.Filter<int>(new PositiveAtomFilter(c),
                              ats);
      FSharpSet<int> atsNeg =
        SetModule.Filter<int>(new NegativeAtomFilter(c),
                              ats);
      FSharpSet<int> arg00 = SetModule.Filter<int>(isNotDefVar, atsPos);
      return new Tuple<FSharpSet<int>, FSharpSet<int>>(arg00,
                                                       SetModule.Filter<int>(isNotDefVar, atsNeg));
    }

    public static
      Tuple<FSharpSet<int>, Tuple<FSharpSet<int>, FSharpSet<int>>[], int, FSharpOption<FSharpOption<bool>[]>>
      NextSatDPLL(bool quiet, FSharpFunc<string, Unit> write, bool debug,
                  FSharpSet<int> ats,
                  Tuple<FSharpSet<int>, FSharpSet<int>>[] ca, int nc,
                  FSharpOption<bool>[] mold) {
      // Inner logging uses TraceLogWriter here, where OneSatDPLL uses QuietLogWriter.
      FSharpFunc<string, Unit> write1 = new TraceLogWriter(quiet, write);
      FSharpFunc<int, bool> arg30 = RenamedVarTest.Instance;
      // RenamedVarTest decides which atoms can appear in the new clause; the atoms it rejects
      // never enter either side of clauseAlpha.
      Tuple<FSharpSet<int>, FSharpSet<int>> clauseAlpha =
        SplitAtomsByModel(ats, arg30, mold);
      // ca followed by a one-element array holding clauseAlpha gives an array one entry longer
      // with the new clause last; for example, three clauses in ca give four here.
      Tuple<FSharpSet<int>, FSharpSet<int>>[] clauseArr =
        ArrayModule.Concat<Tuple<FSharpSet<int>, FSharpSet<int>>>(FSharpList<Tuple<FSharpSet<int>,
                                                                                 FSharpSet<int>>[]>.Cons(ca,
                                                                                                         FSharpList<Tuple<FSharpSet<int>, 
                                                                                                                        FSharpSet<int>>[]>.Cons(new Tuple<FSharpSet<int>, FSharpSet<int>>[] {
                                                                                                                                                   clauseAlpha
                                                                                                                                                 },
                                                                                                                                                 FSharpList<Tuple<FSharpSet<int>, 
                                                                                                                           FSharpSet<int>>[]>.Empty)));
      if (!quiet)
        write.Invoke("-------------------------------------------------------\n");
      // DPLL gets ats as its atom set and the extended array; nc is passed through unchanged.
      Tuple<Tuple<FSharpSet<int>, FSharpSet<int>>[], int,
            FSharpOption<FSharpOption<bool>[]>> tupledArg =
        DPLL(quiet, write1, debug, ats, clauseArr, nc);
      FSharpOption<FSharpOption<bool>[]> model = tupledArg.Item3;
      // DPLL's returned clause array takes the place of ca in the result, so the next call can
      // continue from it.
      Tuple<FSharpSet<int>, FSharpSet<int>>[] clauseHashAlpha = tupledArg.Item1;
      if (!quiet)
        write.Invoke("-------------------------------------------------------\n");
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<FSharpOption<bool>[]>
                                                                    > (model,
                                                                       default(FSharpOption<FSharpOption<bool>[]>))) {
        if (!quiet) {
          write.Invoke("no model\n");
        }
      }
      else  {
        string format =
          PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Unit>("found the following model:\n"));
        if (!quiet) {
          write.Invoke(format);
        }
        WriteCube(new ModelCubeWriter(quiet, write),
                  OptionModule.GetValue<FSharpOption<bool>[]>(model));
      }
      if (!quiet)
        write.Invoke("-------------------------------------------------------\n");
      return new
          Tuple<FSharpSet<int>, Tuple<FSharpSet<int>, FSharpSet<int>>[], int,
                FSharpOption<FSharpOption<bool>[]>>(ats, clauseHashAlpha, nc,
                                                    model);
    }

    /// <summary>
    /// Gives callers the GenericSink&lt;T&gt;.Instance function for the requested T, which has the
    /// Unit-returning shape used wherever a function from T to Unit is needed.
    /// </summary>
    internal static FSharpFunc<T, Unit> GetIgnoreFunc<T>() {
      return GenericSink<T>.Instance;
    }

    /// <summary>
    /// Returns IndexedExprPairer&lt;T&gt;.Instance, a curried function that takes an int and then a
    /// T and produces a BoolExpr paired with that T.
    /// </summary>
    internal static FSharpFunc<int, FSharpFunc<T, Tuple<BoolExpr, T>>> GetIndexedPairFunc<T>() {
      return IndexedExprPairer<T>.Instance;
    }
  }
}
