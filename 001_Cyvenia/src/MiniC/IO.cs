// The operand readers of the Abacus assembler (IO.ParseAbacusInstr calls them), the printing of
// an Abacus program (IO.PrintAbacusProgram, called by CodeGenAbacus.WriteAbacusProgramsToStream),
// and Types.ReportProblem / Types.CheckParameters, which the assembler uses.
using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class IO
    {
        internal static string[] CheckOperandCount(TextWriter ostr, string instr, string[] a, int n)
        {
            return a.Length == n ? a : Types.ReportProblem<string[]>(ostr, string.Format("{0} operands expected: {1}\n", n, instr));
        }

        /// <summary>rd, rl, rr: three registers, as in "add $1,$2,$3".</summary>
        internal static Tuple<int, int, int> ParseRegisterTriple(TextWriter ostr, string instr, string[] a)
        {
            a = CheckOperandCount(ostr, instr, a, 3);
            return Tuple.Create(ParseRegisterIndex(a[0]), ParseRegisterIndex(a[1]), ParseRegisterIndex(a[2]));
        }

        /// <summary>rd, rl and a signed immediate in -64..63, as in "addi $1,$2,-8".</summary>
        internal static Tuple<int, int, int> ParseRegistersWithImmediate(TextWriter ostr, string instr, string[] a)
        {
            a = CheckOperandCount(ostr, instr, a, 3);
            return Tuple.Create(ParseRegisterIndex(a[0]), ParseRegisterIndex(a[1]), ParseIntegerInRange(-64, 63, a[2]));
        }

        /// <summary>rd, rl and an unsigned immediate in 0..127, as in "addiu $1,$2,5" or "ldi $1,$0,3".</summary>
        internal static Tuple<int, int, int> ParseRegistersWithUnsignedImmediate(TextWriter ostr, string instr, string[] a)
        {
            a = CheckOperandCount(ostr, instr, a, 3);
            return Tuple.Create(ParseRegisterIndex(a[0]), ParseRegisterIndex(a[1]), ParseNonNegativeInRange(127, a[2]));
        }

        /// <summary>rd, rl: two registers, as in "neg $1,$2".</summary>
        internal static Tuple<int, int> ParseRegisterPair(TextWriter ostr, string instr, string[] a)
        {
            a = CheckOperandCount(ostr, instr, a, 2);
            return Tuple.Create(ParseRegisterIndex(a[0]), ParseRegisterIndex(a[1]));
        }

        /// <summary>rd and a constant of the data width (signed or unsigned), as in "mov $1,1000".</summary>
        internal static Tuple<int, int> ParseRegisterWithImmediate(TextWriter ostr, string instr, string[] a)
        {
            a = CheckOperandCount(ostr, instr, a, 2);
            return Tuple.Create(ParseRegisterIndex(a[0]), ParseIntegerInRange(-32768, 65535, a[1]));
        }

        /// <summary>
        /// Prints a program, one instruction a line after indent, with the comment of its line.
        /// </summary>
        public static void PrintAbacusProgram(string indent, TextWriter ostr, FSharpMap<int, Types.AbacusInstr> prog, FSharpMap<int, string> cmt)
        {
            MapModule.Iterate(CreateInstructionWriter<Types.AbacusInstr>(indent, ostr, cmt), prog);
        }
    }

    public static partial class Types
    {
        /// <summary>Writes the message to ostr and raises it as an ExceptionMiniC.</summary>
        public static T ReportProblem<T>(TextWriter ostr, string msg)
        {
            ostr.Write(msg);
            throw new ExceptionMiniC(msg);
        }

        internal static bool IsPowerOfTwo(int n) => n > 0 && (n & (n - 1)) == 0;

        /// <summary>
        /// Checks the machine parameters of an Abacus program: the sizes are powers of two, the cache
        /// (CacheSize 0: none) holds whole sets of blocks, and the pipeline stages come in their order.
        /// </summary>
        public static void CheckParameters(TextWriter ostr, AbcParamsType p)
        {
            if (p.dataWidth < 8 || p.dataWidth > 32 || !IsPowerOfTwo(p.dataWidth))
                ReportProblem<Unit>(ostr, "DataWidth must be 8, 16 or 32\n");
            if (!IsPowerOfTwo(p.blockSize) || !IsPowerOfTwo(p.setAssoc) || (p.cacheSize != 0 && !IsPowerOfTwo(p.cacheSize)))
                ReportProblem<Unit>(ostr, "BlockSize, SetAssoc and CacheSize (0: no cache) must be powers of 2\n");
            if (p.cacheSize % checked(p.blockSize * p.setAssoc) != 0)
                ReportProblem<Unit>(ostr, "CacheSize must be a multiple of BlockSize*SetAssoc\n");
            if (p.memSize <= 0 || p.memSize % p.blockSize != 0)
                ReportProblem<Unit>(ostr, "MemSize must be a positive multiple of BlockSize\n");
            if (!(0 < p.pipeFetch && p.pipeFetch < p.pipeDecode && p.pipeDecode < p.pipeExecute && p.pipeExecute < p.pipeMemAccess && p.pipeMemAccess < p.pipeRegWrite))
                ReportProblem<Unit>(ostr, "pipeline stages must be ordered PipeFetch < PipeDecode < PipeExecute < PipeMemAcs < PipeRegWrite\n");
        }
    }
}
