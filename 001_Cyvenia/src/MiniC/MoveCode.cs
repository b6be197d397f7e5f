/*
 * Advances a processor model by one cycle. Each processing unit first works off any remaining busy
 * count; an idle unit then computes a result from its opcode and current input slots. It passes
 * the opcode, the sources and the intended writes to a step object built over the shared state
 * `ps` and the shared `fired` reference. After all units, a single load/store unit is handled in
 * the same way under its own busy counter. The method returns the set collected in `fired`, in
 * which the load/store unit is reported as index `numPU`.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using SrcSlot = System.Tuple<Microsoft.FSharp.Core.FSharpOption<Cyvenia.MiniC.MoveCode.SrcAdr>, Microsoft.FSharp.Core.FSharpOption<int>>;
using TgtSlot = System.Tuple<Microsoft.FSharp.Core.FSharpOption<Cyvenia.MiniC.MoveCode.TargetAddress>, Microsoft.FSharp.Core.FSharpOption<int>>;

namespace Cyvenia.MiniC
{
  public static partial class MoveCode
  {
    internal static FSharpSet<int> FireAllPUs(ProcessorState<int> ps) {
      // `fired` is a mutable F# ref cell. Every step object receives it together with `ps`, and
      // its final contents are the return value.
      FSharpRef<FSharpSet<int>> fired = new FSharpRef<FSharpSet<int>>(SetModule.Empty<int>());

      // Reads the value part (`Item2`) of the front slot. `OptionModule.GetValue` throws on
      // `None`, so a missing operand ends this unit's attempt through the catch below.
      static int valueOf(SrcSlot[] source) => OptionModule.GetValue(source[0].Item2);
      // Booleans are encoded as all bits set (-1) or 0, which makes `NOT` consistent with them:
      // `~(-1)` is 0 and `~0` is -1.
      static int truth(bool condition) => condition ? -1 : 0;
      static FSharpList<SrcSlot[]> sources(params SrcSlot[][] items) => ListModule.OfArray(items);
      static FSharpList<Tuple<TgtSlot[], int>> writes(params Tuple<TgtSlot[], int>[] items) => ListModule.OfArray(items);
      // Calls the curried step function with unit index, opcode, source list and target/value
      // pairs in a single `InvokeFast` call.
      static void fire(
        FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<SrcSlot[]>, FSharpFunc<FSharpList<Tuple<TgtSlot[], int>>, Unit>>>> step,
        int unit, OpCodeBED op, FSharpList<SrcSlot[]> srcs, FSharpList<Tuple<TgtSlot[], int>> tgts)
        => FSharpFunc<int, OpCodeBED>.InvokeFast(step, unit, op, srcs, tgts);

      // Units are indexed 0 to `numPU - 1`; with `numPU` = 4 the loop covers 0 to 3, and index 4
      // is left for the load/store unit.
      int lastPU = checked(numPU - 1);
      for (int pu = 0; pu <= lastPU; pu++) {
        // A busy unit only counts down this cycle. For example, a count of 2 takes two cycles
        // before the unit may fire again.
        if (ps.puBusy[pu] > 0) {
          ps.puBusy[pu] = checked(ps.puBusy[pu] - 1);
          continue;
        }
        SrcSlot[] src1 = ps.puLeftIn[pu];
        SrcSlot[] src2 = ps.puRightIn[pu];
        TgtSlot[] tgt1 = ps.puOutLeft[pu];
        TgtSlot[] tgt2 = ps.puOutRight[pu];
        // Any exception in the switch, such as an empty option, division by zero or checked
        // overflow, is swallowed. The unit then does not fire this cycle, and the loop moves on to
        // the next unit.
        try {
          // The opcode is read from the front of `puOpcode[pu]`; an empty option throws and lands
          // in the catch.
          switch (OptionModule.GetValue(ps.puOpcode[pu][0]).Tag) {
            case OpCodeBED.Tags.ADDN:
              // The result is computed here before the step is invoked, so the step object only
              // receives finished values and never evaluates the operation itself.
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.ADDN, sources(src1, src2),
                writes(Tuple.Create(tgt1, checked(valueOf(src1) + valueOf(src2)))));
              break;
            case OpCodeBED.Tags.SUBN:
              fire(new ProcessorSourceTransform(ps, fired), pu, OpCodeBED.SUBN, sources(src1, src2),
                writes(Tuple.Create(tgt1, checked(valueOf(src1) - valueOf(src2)))));
              break;
            case OpCodeBED.Tags.MULN:
              fire(new FiredPuStepper(ps, fired), pu, OpCodeBED.MULN, sources(src1, src2),
                writes(Tuple.Create(tgt1, checked(valueOf(src1) * valueOf(src2)))));
              break;
            case OpCodeBED.Tags.DIVN:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.DIVN, sources(src1, src2),
                writes(Tuple.Create(tgt1, valueOf(src1) / valueOf(src2))));
              break;
            case OpCodeBED.Tags.MODN:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.MODN, sources(src1, src2),
                writes(Tuple.Create(tgt1, valueOf(src1) % valueOf(src2))));
              break;
            case OpCodeBED.Tags.EQQN:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.EQQN, sources(src1, src2),
                writes(Tuple.Create(tgt1, truth(valueOf(src1) == valueOf(src2)))));
              break;
            case OpCodeBED.Tags.NEQN:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.NEQN, sources(src1, src2),
                writes(Tuple.Create(tgt1, truth(valueOf(src1) != valueOf(src2)))));
              break;
            case OpCodeBED.Tags.LESN:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.LESN, sources(src1, src2),
                writes(Tuple.Create(tgt1, truth(valueOf(src1) < valueOf(src2)))));
              break;
            case OpCodeBED.Tags.LEQN:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.LEQN, sources(src1, src2),
                writes(Tuple.Create(tgt1, truth(valueOf(src1) <= valueOf(src2)))));
              break;
            case OpCodeBED.Tags.ADDZ:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.ADDZ, sources(src1, src2),
                writes(Tuple.Create(tgt1, checked(valueOf(src1) + valueOf(src2)))));
              break;
            case OpCodeBED.Tags.SUBZ:
              fire(new PuFiringPipelineFactory(ps, fired), pu, OpCodeBED.SUBZ, sources(src1, src2),
                writes(Tuple.Create(tgt1, checked(valueOf(src1) - valueOf(src2)))));
              break;
            case OpCodeBED.Tags.MULZ:
              fire(new PuFiringRouter(ps, fired), pu, OpCodeBED.MULZ, sources(src1, src2),
                writes(Tuple.Create(tgt1, checked(valueOf(src1) * valueOf(src2)))));
              break;
            case OpCodeBED.Tags.DIVZ:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.DIVZ, sources(src1, src2),
                writes(Tuple.Create(tgt1, valueOf(src1) / valueOf(src2))));
              break;
            case OpCodeBED.Tags.MODZ:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.MODZ, sources(src1, src2),
                writes(Tuple.Create(tgt1, valueOf(src1) % valueOf(src2))));
              break;
            case OpCodeBED.Tags.EQQZ:
              fire(new ProcessorTransform(ps, fired), pu, OpCodeBED.EQQZ, sources(src1, src2),
                writes(Tuple.Create(tgt1, truth(valueOf(src1) == valueOf(src2)))));
              break;
            case OpCodeBED.Tags.NEQZ:
              fire(new ProcessorMoveBuilder(ps, fired), pu, OpCodeBED.NEQZ, sources(src1, src2),
                writes(Tuple.Create(tgt1, truth(valueOf(src1) != valueOf(src2)))));
              break;
            case OpCodeBED.Tags.LESZ:
              fire(new ProcessorMoveFactory(ps, fired), pu, OpCodeBED.LESZ, sources(src1, src2),
                writes(Tuple.Create(tgt1, truth(valueOf(src1) < valueOf(src2)))));
              break;
            case OpCodeBED.Tags.LEQZ:
              fire(new ProcessorStateBinder(ps, fired), pu, OpCodeBED.LEQZ, sources(src1, src2),
                writes(Tuple.Create(tgt1, truth(valueOf(src1) <= valueOf(src2)))));
              break;
            case OpCodeBED.Tags.NOT:
              // `NOT` takes one source and writes its bitwise complement, e.g. `5` becomes `-6`.
              fire(new FiredPUsStateBinder(ps, fired), pu, OpCodeBED.NOT, sources(src1),
                writes(Tuple.Create(tgt1, ~valueOf(src1))));
              break;
            case OpCodeBED.Tags.AND:
              fire(new ProcessorStateStepBinder(ps, fired), pu, OpCodeBED.AND, sources(src1, src2),
                writes(Tuple.Create(tgt1, valueOf(src1) & valueOf(src2))));
              break;
            case OpCodeBED.Tags.OR:
              fire(new ProcessorStateMapper(ps, fired), pu, OpCodeBED.OR, sources(src1, src2),
                writes(Tuple.Create(tgt1, valueOf(src1) | valueOf(src2))));
              break;
            case OpCodeBED.Tags.XOR:
              fire(new ProcessorIndexMapper(ps, fired), pu, OpCodeBED.XOR, sources(src1, src2),
                writes(Tuple.Create(tgt1, valueOf(src1) ^ valueOf(src2))));
              break;
            case OpCodeBED.Tags.COPY:
              fire(new FiredStepBinder(ps, fired), pu, OpCodeBED.COPY, sources(src1),
                writes(Tuple.Create(tgt1, valueOf(src1))));
              break;
            case OpCodeBED.Tags.DUP:
              // `DUP` writes the same value to both outputs, `tgt1` and `tgt2`.
              fire(new OpCodeStepBinderFactory(ps, fired), pu, OpCodeBED.DUP, sources(src1),
                writes(Tuple.Create(tgt1, valueOf(src1)), Tuple.Create(tgt2, valueOf(src1))));
              break;
            case OpCodeBED.Tags.SWAP:
              // `SWAP` crosses its inputs: `src2` goes to `tgt1` and `src1` goes to `tgt2`.
              fire(new FiredStepBinderFactory(ps, fired), pu, OpCodeBED.SWAP, sources(src1, src2),
                writes(Tuple.Create(tgt1, valueOf(src2)), Tuple.Create(tgt2, valueOf(src1))));
              break;
            case OpCodeBED.Tags.JOIN:
              fire(new FiringStepFactory(ps, fired), pu, OpCodeBED.JOIN, sources(src1, src2),
                writes(Tuple.Create(tgt1, valueOf(src1) & valueOf(src2))));
              break;
            case OpCodeBED.Tags.KILL:
              // The value is read only to force the throw when `src1` is empty; `KILL` then fires
              // with its source and an empty target list.
              _ = valueOf(src1);
              FSharpFunc<int, OpCodeBED>.InvokeFast(new ObjectFiringStepFactory(ps, fired), pu, OpCodeBED.KILL, sources(src1),
                FSharpList<Tuple<Tuple<FSharpOption<object>, FSharpOption<object>>[], object>>.Empty);
              break;
            case OpCodeBED.Tags.LOAD:
            // Memory opcodes do nothing on a processing unit; they are only carried out by the
            // load/store unit below.
            case OpCodeBED.Tags.STORE:
              break;
          }
        }
        catch (Exception) {
        }
      }

      // The load/store unit has its own countdown in `loadBusy`, separate from `puBusy`.
      if (ps.loadBusy > 0) {
        ps.loadBusy = checked(ps.loadBusy - 1);
      }
      else {
        try {
          FSharpOption<OpCodeBED> lsuOp = ps.lsuOpCode[0];
          // An F# `None` is represented as null, so this skips the unit when no memory opcode is
          // queued.
          if (lsuOp != null) {
            switch (lsuOp.Value.Tag) {
              case OpCodeBED.Tags.LOAD:
                // A load fires only once `targetsReady` approves `lsuTgt`; otherwise nothing is
                // consumed and the same load is tried next cycle.
                if (targetsReady<TargetAddress, int>(ps.lsuTgt)) {
                  int address = OptionModule.GetValue(ps.lsuAdr[0].Item2);
                  int value = ps.mem[address];
                  writeTargets<int, TargetAddress>(value, ps.lsuTgt);
                  // The consumed address slot is followed by pushing an empty `(None, None)` slot
                  // into `lsuAdr`.
                  pushValue<SrcSlot>(new SrcSlot(null, null), ps.lsuAdr);
                  // The busy count is latency minus one because the current cycle counts as the
                  // first; a latency of 3 yields 2 idle cycles.
                  ps.loadBusy = checked(latencyMap[OpCodeBED.LOAD] - 1);
                  // The load/store unit is recorded in the returned set under index `numPU`, one
                  // past the last processing unit.
                  fired.contents = fired.contents.Add(numPU);
                }
                break;
              case OpCodeBED.Tags.STORE:
                // Unlike the load, a store makes no readiness check on targets. It needs only that
                // the address and value slots hold values, since an empty one throws into the
                // catch.
                int storeAddress = OptionModule.GetValue(ps.lsuAdr[0].Item2);
                int storeValue = OptionModule.GetValue(ps.lsuVal[0].Item2);
                ps.mem[storeAddress] = storeValue;
                pushValue<SrcSlot>(new SrcSlot(null, null), ps.lsuAdr);
                // Both the address queue and the value queue get an empty slot pushed, because a
                // store uses one entry from each.
                pushValue<SrcSlot>(new SrcSlot(null, null), ps.lsuVal);
                ps.loadBusy = checked(latencyMap[OpCodeBED.STORE] - 1);
                fired.contents = fired.contents.Add(numPU);
                break;
            }
          }
        }
        catch (Exception) {
        }
      }
      return fired.contents;
    }
  }
}
