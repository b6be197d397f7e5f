using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

namespace Cyvenia.TeachingTools
{
    public static partial class RandomGenerator
    {
        internal sealed partial class GenericToStringFunc<a>
        {
            public override string Invoke(a x) => x == null ? "" : x.ToString();

            internal static readonly GenericToStringFunc<a> Instance = new GenericToStringFunc<a>();
        }

        internal sealed partial class BoolExprToStringConverter
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }

        internal sealed partial class StateMapFormatter
        {
            public override string Invoke(int i) => KripkeStructures.StateAssignmentLabel(stMap, i);
        }
    }
}
