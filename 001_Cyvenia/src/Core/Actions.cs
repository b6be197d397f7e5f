/*
 * Turns an Action, with or without a guard, into text by building deferred printers. PrnAction and
 * PrnGrdAction each return an F# function that, given a string sink, writes pieces to it in order
 * and prints operands through Printer.Prn on their pprinter values. Nothing is written until the
 * returned function is invoked. Action.ToString routes PrnAction through Printer.Prn2Str, and the
 * union's debugger display uses that.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using PrnFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using PrecPrn = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Cyvenia.Core
{
    /// <summary>
    /// Actions of guarded commands and their printing.
    /// </summary>
    public static partial class Actions
    {
        /// <summary>
        /// The text of an action: "x = e" (immediate), "next(x) = e" (delayed), "x &lt;- e" (flow),
        /// "drv(x) &lt;- e" (drive), "assert n: b", "assume n: b", "release n: b" and
        /// "constrain[p] n: b", with p the three flags as a string of 0 and 1.
        /// </summary>
        public static PrnFn PrnAction(Action a)
        {
            // Each branch returns null, the runtime form of F# unit, and every operand is printed
            // with the same argument 1000.
            return FuncConvert.FromFunc<StrFn, Unit>((StrFn strFn) =>
            {
                switch (a.Tag)
                {
                    case Action.Tags.AssignNow:
                    case Action.Tags.AssignNxt:
                    case Action.Tags.AssignFlw:
                    case Action.Tags.AssignDrv:
                        {
                            // Only the left-hand side and the right-hand expression are printed;
                            // the type in Item2 does not appear in the text.
                            Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> t = AssignmentOf(a);
                            // Prefix and infix for each kind. For AssignNxt the sink receives
                            // "next(", the target, ") = ", then the expression.
                            string[] frame = a.Tag == Action.Tags.AssignNow ? new[] { "", " = " }
                                : a.Tag == Action.Tags.AssignNxt ? new[] { "next(", ") = " }
                                : a.Tag == Action.Tags.AssignFlw ? new[] { "", " <- " }
                                : new[] { "drv(", ") <- " };
                            strFn.Invoke(frame[0]);
                            Printer.Prn(t.Item1.pprinter, 1000, strFn);
                            strFn.Invoke(frame[1]);
                            Printer.Prn(t.Item3.pprinter, 1000, strFn);
                            return null;
                        }
                    case Action.Tags.Constrain:
                        {
                            // Each flag becomes one digit, in order: (true, false, true) prints
                            // "constrain[101]" followed by a space.
                            Tuple<Names.QName, Tuple<bool, bool, bool>, Expressions.BoolExpr> t = ((Action.Constrain)a).item;
                            strFn.Invoke("constrain[" + (t.Item2.Item1 ? "1" : "0") + (t.Item2.Item2 ? "1" : "0") + (t.Item2.Item3 ? "1" : "0") + "] ");
                            Printer.Prn(t.Item1.pprinter, 1000, strFn);
                            strFn.Invoke(": ");
                            Printer.Prn(t.Item3.pprinter, 1000, strFn);
                            return null;
                        }
                    // Reached for Assert, Assume and Release, the only tags left after the cases
                    // above.
                    default:
                        {
                            Tuple<Names.QName, Expressions.BoolExpr> t = a.Tag == Action.Tags.Assert ? ((Action.Assert)a).item
                                : a.Tag == Action.Tags.Assume ? ((Action.Assume)a).item
                                : ((Action.Release)a).item;
                            strFn.Invoke(a.Tag == Action.Tags.Assert ? "assert " : a.Tag == Action.Tags.Assume ? "assume " : "release ");
                            Printer.Prn(t.Item1.pprinter, 1000, strFn);
                            strFn.Invoke(": ");
                            Printer.Prn(t.Item2.pprinter, 1000, strFn);
                            return null;
                        }
                }
            });
        }

        /// <summary>
        /// Precondition: a has one of the four assignment tags. Any other tag falls to the
        /// AssignDrv cast and throws InvalidCastException.
        /// </summary>
        internal static Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> AssignmentOf(Action a)
        {
            switch (a.Tag)
            {
                case Action.Tags.AssignNow: return ((Action.AssignNow)a).item;
                case Action.Tags.AssignNxt: return ((Action.AssignNxt)a).item;
                case Action.Tags.AssignFlw: return ((Action.AssignFlw)a).item;
                default: return ((Action.AssignDrv)a).item;
            }
        }

        /// <summary>
        /// One line of a guarded action: "if(g) action;" at the current indentation, or only
        /// "action;" when the guard is the constant true.
        /// </summary>
        public static PrnFn PrnGrdAction(Expressions.BoolExpr g, Action a)
        {
            return FuncConvert.FromFunc<StrFn, Unit>((StrFn strFn) =>
            {
                Printer.PrnIndent(strFn);
                // Only a BoolConst holding true drops the if(...) wrapper; a constant false guard
                // is still printed.
                if (!(g.IsBoolConst && ((Expressions.BoolExpr.BoolConst)g).item))
                {
                    strFn.Invoke("if(");
                    Printer.Prn(g.pprinter, 1000, strFn);
                    strFn.Invoke(") ");
                }
                PrnAction(a).Invoke(strFn);
                // The semicolon and newline end every line, and the sink's result is returned as
                // the unit value.
                return strFn.Invoke(";\n");
            });
        }

        public abstract partial class Action
        {
            /// <summary>
            /// This text is what the debugger shows for every case, through __DebugDisplay.
            /// </summary>
            public override string ToString() => Printer.Prn2Str(PrnAction(this));
        }
    }
}
