/*
 * Holds the shared Boolean constant expressions true and false and a mutable static counter. The
 * static constructor builds each constant once, so every read returns the same object.
 */
using System.Diagnostics;

namespace App.Configuration
{
    internal static class BoolConstants
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Cyvenia.Core.Expressions.BoolExpr TrueConst;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Cyvenia.Core.Expressions.BoolExpr FalseConst;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;

        static BoolConstants()
        {
            // Runs once, before any of the class's static fields is first read, so readers never
            // see these fields as null.
            BoolConstants.TrueConst = Cyvenia.Core.Expressions.BoolExpr.NewBoolConst(true);
            BoolConstants.FalseConst = Cyvenia.Core.Expressions.BoolExpr.NewBoolConst(false);
        }
    }
}
