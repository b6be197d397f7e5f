using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;
using Types = Cyvenia.Core.Types;

namespace Cyvenia.TeachingTools
{
    public static partial class TemporalLogic
    {
        /// <summary>
        /// I(t0,t1,t2,p): p holds at every time point t2 between t0 and t1, each bound included
        /// when its flag is set; t2 is bound here, and p is read at t2 with t0 and t1 as its spare
        /// variables.
        /// </summary>
        internal static BoolExpr Temp2LO1Interval(NatExpr t0, bool withT0, NatExpr t1, bool withT1, NatExpr t2, SpecExpr p)
        {
            BoolExpr lower = withT0 ? BoolExpr.NewNatLeq(t0, t2) : BoolExpr.NewNatLes(t0, t2);
            BoolExpr upper = withT1 ? BoolExpr.NewNatLeq(t2, t1) : BoolExpr.NewNatLes(t2, t1);
            BoolExpr body = MkBoolImpl(MkBoolConj(lower, upper), Temp2LO1(t2, t0, t1, p));
            return BoolExpr.NewBoolForall(getName(t2), Types.QType.NewQnat(null), body);
        }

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
