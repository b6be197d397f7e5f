using System;
using System.IO;
using Cyvenia.MiniC;
using Microsoft.FSharp.Collections;
using Xunit;

namespace Cyvenia.Tests.MiniC
{
    public class TransformationTests
    {
        internal const string Prog = @"
nat x, y;
function nat twice(nat a) { return a + a; }
thread t {
  if (x < 3) { y = twice(x); } else { y = 1; }
  while (y < 10) { y = y + 2; }
}
";

        [Fact]
        public void ExpandsFunctionCalls()
        {
            Types.MiniCProgram p = CodeTransformations.ExpandFunCallsInMiniC(ParserTests.Parse(Prog));
            Assert.Empty(p.pat);
            var sw = new StringWriter();
            CodeTransformations.PrintStmtC2C("", sw, p.pau[0].Item2);
            Assert.DoesNotContain("twice(", sw.ToString());
            Assert.Contains("(x < 3u)", sw.ToString());
        }

        [Fact]
        public void SsaFormAssignsEachNameOnce()
        {
            Types.MiniCProgram p = CodeTransformations.SSAofMiniCProgram(ParserTests.Parse(Prog));
            var body = (Types.Statement.LocDec)p.pau[0].Item2;
            Assert.NotEmpty(body.item1);
            var lines = CodeTransformations.StmtC2FSharp("", body);
            var assigned = new System.Collections.Generic.HashSet<string>();
            foreach (string l in lines)
            {
                int k = l.IndexOf(" <- ", StringComparison.Ordinal);
                if (k > 0 && !l.Contains(".["))
                    Assert.True(assigned.Add(l.Substring(0, k).Trim()) || l.Trim().StartsWith("_x"), l);
            }
        }

        [Fact]
        public void PrintsThreadsAsC()
        {
            var sw = new StringWriter();
            CodeTransformations.PrintThreads2C(sw, ParserTests.Parse(Prog));
            string c = sw.ToString();
            Assert.Contains("#include <stdbool.h>", c);
            Assert.Contains("unsigned x;", c);
            Assert.Contains("// thread t", c);
            Assert.Contains("while((y < 10u)) {", c);
        }
    }
}
