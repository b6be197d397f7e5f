using System;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using Xunit;

namespace Cyvenia.Tests.Core
{
    public class GraphsTests
    {
        // a relation written as "a>b c>d ..."
        static FSharpSet<Tuple<string, string>> Rel(string s) =>
            SetModule.OfSeq(s.Split(' ').Select(e => Tuple.Create(e.Split('>')[0], e.Split('>')[1])));

        static string Edges(FSharpMap<string, FSharpSet<string>> m) =>
            string.Join(" ", m.SelectMany(kv => kv.Value.Select(y => kv.Key + ">" + y)));

        [Fact]
        public void TransReduceTotalOrderAndReachable()
        {
            FSharpMap<string, FSharpSet<string>> m = Graphs.Rel2Map(Rel("a>b b>c a>c c>d"));
            Assert.Equal("a>b b>c c>d", Edges(Graphs.TransReduceRel<string>(null, m)));
            // a short branch a>e>d beside a long one a>b>c>d: no edge is implied by the others
            Assert.Equal("a>b a>e b>c c>d e>d", Edges(Graphs.TransReduceRel<string>(null, Graphs.Rel2Map(Rel("a>b b>c c>d a>e e>d")))));
            Assert.Equal(new[] { "a", "b", "c", "d" }, Graphs.TotalOrderRel<string>(null, m));
            Assert.True(Graphs.ReachableRel("a", "d", m));
            Assert.False(Graphs.ReachableRel("d", "a", m));
        }

        [Fact]
        public void LevelsOfAcyclicRelationAndCycleFails()
        {
            var lv = Graphs.LevelizeAcyclicRel<string>(null, Graphs.Rel2Map(Rel("a>b a>c b>c")));
            Assert.Equal(2, lv.Item1["c"]);
            Assert.Equal(3, lv.Item2.Length);
            Assert.Throws<Global.InternalException>(() => Graphs.LevelizeAcyclicRel<string>(null, Graphs.Rel2Map(Rel("r>a a>b b>a"))));
        }

        [Fact]
        public void ReducibleFlowGraphs()
        {
            // a loop with its exit reduces to the entry node
            var red = Graphs.CheckReducible(Rel("e>h h>b b>h h>x"));
            Assert.Equal(new[] { "e", "h", "b", "x" }.OrderBy(x => x, StringComparer.Ordinal), red.Item2);
            Assert.Equal(3, red.Item1.Length);
            Assert.Equal(new[] { "e" }, red.Item3.Select(kv => kv.Key));
            // a loop with two entries is not reducible: no node can be eliminated
            var irr = Graphs.CheckReducible(Rel("e>a e>b a>b b>a"));
            Assert.True(irr.Item1.IsEmpty);
        }

        [Fact]
        public void SeriesParallelChecks()
        {
            // a diamond reduces to the single edge s-t
            var sp = Graphs.CheckSeriesParallel(Rel("s>a a>t s>b b>t"));
            Assert.Equal("s>t", Edges(sp.Item3));
            // K4 has no node of degree two
            var k4 = Graphs.CheckSeriesParallel(Rel("a>b a>c a>d b>c b>d c>d"));
            Assert.True(k4.Item1.IsEmpty);
            // a dangling node stops the plain check but not the generalized one
            var dangling = Rel("s>a a>t s>b b>t a>u");
            Assert.Equal("a>t a>u s>a s>t", Edges(Graphs.CheckSeriesParallel(dangling).Item3));
            Assert.Equal("s>t", Edges(Graphs.CheckGeneralizedSeriesParallel(dangling).Item3));
        }

        [Fact]
        public void SvgOfGraphThroughDot()
        {
            string svg = Graphs.getSvgGraph("/usr/bin/dot", FuncConvert.FromAction((StreamWriter w) => w.Write("digraph G { alpha -> beta; }")));
            Assert.StartsWith("<svg", svg);
            Assert.Contains("alpha", svg);
            Assert.Contains("beta", svg);
        }
    }
}
