using System;
using Cyvenia.MiniC;
using Microsoft.FSharp.Collections;
using Xunit;

namespace Cyvenia.Tests.MiniC
{
    public class TypesTests
    {
        [Fact]
        public void InstructionClassPrintsItsCase()
        {
            Assert.Equal("ALU MEM BRC JMP", string.Join(" ", Types.InstructionClass.ALU, Types.InstructionClass.MEM, Types.InstructionClass.BRC, Types.InstructionClass.JMP));
        }
    }
}
