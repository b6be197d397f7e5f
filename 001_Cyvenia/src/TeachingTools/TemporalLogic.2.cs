using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

namespace Cyvenia.TeachingTools
{
    public static partial class TemporalLogic
    {
        internal sealed partial class StateLabel
        {
            public override string Invoke(int i) => KripkeStructures.StateAssignmentLabel(states, i);
        }

        internal sealed partial class DetStateLabel
        {
            public override string Invoke(int i) => KripkeStructures.StateAssignmentLabel(detStates, i);
        }
    }
}
