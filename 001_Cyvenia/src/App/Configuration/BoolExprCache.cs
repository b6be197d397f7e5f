/*
 * Holds process-wide mutable state as internal static fields: on/off and result flags, an optional
 * depth, two immutable F# maps used as caches, two F# lists of expressions, three expression
 * arrays of rising rank and an integer counter. The class has no methods, so it sets no call
 * order, and each field keeps its initial value until it is assigned. Every field is marked
 * DebuggerBrowsableState.Never, so none shows up when the class is expanded in debugger variable
 * views.
 */
using System;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace App.Configuration
{
    internal static class BoolExprCache
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool UseSubsumption = false;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool TraceEnabled = false;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool ReachabilityComputed = false;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool ProofFound = false;

        /// <summary>
        /// Of the boolean flags here, this is the only one that starts true.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool CheckingEnabled = true;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool Minimized = false;

        /// <summary>
        /// A null FSharpOption is how F# represents None, so the depth starts unset until a Some
        /// value is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpOption<int> CurrentDepth = null;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool IsBoundReached = false;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool HasCounterexample = false;

        /// <summary>
        /// F# maps are immutable, so a new entry is kept only when the map returned by Add is
        /// assigned back to this field. Tuple keys compare by their items, so (1, 2, 3) finds an
        /// entry stored under any other (1, 2, 3) tuple.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpMap<Tuple<int, int, int>, bool> TripleResultCache =
            MapModule.Empty<Tuple<int, int, int>, bool>();

        /// <summary>
        /// Each value pairs a set of (expression set, expression) tuples with one expression. F#
        /// sets order their elements by comparison, so BoolExpr values must be comparable.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpMap<Tuple<int, int>,
            Tuple<
                FSharpSet<Tuple<FSharpSet<BoolExpr>, BoolExpr>>,
                BoolExpr>> PairSetCache =
            MapModule.Empty<Tuple<int, int>,
                Tuple<
                    FSharpSet<Tuple<FSharpSet<BoolExpr>, BoolExpr>>,
                    BoolExpr>>();      

        /// <summary>
        /// Both lists start empty and, being immutable, change only when a new list is assigned to
        /// the field.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpList<BoolExpr> PendingExprs = FSharpList<BoolExpr>.Empty;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static FSharpList<BoolExpr> ProcessedExprs = FSharpList<BoolExpr>.Empty;

        /// <summary>
        /// These arrays start with zero length rather than null, so Length reads 0 and loops over
        /// them run zero times until they are replaced.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static BoolExpr[] BoolExprBuffer = new BoolExpr[0];

        /// <summary>
        /// Jagged: each inner array is separate and may have its own length.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static BoolExpr[][] BoolExprRows = new BoolExpr[0][];

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static BoolExpr[][][] BoolExprCubes = new BoolExpr[0][][];

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int NextId = 0;
    }
}
