/*
 * Keeps the simulated processor's data streams and slot buffers and prints them for debugging.
 * Each stream is an immutable F# list of strings held in an array slot or ref cell, and the
 * dequeue methods replace that slot or cell, so every caller holding the same array or ref cell
 * sees the shortened stream. Peek and dequeue come in matching pairs, one for the target side and
 * one for the source side, and the switch tags in each pair are the same. A peek returns the head
 * as an option and gives None when the stream is empty or the address kind has no stream. The
 * dequeue for the same address then drops that head. Slot buffers are arrays of (address option,
 * value option) pairs with their free slots at the end: an append reuses the first free slot or
 * the slot already holding the same value, and a left shift removes the front entry.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
  using static MoveCode;
  using static Types;

  public static partial class CodeGenSCAD
  {
    /// <summary>
    /// Prints the register of each unit followed by its pending stream contents as
    /// "[reg]&lt;-a,b,c". Nothing is mutated; beQuiet is passed to PrintUnlessQuiet with each line.
    /// </summary>
    internal static void DumpProcessorState(bool beQuiet, FSharpList<string>[] streamInL, FSharpList<string>[] streamInR, FSharpList<string>[] streamOutL, FSharpList<string>[] streamOutR, FSharpTypeFunc bufTwo2Str, FSharpRef<ProcessorState<string>> ps, FSharpRef<FSharpList<string>> streamLdAdr, FSharpRef<FSharpList<string>> streamLdVal, FSharpRef<FSharpList<string>> streamLdOut, Unit unitVar0)
    {
      CodeGenSCAD.PrintUnlessQuiet(beQuiet, PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Unit>("-----------------------------------------------------\n")));
      FSharpFunc<string, string> cndFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("CU.cnd  : [%s]\n"));
      CodeGenSCAD.PrintUnlessQuiet(beQuiet, cndFormat.Invoke(CodeGenSCAD.FormatSlotBuffer<SrcAdr, string>(ps.contents.cuCnd)));
      FSharpFunc<string, FSharpFunc<string, string>> adrFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("LSU.adr : [%s]<-%s\n"));
      // string.Join walks the F# list as an IEnumerable, so an empty stream prints nothing after
      // "<-".
      CodeGenSCAD.PrintUnlessQuiet(beQuiet, FSharpFunc<string, string>.InvokeFast<string>(adrFormat, CodeGenSCAD.FormatSlotBuffer<SrcAdr, string>(ps.contents.lsuAdr), string.Join(",", (IEnumerable<string>) streamLdAdr.contents)));
      FSharpFunc<string, FSharpFunc<string, string>> valFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("LSU.val : [%s]<-%s\n"));
      CodeGenSCAD.PrintUnlessQuiet(beQuiet, FSharpFunc<string, string>.InvokeFast<string>(valFormat, CodeGenSCAD.FormatSlotBuffer<SrcAdr, string>(ps.contents.lsuVal), string.Join(",", (IEnumerable<string>) streamLdVal.contents)));
      FSharpFunc<string, FSharpFunc<string, string>> outFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("LSU.out : [%s]<-%s\n"));
      CodeGenSCAD.PrintUnlessQuiet(beQuiet, FSharpFunc<string, string>.InvokeFast<string>(outFormat, CodeGenSCAD.FormatSlotBuffer<TargetAddress, string>(ps.contents.lsuOut), string.Join(",", (IEnumerable<string>) streamLdOut.contents)));
      // When numPU is 0, lastPu is -1 and the guard below skips the loop. Otherwise the do-while
      // visits pu = 0 through lastPu, so with 4 units it prints PU[0] to PU[3].
      int lastPu = checked(MoveCode.numPU - 1);
      int pu = 0;
      if (lastPu >= pu)
      {
        do
        {
          FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> inLFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<int, string, string>>("PU[%d].inL  : [%s]<-%s\n"));
          CodeGenSCAD.PrintUnlessQuiet(beQuiet, FSharpFunc<int, string>.InvokeFast<string, string>(inLFormat, pu, CodeGenSCAD.FormatSlotBuffer<SrcAdr, string>(ps.contents.puInL[pu]), string.Join(",", (IEnumerable<string>) streamInL[pu])));
          FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> inRFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<int, string, string>>("PU[%d].inR  : [%s]<-%s\n"));
          CodeGenSCAD.PrintUnlessQuiet(beQuiet, FSharpFunc<int, string>.InvokeFast<string, string>(inRFormat, pu, CodeGenSCAD.FormatSlotBuffer<SrcAdr, string>(ps.contents.puInR[pu]), string.Join(",", (IEnumerable<string>) streamInR[pu])));
          FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> outLFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<int, string, string>>("PU[%d].outL : [%s]<-%s\n"));
          CodeGenSCAD.PrintUnlessQuiet(beQuiet, FSharpFunc<int, string>.InvokeFast<string, string>(outLFormat, pu, CodeGenSCAD.FormatSlotBuffer<TargetAddress, string>(ps.contents.puOutL[pu]), string.Join(",", (IEnumerable<string>) streamOutL[pu])));
          FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> outRFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<int, string, string>>("PU[%d].outR : [%s]<-%s\n"));
          CodeGenSCAD.PrintUnlessQuiet(beQuiet, FSharpFunc<int, string>.InvokeFast<string, string>(outRFormat, pu, CodeGenSCAD.FormatSlotBuffer<TargetAddress, string>(ps.contents.puOutR[pu]), string.Join(",", (IEnumerable<string>) streamOutR[pu])));
          ++pu;
        }
        while (pu != lastPu + 1);
      }
      CodeGenSCAD.PrintUnlessQuiet(beQuiet, PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Unit>("-----------------------------------------------------\n")));
    }

    /// <summary>
    /// Drops the entry at index 0 and moves every later entry one place toward the front. The array
    /// needs at least one element, because the final write indexes Length - 1. For example [A, B,
    /// C] becomes [B, C, (None, None)].
    /// </summary>
    internal static void ShiftBufferLeft<TAddress>(Tuple<FSharpOption<TAddress>, FSharpOption<string>>[] bf)
    {
      // With a one-element array stop is -1, so no copying happens and only the final clear runs.
      int stop = checked(bf.Length - 2);
      int index = 0;
      if (stop >= index)
      {
        do
        {
          bf[index] = bf[checked(index + 1)];
          ++index;
        }
        while (index != stop + 1);
      }
      // Both fields are null, which is how F# represents None. BufferSlotMatches treats such a
      // slot as free.
      bf[checked(bf.Length - 1)] = new Tuple<FSharpOption<TAddress>, FSharpOption<string>>(null, null);
    }

    /// <summary>
    /// True when slot i holds no value, or when its value equals yVal. When i equals bf.Length the
    /// array access throws, and AppendBufferEntry relies on that to end its scan.
    /// </summary>
    internal static bool BufferSlotMatches<TAddress>(FSharpOption<string> yVal, Tuple<FSharpOption<TAddress>, FSharpOption<string>>[] bf, int i)
    {
      Tuple<FSharpOption<TAddress>, FSharpOption<string>> tuple = bf[i];
      // The stored value is rewrapped and compared structurally with yVal, so a None yVal matches
      // only free slots and never an occupied one.
      return tuple.Item2 == null || LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<string>>(yVal, FSharpOption<string>.Some(tuple.Item2.Value));
    }

    /// <summary>
    /// Writes (yAbs, yVal) into the first slot that is free or already holds yVal, so a repeated
    /// value replaces its earlier entry instead of taking a second slot. For example, with slots
    /// [(a,"x"), (b,"y"), (None,None)], the value "y" overwrites slot 1 and the value "z" fills
    /// slot 2.
    /// </summary>
    internal static void AppendBufferEntry<TAddress>(FSharpOption<TAddress> yAbs, FSharpOption<string> yVal, Tuple<FSharpOption<TAddress>, FSharpOption<string>>[] bf)
    {
      int i = 0;
      try
      {
        // The loop has no bound check of its own. Once every slot has been passed, the array
        // access throws with i equal to bf.Length, and the empty catch turns that into a normal
        // exit.
        for (; !CodeGenSCAD.BufferSlotMatches<TAddress>(yVal, bf, i); i = checked(i + 1))
          ;
      }
      catch (Exception)
      {
      }
      // i reaches bf.Length only when every slot is occupied by a different value, so the buffer
      // has no room left for yVal.
      if (i == bf.Length)
        throw new ExceptionMiniC("buffer size too small");
      bf[i] = new Tuple<FSharpOption<TAddress>, FSharpOption<string>>(yAbs, yVal);
    }

    /// <summary>
    /// Returns the head of the stream that feeds the given target, without removing it: tag 5 reads
    /// streamInL, tag 6 reads streamInR, tag 2 reads streamLdAdr and tag 3 reads streamLdVal. Any
    /// other tag gives None.
    /// </summary>
    internal static FSharpOption<string> PeekTargetValue(FSharpList<string>[] streamInL, FSharpList<string>[] streamInR, FSharpRef<FSharpList<string>> streamLdAdr, FSharpRef<FSharpList<string>> streamLdVal, TargetAddress tgtAdr)
    {
      try
      {
        switch (tgtAdr.Tag)
        {
          case 5:
            // Indexing an empty F# list throws, and so does a unit index outside the array. The
            // catch below turns either case into None, meaning no value is ready.
            return FSharpOption<string>.Some(streamInL[((TargetAddress.InL) tgtAdr).item][0]);
          case 6:
            return FSharpOption<string>.Some(streamInR[((TargetAddress.InR) tgtAdr).item][0]);
          case 2:
            return FSharpOption<string>.Some(streamLdAdr.contents[0]);
          case 3:
            return FSharpOption<string>.Some(streamLdVal.contents[0]);
          default:
            return null;
        }
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Removes the head that PeekTargetValue returned for the same tgtAdr, using the same tag
    /// mapping. Tags without a stream leave everything unchanged.
    /// </summary>
    internal static void DequeueTargetValue(FSharpList<string>[] streamInL, FSharpList<string>[] streamInR, FSharpRef<FSharpList<string>> streamLdAdr, FSharpRef<FSharpList<string>> streamLdVal, TargetAddress tgtAdr)
    {
      switch (tgtAdr.Tag)
      {
        case 5:
          // ListModule.Tail throws on an empty list and nothing here catches it, so a successful
          // peek must come first.
          streamInL[((TargetAddress.InL) tgtAdr).item] = ListModule.Tail<string>(streamInL[((TargetAddress.InL) tgtAdr).item]);
          break;
        case 6:
          streamInR[((TargetAddress.InR) tgtAdr).item] = ListModule.Tail<string>(streamInR[((TargetAddress.InR) tgtAdr).item]);
          break;
        case 2:
          streamLdAdr.contents = ListModule.Tail<string>(streamLdAdr.contents);
          break;
        case 3:
          streamLdVal.contents = ListModule.Tail<string>(streamLdVal.contents);
          break;
      }
    }

    /// <summary>
    /// Source-side counterpart of PeekTargetValue: tag 0 reads streamOutL, tag 1 reads streamOutR
    /// and tag 2 reads streamLdOut. An empty stream, a bad unit index or any other tag gives None.
    /// </summary>
    internal static FSharpOption<string> PeekSourceValue(FSharpList<string>[] streamOutL, FSharpList<string>[] streamOutR, FSharpRef<FSharpList<string>> streamLdOut, SrcAdr srcAdr)
    {
      try
      {
        switch (srcAdr.Tag)
        {
          case 0:
            return FSharpOption<string>.Some(streamOutL[((SrcAdr.OutL) srcAdr).item][0]);
          case 1:
            return FSharpOption<string>.Some(streamOutR[((SrcAdr.OutR) srcAdr).item][0]);
          case 2:
            return FSharpOption<string>.Some(streamLdOut.contents[0]);
          default:
            return null;
        }
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Drops the head that PeekSourceValue returned for the same srcAdr. As on the target side, an
    /// empty stream makes Tail throw, so the caller should peek first.
    /// </summary>
    internal static void DequeueSourceValue(FSharpList<string>[] streamOutL, FSharpList<string>[] streamOutR, FSharpRef<FSharpList<string>> streamLdOut, SrcAdr srcAdr)
    {
      switch (srcAdr.Tag)
      {
        case 0:
          streamOutL[((SrcAdr.OutL) srcAdr).item] = ListModule.Tail<string>(streamOutL[((SrcAdr.OutL) srcAdr).item]);
          break;
        case 1:
          streamOutR[((SrcAdr.OutR) srcAdr).item] = ListModule.Tail<string>(streamOutR[((SrcAdr.OutR) srcAdr).item]);
          break;
        case 2:
          streamLdOut.contents = ListModule.Tail<string>(streamLdOut.contents);
          break;
      }
    }
  }
}
