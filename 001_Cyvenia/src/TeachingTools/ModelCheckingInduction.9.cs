using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

namespace Cyvenia.TeachingTools
{
    public static partial class ModelCheckingInduction
    {
        internal sealed partial class BoolExprStringFunc
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }

        internal sealed partial class BoolExprLabelFunc
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }
    }
}
