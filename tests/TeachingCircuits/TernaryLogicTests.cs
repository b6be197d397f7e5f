using System;
using System.Linq;
using Cyvenia.TeachingTools;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using static Cyvenia.TeachingTools.TernaryLogic;
using TE = Cyvenia.TeachingTools.TernaryLogic.TernaryExpression;

namespace Cyvenia.Tests.TeachingCircuits;

public class TernaryLogicTests
{
    static readonly THREE B = THREE.BOT, F = THREE.FALSE, T = THREE.TRUE;
    static readonly THREE[] All = { B, F, T };

    [Fact]
    public void InformationOrderAndInfimum()
    {
        foreach (var a in All)
            foreach (var b in All)
            {
                bool below = a == B || a == b;
                Assert.Equal(below, leq(a, b));
                Assert.Equal(below, LeqPair.Instance.Invoke(Tuple.Create(a, b)));
                var m = InfPair.Instance.Invoke(Tuple.Create(a, b));
                Assert.Equal(inf(a, b), m);
                // the infimum lies below both and is the greatest such value
                Assert.True(leq(m, a) && leq(m, b));
                Assert.All(All.Where(c => leq(c, a) && leq(c, b)), c => Assert.True(leq(c, m)));
            }
        Assert.Equal(T, inf(T, T));
        Assert.Equal(B, inf(T, F));
    }

    [Fact]
    public void TruthTableRowsToLiterals()
    {
        // all ternary input vectors of length 2, built by prepending each value
        var rows = ListModule.OfSeq(new[] { FSharpList<THREE>.Empty });
        for (int i = 0; i < 2; i++)
            rows = ListModule.OfSeq(new FSharpFunc<FSharpList<THREE>, FSharpList<THREE>>[] { PrependBot.Instance, PrependFalse.Instance, PrependTrue.Instance }
                .SelectMany(p => rows.Select(p.Invoke)));
        Assert.Equal(9, rows.Length);
        // the ternary conjunction as a table; the rows where it is TRUE
        var table = MapModule.OfSeq(rows.Select(r => Tuple.Create(r, r.All(v => v == T) ? T : r.Any(v => v == F) ? F : B)));
        Assert.Equal(T, new MapLookup(table).Invoke(ListModule.OfSeq(new[] { T, T })));
        Assert.Single(MapModule.Filter(IsTrueValue.Instance, table));
        Assert.Equal(5, MapModule.Filter(IsFalseValue.Instance, table).Count);
        Assert.Equal(3, MapModule.Filter(IsBotValue.Instance, table).Count);
        // a row as its set of literals x_i, ¬x_i, absent(x_i)
        var idx = new FSharpRef<int>(0);
        var lits = new CollectSetByIndex(idx).Invoke(ListModule.OfSeq(new[] { T, F, B }));
        TE x(int i) => TE.NewTernVar("x" + i);
        Assert.Equal(SetModule.OfSeq(new[] { x(0), TE.NewTernNeg(x(1)), TE.NewTernAbsent(x(2)) }), lits);
        Assert.Equal(3, idx.contents);
        // the BOT literal is left out only of a set that holds more than it
        var bot = TE.NewTernAbsent(x(2));
        Assert.Equal(2, new ConditionalRemoveBot(bot).Invoke(lits).Count);
        var single = SetModule.Singleton(bot);
        Assert.Equal(single, new ConditionalRemoveBot(bot).Invoke(single));
        Assert.Equal("⊥01", string.Concat(new[] { B, F, T }.Select(ThreeToString.Instance.Invoke)));
    }
}
