/*
 * Tests the Abacus assembly reader and printer. ParseAbacusProgram takes a writer for diagnostics
 * and the source lines, and returns the parameters collected from #const lines with the
 * instruction array, labels already turned into relative offsets. PrintAbacusProgram writes chosen
 * instructions with their comments, and ToString of an instruction gives text that reads back
 * unchanged. Errors are written to the writer and raised as Types.ExceptionMiniC.
 */
using System;
using System.IO;
using Cyvenia.MiniC;
using Microsoft.FSharp.Collections;
using Xunit;

namespace Cyvenia.Tests.MiniC
{
    public class AbacusAssemblerTests
    {
        /// <summary>
        /// Shared with the simulation tests: two parameter lines, then six instructions, with the
        /// label loop on the third of them (index 2).
        /// </summary>
        internal const string Source = @"#const BlockSize 8
#const MemSize 128
        mov $1,10      // counter
        addiu $2,$0,0
loop:   add $2,$2,$1
        subi $1,$1,1
        bnz $1,loop
        sync
";

        [Fact]
        public void ReadsProgramResolvesLabelsAndPrintsIt()
        {
            var result = IO.ParseAbacusProgram(TextWriter.Null, ListModule.OfArray(Source.Split('\n')));
            Types.AbcParamsType pars = result.Item1;
            Types.AbacusInstr[] prog = result.Item2;
            Assert.Equal(8, pars.BlockSize);
            Assert.Equal(128, pars.MemSize);
            // Source does not set DataWidth, so the 16 comes from the reader itself.
            Assert.Equal(16, pars.DataWidth);
            // Parameter lines and the label produce no instructions, which leaves six.
            Assert.Equal(6, prog.Length);
            // the label is 2 instructions before the branch
            Assert.Equal(Types.AbacusInstr.NewAbcBnz(1, -2), prog[4]);
            // AbcSync is a case without fields, so every parse yields the same instance.
            Assert.Same(Types.AbacusInstr.AbcSync, prog[5]);

            var sw = new StringWriter();
            // The first map keys positions to the instructions to print, and the second attaches
            // comments by position. Each instruction is padded to 20 columns ("mov $1,10" plus 11
            // spaces), and positions without a comment still get an empty "// ".
            IO.PrintAbacusProgram("", sw, MapModule.OfArray(new[] { Tuple.Create(0, prog[0]), Tuple.Create(1, prog[2]), Tuple.Create(2, prog[3]) }),
                                  MapModule.OfArray(new[] { Tuple.Create(0, "counter") }));
            Assert.Equal("mov $1,10           // counter\nadd $2,$2,$1        // \nsubi $1,$1,1        // \n", sw.ToString());

            // the printed text reads back as the same instructions
            var again = IO.ParseAbacusProgram(TextWriter.Null, ListModule.OfArray(Array.ConvertAll(prog, i => i.ToString())));
            Assert.Equal(prog, again.Item2);
        }

        [Fact]
        public void PseudoInstructionsExpand()
        {
            var prog = IO.ParseAbacusProgram(TextWriter.Null, ListModule.OfArray(new[] { "mod $1,$2,$3", "sgt $1,$2,$3", "nop" })).Item2;
            // mod expands to a div followed by ovf, sgt becomes slt with its source registers
            // swapped, and nop becomes a jump to the next instruction, so three lines yield four
            // instructions.
            Assert.Equal(new[] { Types.AbacusInstr.NewAbcDiv(1, 2, 3), Types.AbacusInstr.NewAbcOvf(1), Types.AbacusInstr.NewAbcSlt(1, 3, 2), Types.AbacusInstr.NewAbcJ(1) }, prog);
        }

        [Fact]
        public void BadOperandsAndParametersAreReported()
        {
            var sw = new StringWriter();
            // Register $9 is out of range; the offending line is written to the diagnostic writer
            // before the exception.
            Assert.Throws<Types.ExceptionMiniC>(() => IO.ParseAbacusProgram(sw, ListModule.OfArray(new[] { "add $1,$9,$2" })));
            Assert.Contains("syntax error: add $1,$9,$2", sw.ToString());
            Assert.Throws<Types.ExceptionMiniC>(() => IO.ParseAbacusProgram(TextWriter.Null, ListModule.OfArray(new[] { "add $1,$-1,$2" })));
            // A negative register, BlockSize 3 and a jump to an undefined label are each rejected.
            Assert.Throws<Types.ExceptionMiniC>(() => IO.ParseAbacusProgram(TextWriter.Null, ListModule.OfArray(new[] { "#const BlockSize 3", "sync" })));
            Assert.Throws<Types.ExceptionMiniC>(() => IO.ParseAbacusProgram(TextWriter.Null, ListModule.OfArray(new[] { "j nowhere" })));
        }

        [Fact]
        public void ReadsProgramFromFile()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, Source);
                Assert.Equal(6, IO.ParseAbacusProgramFromFile(TextWriter.Null, path).Item2.Length);
            }
            finally
            {
                File.Delete(path);
            }
            // The file is gone after the finally block, and reading it fails with ExceptionMiniC
            // rather than an I/O exception.
            Assert.Throws<Types.ExceptionMiniC>(() => IO.ParseAbacusProgramFromFile(TextWriter.Null, path));
        }
    }
}
