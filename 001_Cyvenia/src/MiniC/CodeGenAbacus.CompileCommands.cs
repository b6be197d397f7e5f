/*
 * Turns a map of numbered MiniC commands into Abacus instructions, and adds helpers for compiled
 * threads. Each operand name is looked up first in the register map and then in the memory map.
 * Operands held in memory, and constants that cannot be used directly, are loaded into scratch
 * registers 0 (first operand) and 7 (second operand). Instructions go into an instruction map
 * behind a ref, keyed by a line counter behind a second ref that is bumped after each append.
 * CompileCommands runs that per command, then finalizes the instructions and builds a label map.
 * The remaining code compares, equates and hashes CompiledThread records field by field and writes
 * one control-flow DOT file per thread.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.IO;
namespace Cyvenia.MiniC
{
  public static partial class CodeGenAbacus
  {
    /// <summary>
    /// Resolves a variable name to where it lives. It returns (true, register, 0) when regMap has
    /// the name, or (false, 0, address) when only memMap has it. The register map wins when a name
    /// is in both. A name in neither map raises ExceptionMiniC, so callers never get a default
    /// slot.
    /// </summary>
    internal static Tuple<bool, int, int> LookupRegOrMem(FSharpMap<string, int> regMap, FSharpMap<string, int> memMap, string x)
    {
      Tuple<bool, int, int> result;
      try
      {
        // MapModule.Find throws KeyNotFoundException on a missing key. The catch below turns that
        // miss into a fallback to the memory map.
        result = new Tuple<bool, int, int>(true, MapModule.Find<string, int>(x, regMap), 0);
      }
      catch (Exception)
      {
        Tuple<bool, int, int> memResult;
        try
        {
          memResult = new Tuple<bool, int, int>(false, 0, MapModule.Find<string, int>(x, memMap));
        }
        catch (Exception)
        {
          // Both lookups failed. This replaces the library exception with a MiniC error that names
          // the variable.
          throw new Types.ExceptionMiniC("no reg/mem found for " + x);
        }
        result = memResult;
      }
      return result;
    }
    /// <summary>
    /// Stores the instruction under the current line number and then advances the counter. The refs
    /// are shared by every emitter, so calls must stay strictly in emission order. Example: with
    /// progAbcLine at 5, the instruction lands at key 5 and the counter becomes 6.
    /// </summary>
    internal static void AppendInstr(FSharpRef<FSharpMap<int, Types.AbacusInstr>> progAbc, FSharpRef<int> progAbcLine, Types.AbacusInstr abcI)
    {
      progAbc.contents = MapModule.Add<int, Types.AbacusInstr>(progAbcLine.contents, abcI, progAbc.contents);
      // checked arithmetic makes a counter overflow throw instead of wrapping onto earlier keys.
      progAbcLine.contents = checked(progAbcLine.contents + 1);
    }
    /// <summary>
    /// Makes the first operand of an instruction available in a register and returns that register
    /// number. A variable already in a register costs no instructions. A variable in memory, or a
    /// literal, is loaded into register 0, so the caller must consume register 0 before anything
    /// else overwrites it.
    /// </summary>
    internal static int LoadOperandToReg(FSharpMap<string, int> regMap, FSharpMap<string, int> memMap, FSharpRef<FSharpMap<int, Types.AbacusInstr>> progAbc, FSharpRef<int> progAbcLine, bool unsgn, string x1)
    {
      int result;
      if (Types.isVarname(x1))
      {
        Tuple<bool, int, int> tuple = CodeGenAbacus.LookupRegOrMem(regMap, memMap, x1);
        int item = tuple.Item2;
        int item2 = tuple.Item3;
        if (tuple.Item1)
        {
          result = item;
        }
        else
        {
          // The memory address is always loaded as an unsigned constant, whatever unsgn says. The
          // AbcLoadI that follows uses register 0 in both register positions, so the address in
          // register 0 is replaced by what it loads.
          CodeGenAbacus.EmitLoadConstant(progAbc, progAbcLine, true, 0, item2);
          CodeGenAbacus.AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcLoadI(0, 0, 0));
          result = 0;
        }
      }
      else
      {
        // Non-variable operands are taken to be decimal literals. int.Parse throws FormatException
        // or OverflowException on text that is neither a name nor an int.
        int num = int.Parse(x1);
        // Range is checked against the signed or unsigned constant limits chosen by unsgn. A
        // literal outside them is rejected with a MiniC error rather than loaded truncated.
        bool flag = unsgn ? CodeGenAbacus.FitsUnsignedConstant(num) : CodeGenAbacus.FitsSignedConstant(num);
        if (!flag)
        {
          throw new Types.ExceptionMiniC("constant " + x1 + " too big");
        }
        CodeGenAbacus.EmitLoadConstant(progAbc, progAbcLine, unsgn, 0, num);
        result = 0;
      }
      return result;
    }
    /// <summary>
    /// Resolves the second operand. It returns (true, value) when the literal can be encoded as an
    /// immediate, or (false, register) otherwise. Register 7 is used as scratch here, so it never
    /// clashes with register 0, which LoadOperandToReg uses for the first operand of the same
    /// instruction.
    /// </summary>
    internal static Tuple<bool, int> LoadOperandOrImmed(FSharpMap<string, int> regMap, FSharpMap<string, int> memMap, FSharpRef<FSharpMap<int, Types.AbacusInstr>> progAbc, FSharpRef<int> progAbcLine, bool unsgn, bool possImmed, string x2)
    {
      Tuple<bool, int> result;
      if (Types.isVarname(x2))
      {
        Tuple<bool, int, int> tuple = CodeGenAbacus.LookupRegOrMem(regMap, memMap, x2);
        int item = tuple.Item2;
        int item2 = tuple.Item3;
        if (tuple.Item1)
        {
          // The operand is already in a register, so nothing is emitted and its register number is
          // returned as a non-immediate.
          result = new Tuple<bool, int>(false, item);
        }
        else
        {
          // Loads the variable's memory address into register 7, then loads through it with
          // AbcLoadI(7, 7, 0). Register 7 ends holding the loaded value rather than the address.
          CodeGenAbacus.EmitLoadConstant(progAbc, progAbcLine, true, 7, item2);
          CodeGenAbacus.AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcLoadI(7, 7, 0));
          result = new Tuple<bool, int>(false, 7);
        }
      }
      else
      {
        int num = int.Parse(x2);
        bool fitsImmed = unsgn ? CodeGenAbacus.FitsUnsignedImmediate(num) : CodeGenAbacus.FitsSignedImmediate(num);
        // An immediate needs both the caller's permission (possImmed) and a fitting value. A
        // fitting literal for an operation with no immediate form still goes through register 7.
        if (possImmed && fitsImmed)
        {
          result = new Tuple<bool, int>(true, num);
        }
        else
        {
          // The literal did not qualify as an immediate, so it is materialised in register 7 with
          // the signedness chosen by unsgn.
          CodeGenAbacus.EmitLoadConstant(progAbc, progAbcLine, unsgn, 7, num);
          result = new Tuple<bool, int>(false, 7);
        }
      }
      return result;
    }
    /// <summary>
    /// Emits the instructions for y = x1 op x2, choosing a register-form factory and an optional
    /// immediate-form factory from the operator's union tag. Tags 0–8 and 18–21 pass true as the
    /// boolean argument to EmitBinaryInstr, and tags 9–17 pass false. Only tags 0–4 and 9–13 supply
    /// an immediate factory.
    /// </summary>
    internal static void EmitBinaryAssign(FSharpMap<string, int> regMap, FSharpMap<string, int> memMap, FSharpRef<FSharpMap<int, Types.AbacusInstr>> progAbc, FSharpRef<int> progAbcLine, string y, string x1, Types.BinaryOp op2, string x2)
    {
      switch (op2.Tag)
      {
        case 0:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.AddUnsignedInstrFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.AddImmediateInstrFactory.Instance), y, x1, x2);
          break;
        }
        case 1:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.SubUnsignedInstrFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.SubImmediateInstrFactory.Instance), y, x1, x2);
          break;
        }
        case 2:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.MulUnsignedInstrFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.MulImmediateInstrFactory.Instance), y, x1, x2);
          break;
        }
        case 3:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.DivUnsignedInstrFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.DivImmediateInstrFactory.Instance), y, x1, x2);
          break;
        }
        case 4:
        {
          // Tag 4 first emits the operation itself, then appends an AbcOvf aimed at y's location.
          // This is why y is looked up again after EmitBinaryInstr.
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.DivUnsignedAltInstrFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.DivImmediateAltInstrFactory.Instance), y, x1, x2);
          Tuple<bool, int, int> tuple = CodeGenAbacus.LookupRegOrMem(regMap, memMap, y);
          int item = tuple.Item2;
          int item2 = tuple.Item3;
          if (tuple.Item1)
          {
            // y lives in a register, so AbcOvf writes straight into it.
            CodeGenAbacus.AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcOvf(item));
          }
          else
          {
            // y lives in memory. AbcOvf goes to scratch register 7, y's address is put in register
            // 0, and AbcStoreI(7, 0, 0) writes register 7 through it. The order matters: register
            // 7 must be filled before the store reads it.
            CodeGenAbacus.AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcOvf(7));
            CodeGenAbacus.EmitLoadConstant(progAbc, progAbcLine, true, 0, item2);
            CodeGenAbacus.AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcStoreI(7, 0, 0));
          }
          break;
        }
        case 5:
        {
          // Passing null supplies FSharpOption None, so this operator has no immediate form and
          // literal operands are always loaded into a register.
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.BitAndInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 6:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.BitOrInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 7:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.BitXorInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 8:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.SetNotEqualInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 9:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, false, CodeGenAbacus.AddInstrFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.AddImmediateInstrFactory2.Instance), y, x1, x2);
          break;
        }
        case 10:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, false, CodeGenAbacus.SignedCompareInstrFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.SignedCompareAltFactory.Instance), y, x1, x2);
          break;
        }
        case 11:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, false, CodeGenAbacus.MulInstrFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.MulImmediateInstrFactory2.Instance), y, x1, x2);
          break;
        }
        case 12:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, false, CodeGenAbacus.DivInstrFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.DivImmediateInstrFactory2.Instance), y, x1, x2);
          break;
        }
        case 13:
        {
          // Tag 13 mirrors tag 4 with the false flag. The only other difference is that y's memory
          // address is loaded with the signed constant check instead of the unsigned one.
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, false, CodeGenAbacus.DivInstrAltFactory.Instance, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>>.Some(CodeGenAbacus.DivImmediateAltFactory.Instance), y, x1, x2);
          Tuple<bool, int, int> tuple = CodeGenAbacus.LookupRegOrMem(regMap, memMap, y);
          int item = tuple.Item2;
          int item2 = tuple.Item3;
          if (tuple.Item1)
          {
            CodeGenAbacus.AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcOvf(item));
          }
          else
          {
            CodeGenAbacus.AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcOvf(7));
            CodeGenAbacus.EmitLoadConstant(progAbc, progAbcLine, false, 0, item2);
            CodeGenAbacus.AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcStoreI(7, 0, 0));
          }
          break;
        }
        case 14:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, false, CodeGenAbacus.EqualInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 15:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, false, CodeGenAbacus.NotEqualInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 16:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, false, CodeGenAbacus.LogicalAndInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 17:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, false, CodeGenAbacus.LogicalOrInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 18:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.AndInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 19:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.OrInstrFactory.Instance, null, y, x1, x2);
          break;
        }
        case 20:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.SetEqualAltFactory.Instance, null, y, x1, x2);
          break;
        }
        case 21:
        {
          CodeGenAbacus.EmitBinaryInstr(regMap, memMap, progAbc, progAbcLine, true, CodeGenAbacus.SetNotEqualThirdFactory.Instance, null, y, x1, x2);
          break;
        }
      }
    }
    /// <summary>
    /// Wraps the command map in a CommandLabelMapper. The result is a curried fold step taking
    /// (accumulated label map, key, value) and returning the updated map; CompileCommands folds it
    /// over the line map.
    /// </summary>
    internal static FSharpFunc<FSharpMap<T, string>, FSharpFunc<int, FSharpFunc<T, FSharpMap<T, string>>>> MakeLabelFolder<T>(FSharpMap<int, Types.CmdType> cmdp)
    {
      return new CodeGenAbacus.CommandLabelMapper<T>(cmdp);
    }
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
    {
      1,
      1,
      1
    })]
    public static Tuple<FSharpMap<int, Types.AbacusInstr>, FSharpMap<int, string>> CompileCommands(FSharpMap<string, int> regMap, FSharpMap<string, int> memMap, FSharpMap<int, Types.CmdType> cmdp)
    {
      // These three refs are shared mutable state. CommandCompiler appends to progAbc and
      // progAbcLine and also receives lineMap, while InstrFinalizer holds only lineMap. Each call
      // to CompileCommands makes fresh refs, so separate calls do not share output.
      FSharpRef<FSharpMap<int, int>> lineMap = new FSharpRef<FSharpMap<int, int>>(MapModule.Empty<int, int>());
      FSharpRef<FSharpMap<int, Types.AbacusInstr>> progAbc = new FSharpRef<FSharpMap<int, Types.AbacusInstr>>(MapModule.Empty<int, Types.AbacusInstr>());
      FSharpRef<int> progAbcLine = new FSharpRef<int>(0);
      FSharpFunc<int, FSharpFunc<Types.CmdType, Unit>> compileCmd = new CodeGenAbacus.CommandCompiler(regMap, memMap, lineMap, progAbc, progAbcLine);
      FSharpFunc<int, FSharpFunc<Types.AbacusInstr, Types.AbacusInstr>> finalizeInstr = new CodeGenAbacus.InstrFinalizer(lineMap);
      // MapModule.Iterate visits commands in ascending key order, so the Abacus instructions are
      // numbered in the same order as the source commands.
      MapModule.Iterate<int, Types.CmdType>(compileCmd, cmdp);
      // Finalization runs only after every command has been compiled. InstrFinalizer therefore
      // reads lineMap in its final state, including lines for commands that come after the
      // instruction being rewritten.
      FSharpMap<int, Types.AbacusInstr> program = MapModule.Map<int, Types.AbacusInstr, Types.AbacusInstr>(finalizeInstr, progAbc.contents);
      FSharpMap<int, int> lines = lineMap.contents;
      FSharpFunc<FSharpMap<int, string>, FSharpFunc<int, FSharpFunc<int, FSharpMap<int, string>>>> labelFolder = CodeGenAbacus.MakeLabelFolder<int>(cmdp);
      // Returns the finalized program together with a string map built by folding the label folder
      // over lineMap. An empty command map yields an empty program and an empty map.
      return new Tuple<FSharpMap<int, Types.AbacusInstr>, FSharpMap<int, string>>(program, MapModule.Fold<int, int, FSharpMap<int, string>>(labelFolder, MapModule.Empty<int, string>(), lines));
    }
    /// <summary>
    /// Orders two threads lexicographically by threadName (ordinal, case-sensitive), then
    /// localDecls, tempVars and memoryMap; CompareThreadsRest breaks any remaining tie. The first
    /// non-zero result is returned unchanged, so callers should test only its sign. Any thread
    /// sorts after null.
    /// </summary>
    internal static int CompareThreads(CodeGenAbacus.CompiledThread @this, CodeGenAbacus.CompiledThread obj, Unit unitVar)
    {
      int result;
      if (obj != null)
      {
        int num = string.CompareOrdinal(@this.threadName, obj.threadName);
        if (num < 0)
        {
          result = num;
        }
        else
        {
          if (num > 0)
          {
            result = num;
          }
          else
          {
            // Arrays of declarations are compared element by element with F#'s generic comparer,
            // so declaration order affects the result.
            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<string, Types.TypeC>[]>(LanguagePrimitives.GenericComparer, @this.localDecls, obj.localDecls);
            if (num2 < 0)
            {
              result = num2;
            }
            else
            {
              if (num2 > 0)
              {
                result = num2;
              }
              else
              {
                int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<string>>(LanguagePrimitives.GenericComparer, @this.tempVars, obj.tempVars);
                if (num3 < 0)
                {
                  result = num3;
                }
                else
                {
                  if (num3 > 0)
                  {
                    result = num3;
                  }
                  else
                  {
                    int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, int>>(LanguagePrimitives.GenericComparer, @this.memoryMap, obj.memoryMap);
                    if (num4 < 0)
                    {
                      result = num4;
                    }
                    else
                    {
                      if (num4 > 0)
                      {
                        result = num4;
                      }
                      else
                      {
                        result = CodeGenAbacus.CompareThreadsRest(@this, obj, null);
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      else
      {
        // A null obj returns 1.
        result = 1;
      }
      return result;
    }
    /// <summary>
    /// Same ordering as CompareThreads, but every structural comparison uses the supplied comparer.
    /// The null test is on obj, while the fields are read from objTemp, so callers pass the same
    /// thread in both.
    /// </summary>
    internal static int CompareThreadsWith(IComparer comp, CodeGenAbacus.CompiledThread @this, object obj, CodeGenAbacus.CompiledThread objTemp, Unit unitVar)
    {
      int result;
      if ((CodeGenAbacus.CompiledThread)obj != null)
      {
        int num = string.CompareOrdinal(@this.threadName, objTemp.threadName);
        if (num < 0)
        {
          result = num;
        }
        else
        {
          if (num > 0)
          {
            result = num;
          }
          else
          {
            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<string, Types.TypeC>[]>(comp, @this.localDecls, objTemp.localDecls);
            if (num2 < 0)
            {
              result = num2;
            }
            else
            {
              if (num2 > 0)
              {
                result = num2;
              }
              else
              {
                int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<string>>(comp, @this.tempVars, objTemp.tempVars);
                if (num3 < 0)
                {
                  result = num3;
                }
                else
                {
                  if (num3 > 0)
                  {
                    result = num3;
                  }
                  else
                  {
                    int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, int>>(comp, @this.memoryMap, objTemp.memoryMap);
                    if (num4 < 0)
                    {
                      result = num4;
                    }
                    else
                    {
                      if (num4 > 0)
                      {
                        result = num4;
                      }
                      else
                      {
                        result = CodeGenAbacus.CompareThreadsRestWith(comp, @this, objTemp, null);
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      else
      {
        result = 1;
      }
      return result;
    }
    /// <summary>
    /// Folds the hashes of nine fields into one value. Each step computes num = -1640531527 +
    /// fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2), and int arithmetic wraps silently. Fields
    /// are taken from commentMap through localDecls, with threadName last. Example: after a step
    /// leaves num = 8, the next step adds (8 &lt;&lt; 6) + (8 &gt;&gt; 2) = 512 + 2 = 514 to the
    /// constant and that field's hash.
    /// </summary>
    internal static int ThreadHashCode(IEqualityComparer comp, CodeGenAbacus.CompiledThread @this, Unit unitVar)
    {
      int num = 0;
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, string>>(comp, @this.commentMap) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, Types.AbacusInstr>>(comp, @this.abacusProgram) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, Types.CmdType>>(comp, @this.commandProgram) + ((num << 6) + (num >> 2)));
      // nextAddress is mixed in as its own int value rather than through the generic hash.
      num = -1640531527 + (@this.nextAddress + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<string, int>>(comp, @this.registerMap) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<string, int>>(comp, @this.memoryMap) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<string>>(comp, @this.tempVars) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<string, Types.TypeC>[]>(comp, @this.localDecls) + ((num << 6) + (num >> 2)));
      int num2 = -1640531527;
      string text = @this.threadName;
      int num3;
      // A null threadName contributes 0, so hashing never dereferences a missing name.
      if (text == null)
      {
        num3 = 0;
      }
      else
      {
        num3 = text.GetHashCode();
      }
      num = num2 + (num3 + ((num << 6) + (num >> 2)));
      return num;
    }
    /// <summary>
    /// Checks equality field by field, stopping at the first mismatch: threadName, localDecls,
    /// tempVars, memoryMap, registerMap, nextAddress, commandProgram, abacusProgram, commentMap.
    /// Structural fields use the supplied comparer. obj is read with no null check, so it must not
    /// be null here.
    /// </summary>
    internal static bool ThreadsEqualWith(CodeGenAbacus.CompiledThread @this, CodeGenAbacus.CompiledThread obj, IEqualityComparer comp, Unit unitVar)
    {
      bool result;
      if (string.Equals(@this.threadName, obj.threadName))
      {
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<string, Types.TypeC>[]>(comp, @this.localDecls, obj.localDecls))
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<string>>(comp, @this.tempVars, obj.tempVars))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<string, int>>(comp, @this.memoryMap, obj.memoryMap))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<string, int>>(comp, @this.registerMap, obj.registerMap))
              {
                if (@this.nextAddress == obj.nextAddress)
                {
                  if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, Types.CmdType>>(comp, @this.commandProgram, obj.commandProgram))
                  {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, Types.AbacusInstr>>(comp, @this.abacusProgram, obj.abacusProgram))
                    {
                      result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, string>>(comp, @this.commentMap, obj.commentMap);
                      return result;
                    }
                  }
                  // Every early mismatch below the nextAddress check falls through to one of these
                  // false returns; only full agreement reaches the commentMap result.
                  result = false;
                  return result;
                }
              }
              result = false;
              return result;
            }
          }
          result = false;
          return result;
        }
      }
      result = false;
      return result;
    }
    /// <summary>
    /// Same field sequence as ThreadsEqualWith, joined with &amp;&amp; so evaluation stops at the
    /// first difference. It uses F# equivalence-relation equality (where NaN equals NaN), and a
    /// null obj gives false instead of throwing.
    /// </summary>
    internal static bool ThreadsEqual(CodeGenAbacus.CompiledThread @this, CodeGenAbacus.CompiledThread obj, Unit unitVar)
    {
      bool result;
      if (obj != null && string.Equals(@this.threadName, obj.threadName) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<string, Types.TypeC>[]>(@this.localDecls, obj.localDecls) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<string>>(@this.tempVars, obj.tempVars) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<string, int>>(@this.memoryMap, obj.memoryMap) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<string, int>>(@this.registerMap, obj.registerMap) && @this.nextAddress == obj.nextAddress && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, Types.CmdType>>(@this.commandProgram, obj.commandProgram) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, Types.AbacusInstr>>(@this.abacusProgram, obj.abacusProgram))
      {
        result = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, string>>(@this.commentMap, obj.commentMap);
      }
      else
      {
        result = false;
      }
      return result;
    }
    /// <summary>
    /// Returns the shared MapAddFolder instance: a curried step that takes a map and a (key, value)
    /// pair and returns the updated map, for use with a fold.
    /// </summary>
    internal static FSharpFunc<FSharpMap<TKey, TValue>, FSharpFunc<Tuple<TKey, TValue>, FSharpMap<TKey, TValue>>> MapPairAdder<TKey, TValue>()
    {
      return CodeGenAbacus.MapAddFolder<TKey, TValue>.Instance;
    }
    internal static string JoinSetItems<T>(FSharpSet<T> vs)
    {
      // Each element is formatted, collected into a set of strings and joined with commas. The
      // output is therefore sorted by the formatted strings, and elements that format to the same
      // text appear once. An empty set gives an empty string.
      return string.Join(",", SetModule.ToArray<string>(SetModule.Map<T, string>(CodeGenAbacus.SetElementFormatter<T>.Instance, vs)));
    }
    /// <summary>
    /// Wraps the writer in a LiveVarsLinePrinter: a curried callback taking an int and a set, for
    /// iterating a map of sets into os.
    /// </summary>
    internal static FSharpFunc<int, FSharpFunc<FSharpSet<T>, Unit>> MakeSetWriter<T>(TextWriter os)
    {
      return new CodeGenAbacus.LiveVarsLinePrinter<T>(os);
    }
    /// <summary>
    /// Type tags 0–2 count as scalar. Tags 3–5 and any other tag return false.
    /// </summary>
    internal static bool IsScalarType(Types.TypeC ty)
    {
      bool result;
      switch (ty.Tag)
      {
        case 0:
        case 1:
        case 2:
          result = true;
          break;
        case 3:
        case 4:
        case 5:
          result = false;
          break;
        default:
          result = false;
          break;
      }
      return result;
    }
    /// <summary>
    /// Returns the shared FirstArgSelector instance, a curried three-argument function typed to
    /// return its first argument's type.
    /// </summary>
    internal static FSharpFunc<T, FSharpFunc<U, FSharpFunc<T, T>>> SelectFirstCurried<T, U>()
    {
      return CodeGenAbacus.FirstArgSelector<T, U>.DefaultMaxColorSelector;
    }
    internal static void WriteCfgDotFile(string minicDir, string minicName, CodeGenAbacus.CompiledThread th)
    {
      // The file name is minicName-threadName.cfg.dot inside minicDir. Threads with the same name
      // write to the same path, and the one written later replaces the earlier file.
      string path = Path.Combine(minicDir, minicName + "-" + th.threadName + ".cfg.dot");
      // StreamWriter(path) creates the file or overwrites an existing one, and throws if minicDir
      // does not exist.
      StreamWriter streamWriter = new StreamWriter(path);
      // The graph is built from the thread's command program, not its Abacus instructions, so the
      // DOT output shows MiniC-level blocks.
      FSharpMap<int, Compiler.BasicBlock> t = Compiler.ComputeControlDataFlowGraph(th.commandProgram);
      Compiler.ControlFlowGraph2DotFile(streamWriter, t);
      streamWriter.Close();
    }
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
    {
      1,
      1,
      3
    })]
    public static void WriteCfgProgramsToFile<TAddress, TMemMap>(string minicDir, string minicName, TAddress nxtAdr, TMemMap memMap, CodeGenAbacus.CompiledThread[] cpThrds)
    {
      // A null thread array raises ArgumentNullException. An empty array writes no files.
      if (cpThrds == null)
      {
        throw new ArgumentNullException("array");
      }
      // Writes one CFG file per thread, in array order. An exception on one thread stops the loop,
      // so later threads get no file.
      for (int num = 0; num < cpThrds.Length; num++)
      {
        CodeGenAbacus.WriteCfgDotFile(minicDir, minicName, cpThrds[num]);
      }
    }
    internal static void WriteCdfgDotFile(string minicDir, string minicName, CodeGenAbacus.CompiledThread th)
    {
      // Same naming scheme as the CFG writer but with the .cdfg.dot suffix, so both kinds of graph
      // can sit side by side for one thread.
      string path = Path.Combine(minicDir, minicName + "-" + th.threadName + ".cdfg.dot");
      StreamWriter streamWriter = new StreamWriter(path);
      // This builds the same graph as the CFG writer. The difference lies only in the DOT writer
      // called next, which renders it with data-flow information.
      FSharpMap<int, Compiler.BasicBlock> t = Compiler.ComputeControlDataFlowGraph(th.commandProgram);
      Compiler.ControlDataFlowGraph2DotFile(streamWriter, t);
      streamWriter.Close();
    }
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
    {
      1,
      1,
      3
    })]
    public static void WriteCdfgProgramsToFile<TAddress, TMemMap>(string minicDir, string minicName, TAddress nxtAdr, TMemMap memMap, CodeGenAbacus.CompiledThread[] cpThrds)
    {
      // A null array raises ArgumentNullException, matching the CFG variant.
      if (cpThrds == null)
      {
        throw new ArgumentNullException("array");
      }
      // Writes one CDFG file per thread, in array order. An exception on one thread stops the
      // loop, so later threads get no file.
      for (int num = 0; num < cpThrds.Length; num++)
      {
        CodeGenAbacus.WriteCdfgDotFile(minicDir, minicName, cpThrds[num]);
      }
    }
  }
}
