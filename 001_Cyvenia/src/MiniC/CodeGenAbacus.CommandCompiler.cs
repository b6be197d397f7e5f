/*
 * Translates MiniC commands into Abacus instructions and then turns jump and branch labels into
 * relative offsets. CommandCompiler takes one command with its line number, records in linemap
 * where that command's instructions start, and emits instructions through AppendInstr into
 * progAbc. It uses regMap and memMap to tell whether a variable lives in a register or in memory,
 * and it uses registers 0 and 7 as scratch. InstrFinalizer takes each emitted instruction with its
 * index and rewrites AbcJ, AbcBnz and AbcBez targets from command lines into instruction offsets,
 * so it needs linemap to already hold every target line. The small FSharpFunc classes each wrap
 * one AbacusInstr constructor that takes a three-int tuple, and each exposes one shared stateless
 * Instance.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Tag = Cyvenia.MiniC.Types.CmdType.Tags;
using AbacusTag = Cyvenia.MiniC.Types.AbacusInstr.Tags;

using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Cyvenia.MiniC.Types;


namespace Cyvenia.MiniC
{
  public static partial class CodeGenAbacus
  {

    /// <summary>
    /// Builds an AbcSne from a three-int tuple, passing Item1, Item2 and Item3 through in that
    /// order; the class holds no state, so the single Instance can be shared.
    /// </summary>
    internal sealed class SetNotEqualInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal SetNotEqualInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcSne(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly SetNotEqualInstrFactory Instance = new SetNotEqualInstrFactory();
    }


    /// <summary>
    /// Builds an AbcAdd from the tuple items, in order.
    /// </summary>
    internal sealed class AddInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal AddInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcAdd(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly AddInstrFactory Instance = new AddInstrFactory();
    }


    /// <summary>
    /// Builds an AbcAddI from the tuple items, in order.
    /// </summary>
    internal sealed class AddImmediateInstrFactory2 : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal AddImmediateInstrFactory2()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcAddI(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly AddImmediateInstrFactory2 Instance = new AddImmediateInstrFactory2();
    }


    /// <summary>
    /// Builds an AbcSub from the tuple items, in order.
    /// </summary>
    internal sealed class SignedCompareInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal SignedCompareInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcSub(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly SignedCompareInstrFactory Instance = new SignedCompareInstrFactory();
    }


    /// <summary>
    /// Builds an AbcSubI from the tuple items, in order.
    /// </summary>
    internal sealed class SignedCompareAltFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal SignedCompareAltFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcSubI(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly SignedCompareAltFactory Instance = new SignedCompareAltFactory();
    }


    /// <summary>
    /// Builds an AbcMul from the tuple items, in order.
    /// </summary>
    internal sealed class MulInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal MulInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcMul(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly MulInstrFactory Instance = new MulInstrFactory();
    }


    /// <summary>
    /// Builds an AbcMulI from the tuple items, in order.
    /// </summary>
    internal sealed class MulImmediateInstrFactory2 : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal MulImmediateInstrFactory2()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcMulI(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly MulImmediateInstrFactory2 Instance = new MulImmediateInstrFactory2();
    }


    /// <summary>
    /// Builds an AbcDiv from the tuple items, in order.
    /// </summary>
    internal sealed class DivInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal DivInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcDiv(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly DivInstrFactory Instance = new DivInstrFactory();
    }


    /// <summary>
    /// Builds an AbcDivI from the tuple items, in order.
    /// </summary>
    internal sealed class DivImmediateInstrFactory2 : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal DivImmediateInstrFactory2()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcDivI(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly DivImmediateInstrFactory2 Instance = new DivImmediateInstrFactory2();
    }


    /// <summary>
    /// Produces the same AbcDiv case as DivInstrFactory, with the same argument order.
    /// </summary>
    internal sealed class DivInstrAltFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal DivInstrAltFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcDiv(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly DivInstrAltFactory Instance = new DivInstrAltFactory();
    }


    /// <summary>
    /// Produces the same AbcDivI case as DivImmediateInstrFactory2, with the same argument order.
    /// </summary>
    internal sealed class DivImmediateAltFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal DivImmediateAltFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcDivI(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly DivImmediateAltFactory Instance = new DivImmediateAltFactory();
    }


    /// <summary>
    /// Builds an AbcSlt from the tuple items, in order.
    /// </summary>
    internal sealed class EqualInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal EqualInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcSlt(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly EqualInstrFactory Instance = new EqualInstrFactory();
    }


    /// <summary>
    /// Builds an AbcSle from the tuple items, in order.
    /// </summary>
    internal sealed class NotEqualInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal NotEqualInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcSle(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly NotEqualInstrFactory Instance = new NotEqualInstrFactory();
    }


    /// <summary>
    /// Builds an AbcSeq from the tuple items, in order.
    /// </summary>
    internal sealed class LogicalAndInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal LogicalAndInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcSeq(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly LogicalAndInstrFactory Instance = new LogicalAndInstrFactory();
    }


    /// <summary>
    /// Builds an AbcSne from the tuple items, in order, like SetNotEqualInstrFactory.
    /// </summary>
    internal sealed class LogicalOrInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal LogicalOrInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcSne(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly LogicalOrInstrFactory Instance = new LogicalOrInstrFactory();
    }


    /// <summary>
    /// Builds an AbcAnd from the tuple items, in order.
    /// </summary>
    internal sealed class AndInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal AndInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcAnd(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly AndInstrFactory Instance = new AndInstrFactory();
    }


    /// <summary>
    /// Builds an AbcOr from the tuple items, in order.
    /// </summary>
    internal sealed class OrInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal OrInstrFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcOr(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly OrInstrFactory Instance = new OrInstrFactory();
    }


    /// <summary>
    /// Builds an AbcSeq from the tuple items, in order, like LogicalAndInstrFactory.
    /// </summary>
    internal sealed class SetEqualAltFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal SetEqualAltFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcSeq(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly SetEqualAltFactory Instance = new SetEqualAltFactory();
    }


    /// <summary>
    /// Builds an AbcSne from the tuple items, in order, like SetNotEqualInstrFactory.
    /// </summary>
    internal sealed class SetNotEqualThirdFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
    {
      internal SetNotEqualThirdFactory()
      {
      }

      public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
      {
        return Types.AbacusInstr.NewAbcSne(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
      }

      internal static readonly SetNotEqualThirdFactory Instance = new SetNotEqualThirdFactory();
    }


    /// <summary>
    /// A two-argument F# closure (command line, command) that returns unit. Its only effect is to
    /// update the ref cells it shares with whoever created it.
    /// </summary>
    internal sealed class CommandCompiler : OptimizedClosures.FSharpFunc<int, Types.CmdType, Unit>
    {
      /// <summary>
      /// Passed to LookupRegOrMem and LoadOperandToReg; a lookup's Item1 tells whether a name is
      /// held in a register, whose number is Item2.
      /// </summary>
      public FSharpMap<string, int> regMap;
      /// <summary>
      /// Also read directly for array base addresses, so every array name used by CmdAccessArr or
      /// CmdAssignArr must be a key here.
      /// </summary>
      public FSharpMap<string, int> memMap;
      /// <summary>
      /// Maps a command line to the value of progAbcLine when that command started; InstrFinalizer
      /// reads the same cell to resolve labels.
      /// </summary>
      public FSharpRef<FSharpMap<int, int>> linemap;
      /// <summary>
      /// Emitted instructions keyed by instruction index; appended to through AppendInstr.
      /// </summary>
      public FSharpRef<FSharpMap<int, Types.AbacusInstr>> progAbc;
      /// <summary>
      /// Current instruction index; it is read before emission so that linemap points at a
      /// command's first instruction.
      /// </summary>
      public FSharpRef<int> progAbcLine;

      internal CommandCompiler(FSharpMap<string, int> regMap, FSharpMap<string, int> memMap,
                               FSharpRef<FSharpMap<int, int>> linemap,
                               FSharpRef<FSharpMap<int, Types.AbacusInstr>> progAbc,
                               FSharpRef<int> progAbcLine)
      {
        this.regMap = regMap;
        this.memMap = memMap;
        this.linemap = linemap;
        this.progAbc = progAbc;
        this.progAbcLine = progAbcLine;
      }

      /// <summary>
      /// Returns null, which is how F# unit is represented. Every case except CmdReturn and the
      /// default adds a linemap entry before it appends any instruction.
      /// </summary>
      public override Unit Invoke(int cmdl, Types.CmdType cmd)
      {
        switch (cmd.Tag)
        {
          case Tag.CmdCopy:
            {
              var tup = ((Types.CmdType.CmdCopy)cmd);
              string r1 = tup.item1;
              string x = tup.item2;
              // Recorded before any code is emitted, so a jump to cmdl lands on the first
              // instruction of this copy, even when constant loads come first.
              linemap.contents = linemap.contents.Add(cmdl, progAbcLine.contents);

              var dst = LookupRegOrMem(regMap, memMap, r1);
              bool inReg = dst.Item1;
              // When the destination is in memory, the value is built in register 7 and stored at
              // the end.
              int reg = inReg ? dst.Item2 : 7;

              if (Types.isVarname(x))
              {
                var src = LookupRegOrMem(regMap, memMap, x);
                if (src.Item1)
                {
                  // A register-to-register copy is emitted as AddIU with immediate 0.
                  AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcAddIU(reg, src.Item2, 0));
                }
                else
                {
                  // A memory source: its address (Item3) goes into register 0, and LoadI then
                  // reads the value into reg.
                  EmitLoadConstant(progAbc, progAbcLine, true, 0, src.Item3);
                  AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcLoadI(reg, 0, 0));
                }
              }
              else
              {
                // A non-variable operand is read as a decimal literal; int.Parse throws on text
                // that is not an int or lies outside its range.
                EmitLoadConstant(progAbc, progAbcLine, false, reg, int.Parse(x));
              }

              // The value already sits in the destination register, so no store is needed.
              if (inReg)
                return null;
              // Register 0 gets the destination address, and register 7, which holds the value
              // here, is stored there.
              EmitLoadConstant(progAbc, progAbcLine, true, 0, dst.Item3);
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcStoreI(reg, 0, 0));
              return null;
            }

          case Tag.CmdSglAssign:
            {
              var tup = ((Types.CmdType.CmdSglAssign)cmd);
              string r = tup.item1;
              string x1 = tup.item2;
              Types.BinaryOp op = tup.item3;
              string x2 = tup.item4;
              linemap.contents = linemap.contents.Add(cmdl, progAbcLine.contents);
              // EmitBinaryAssign handles operand loading, the operation and storing to r for this
              // command.
              EmitBinaryAssign(regMap, memMap, progAbc, progAbcLine, r, x1, op, x2);
              return null;
            }

          case Tag.CmdDblAssign:
            {
              var tup = ((Types.CmdType.CmdDblAssign)cmd);
              string r1 = tup.item1;
              string r2 = tup.item2;
              string x1 = tup.item3;
              Types.BinaryOp op = tup.item4;
              string x2 = tup.item5;
              linemap.contents = linemap.contents.Add(cmdl, progAbcLine.contents);
              // The operation result goes to r2; r1 then receives the AbcOvf output.
              EmitBinaryAssign(regMap, memMap, progAbc, progAbcLine, r2, x1, op, x2);

              var ovf = LookupRegOrMem(regMap, memMap, r1);
              if (ovf.Item1)
              {
                // When r1 is a register, AbcOvf writes there directly.
                AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcOvf(ovf.Item2));
                return null;
              }
              // When r1 is in memory, AbcOvf goes to scratch register 7, which is then stored at
              // r1's address through register 0.
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcOvf(7));
              EmitLoadConstant(progAbc, progAbcLine, true, 0, ovf.Item3);
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcStoreI(7, 0, 0));
              return null;
            }

          case Tag.CmdAccessArr:
            {
              var tup = ((Types.CmdType.CmdAccessArr)cmd);
              string r = tup.item1;
              string arr = tup.item2;
              string idx = tup.item3;
              linemap.contents = linemap.contents.Add(cmdl, progAbcLine.contents);

              // The index may already be in a register or may be loaded into one; the returned
              // number is whichever register holds it.
              int idxReg = LoadOperandToReg(regMap, memMap, progAbc, progAbcLine, true, idx);
              // MapModule.Find throws KeyNotFoundException if arr is not in memMap.
              int baseAddr = Microsoft.FSharp.Collections.MapModule.Find(arr, memMap);
              // The array base address goes into register 7, which serves as the base for the Load
              // below.
              EmitLoadConstant(progAbc, progAbcLine, true, 7, baseAddr);

              var dst = LookupRegOrMem(regMap, memMap, r);
              bool inReg = dst.Item1;
              int reg = inReg ? dst.Item2 : 7;
              // Load takes the destination, base register 7 and the index register, so the element
              // at base plus index is read.
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcLoad(reg, 7, idxReg));

              if (inReg)
                return null;
              EmitLoadConstant(progAbc, progAbcLine, true, 0, dst.Item3);
              // Here reg is 7, so storing register 7 writes the loaded element to r's address.
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcStoreI(7, 0, 0));
              return null;
            }

          case Tag.CmdAssignArr:
            {
              var tup = ((Types.CmdType.CmdAssignArr)cmd);
              string arr = tup.item1;
              string idx = tup.item2;
              string x = tup.item3;
              linemap.contents = linemap.contents.Add(cmdl, progAbcLine.contents);

              int idxReg = LoadOperandToReg(regMap, memMap, progAbc, progAbcLine, true, idx);
              int baseAddr = Microsoft.FSharp.Collections.MapModule.Find(arr, memMap);
              EmitLoadConstant(progAbc, progAbcLine, true, 7, baseAddr);

              var src = LookupRegOrMem(regMap, memMap, x);
              if (src.Item1)
              {
                // A register source is stored straight to base 7 plus index.
                AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcStore(src.Item2, 7, idxReg));
                return null;
              }
              // For a memory source, the element address is first computed into register 0,
              // because register 7 is reused next for the source address and then its value.
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcAddU(0, 7, idxReg));
              EmitLoadConstant(progAbc, progAbcLine, true, 7, src.Item3);
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcLoadI(7, 7, 0));
              // Writes the source value, now in register 7, to the element address held in
              // register 0.
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcStoreI(7, 0, 0));
              return null;
            }

          case Tag.CmdAssignCnd:
            {
              var tup = ((Types.CmdType.CmdAssignCnd)cmd);
              string r = tup.item1;
              string c = tup.item2;
              string x1 = tup.item3;
              string x2 = tup.item4;
              linemap.contents = linemap.contents.Add(cmdl, progAbcLine.contents);

              // The condition and both alternatives are placed in registers before the select
              // sequence below, which overwrites registers 0 and 7.
              int cReg = LoadOperandToReg(regMap, memMap, progAbc, progAbcLine, false, c);
              int x1Reg = LoadOperandToReg(regMap, memMap, progAbc, progAbcLine, false, x1);
              int x2Reg = LoadOperandToReg(regMap, memMap, progAbc, progAbcLine, false, x2);

              var dst = LookupRegOrMem(regMap, memMap, r);
              bool inReg = dst.Item1;
              int reg = inReg ? dst.Item2 : 7;

              // Computes (c AND x1) OR (Neg(c) AND x2): register 0 holds the first term, register
              // 7 the second, and the OR combines them into reg.
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcAnd(0, cReg, x1Reg));
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcNeg(7, cReg));
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcAnd(7, 7, x2Reg));
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcOr(reg, 0, 7));

              if (inReg)
                return null;
              // For a memory destination, the address is loaded into register 0, and register 7
              // (reg here) is stored there.
              EmitLoadConstant(progAbc, progAbcLine, false, 0, dst.Item3);
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcStoreI(7, 0, 0));
              return null;
            }

          case Tag.CmdGoto:
            {
              var tup = ((Types.CmdType.CmdGoto)cmd);
              int label = tup.item;
              linemap.contents = linemap.contents.Add(cmdl, progAbcLine.contents);
              // The label is still a command line here; InstrFinalizer later replaces it with an
              // instruction offset.
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcJ(label));
              return null;
            }

          case Tag.CmdIfGoto:
            {
              var tup = ((Types.CmdType.CmdIfGoto)cmd);
              string c = tup.item1;
              int label = tup.item2;
              linemap.contents = linemap.contents.Add(cmdl, progAbcLine.contents);

              var cnd = LookupRegOrMem(regMap, memMap, c);
              if (cnd.Item1)
              {
                // A register condition branches directly when it is nonzero.
                AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcBnz(cnd.Item2, label));
                return null;
              }
              // A memory condition: its address goes into register 0, the value is loaded over it
              // in register 0, and Bnz tests register 0.
              EmitLoadConstant(progAbc, progAbcLine, true, 0, cnd.Item3);
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcLoadI(0, 0, 0));
              AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcBnz(0, label));
              return null;
            }

          case Tag.CmdReturn:
            // Return commands must not reach this generator; one that does aborts code generation
            // with ExceptionMiniC.
            throw new Types.ExceptionMiniC("no CmdReturn in CodeGenAbacus allowed");

          case Tag.CmdSync:
            // Sync adds a linemap entry and emits a single AbcSync.
            linemap.contents = linemap.contents.Add(cmdl, progAbcLine.contents);
            AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.AbcSync);
            return null;

          // Other command kinds emit nothing and add no linemap entry, so a jump to such a line
          // makes MapModule.Find throw in InstrFinalizer.
          default:
            return null;
        }
      }
    }


    /// <summary>
    /// Runs after all commands are compiled, so that linemap.contents holds every jump target; any
    /// other instruction comes back unchanged.
    /// </summary>
    internal sealed class InstrFinalizer : OptimizedClosures.FSharpFunc<int, Types.AbacusInstr, Types.AbacusInstr>
    {
      public FSharpRef<FSharpMap<int, int>> linemap;

      internal InstrFinalizer(FSharpRef<FSharpMap<int, int>> linemap)
      {
        this.linemap = linemap;
      }

      public override Types.AbacusInstr Invoke(int abcl, Types.AbacusInstr abcI)
      {
        switch (abcI.Tag)
        {
          case AbacusTag.AbcBez:
            {
              var tup = ((Types.AbacusInstr.BranchIfZeroInstruction)abcI);
              int r1 = tup.item1;
              int l1 = tup.item2;
              // The offset is target minus the current index: if label 5 maps to instruction 12
              // and this branch is at index 20, the result is Bez(r1, -8). Find throws for an
              // unknown label, and checked throws OverflowException if the subtraction overflows.
              return Types.AbacusInstr.NewAbcBez(r1, checked(Microsoft.FSharp.Collections.MapModule.Find(l1, linemap.contents) - abcl));
            }
          case AbacusTag.AbcBnz:
            {
              var tup = ((Types.AbacusInstr.BranchIfNonZeroInstruction)abcI);
              int r1 = tup.item1;
              int l1 = tup.item2;
              // Uses the same relative offset as Bez, with the register operand kept.
              return Types.AbacusInstr.NewAbcBnz(r1, checked(Microsoft.FSharp.Collections.MapModule.Find(l1, linemap.contents) - abcl));
            }
          case AbacusTag.AbcJ:
            {
              var tup = ((Types.AbacusInstr.JumpInstr)abcI);
              var l1 = tup.item;
              // An unconditional jump has no register, only the relative offset.
              return Types.AbacusInstr.NewAbcJ(checked(Microsoft.FSharp.Collections.MapModule.Find(l1, linemap.contents) - abcl));
            }
          default:
            // Any instruction without a label, including AbcSync, passes through as the same
            // object.
            return abcI;
        }
      }
    }

  }
}
