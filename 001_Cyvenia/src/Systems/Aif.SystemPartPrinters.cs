/*
 * Closures that render pieces of a system description as text. Each one is an F# function that
 * takes a string sink and writes through it, so nothing is printed until a sink is supplied. Block
 * printers hold child printers and pass them, with a fixed label, to Printer.PrnLabelledBlock.
 * List printers pair an element list with a per-element printer function and pass both to
 * Printer.PrnApp. The per-element functions for guarded actions and system parts return a further
 * printer instead of writing, so whole trees of printers can be built first and run later against
 * one sink.
 */
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using Action = Cyvenia.Core.Actions.Action;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

namespace Cyvenia.Systems;

public static partial class Aif
{
    /// <summary>
    /// Keeps a list of child printers and, when given a sink, passes them with the label
    /// "interface" to Printer.PrnLabelledBlock. The list is stored as given, so an empty list still
    /// reaches that method.
    /// </summary>
    [Serializable]
    internal sealed class InterfaceBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Child printers for the block. This field is assigned once by the constructor and read on
        /// every Invoke, so invoking the same printer twice renders the same children twice. It is
        /// hidden from debugger variable views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Children;
        /// <summary>
        /// Stores the list reference without copying it; because FSharpList is immutable, the
        /// stored children cannot change afterwards.
        /// </summary>
        [DebuggerNonUserCode]
        internal InterfaceBlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
        {
            this.Children = ch;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnLabelledBlock("interface", Children, strFn);
            // F#'s unit value is represented as null in .NET, so returning null satisfies the Unit
            // return type.
            return null;
        }
    }

    /// <summary>
    /// Same pattern as InterfaceBlockPrinter, with the label "locals".
    /// </summary>
    [Serializable]
    internal sealed class LocalsBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Children;
        [DebuggerNonUserCode]
        internal LocalsBlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
        {
            this.Children = ch;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnLabelledBlock("locals", Children, strFn);
            return null;
        }
    }

    /// <summary>
    /// Maps one (guard, action) pair to a printer through Actions.PrnGrdAction. Invoke only builds
    /// that printer; no text is written until the returned function receives a sink.
    /// </summary>
    [Serializable]
    internal sealed class GuardedActionPrinter : FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        [DebuggerNonUserCode]
        internal GuardedActionPrinter() { }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, Action> tupledArg)
        {
            // The tuple is unpacked because PrnGrdAction takes the guard and the action as
            // separate arguments.
            BoolExpr gd = tupledArg.Item1;
            Action a = tupledArg.Item2;
            return Actions.PrnGrdAction(gd, a);
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly GuardedActionPrinter Instance = new GuardedActionPrinter();
    }

    /// <summary>
    /// Renders a list of guarded actions by handing Printer.PrnApp the per-pair function, the list
    /// and the sink. PrnApp can therefore apply the function to each pair and run each resulting
    /// printer against the same sink.
    /// </summary>
    [Serializable]
    internal sealed class GuardedActionListPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Turns one pair from seqL into a printer. Its type matches GuardedActionPrinter, but any
        /// function of this type can be passed in.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;
        /// <summary>
        /// Pairs to render, handed unchanged to PrnApp on each Invoke.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tuple<BoolExpr, Action>> seqL;
        [DebuggerNonUserCode]
        internal GuardedActionListPrinter(FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn, FSharpList<Tuple<BoolExpr, Action>> seqL)
        {
            this.PrintFunction = prnFn;
            this.seqL = seqL;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnApp(PrintFunction, seqL, strFn);
            return null;
        }
    }

    /// <summary>
    /// Same pattern as InterfaceBlockPrinter, with the label "abbreviations".
    /// </summary>
    [Serializable]
    internal sealed class AbbreviationsBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Children;
        [DebuggerNonUserCode]
        internal AbbreviationsBlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
        {
            this.Children = ch;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnLabelledBlock("abbreviations", Children, strFn);
            return null;
        }
    }

    /// <summary>
    /// Behaves exactly like GuardedActionPrinter: it unpacks the pair and returns the printer from
    /// Actions.PrnGrdAction without running it.
    /// </summary>
    [Serializable]
    internal sealed class GuardedActionPrinterAlt : FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        [DebuggerNonUserCode]
        internal GuardedActionPrinterAlt() { }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, Action> tupledArg)
        {
            BoolExpr gd = tupledArg.Item1;
            Action a = tupledArg.Item2;
            return Actions.PrnGrdAction(gd, a);
        }

        /// <summary>
        /// Stateless, so a single shared instance is enough.
        /// </summary>
        internal static readonly GuardedActionPrinterAlt Instance = new GuardedActionPrinterAlt();
    }

    /// <summary>
    /// Same shape as GuardedActionListPrinter: it stores a per-pair function and a pair list, then
    /// delegates both to Printer.PrnApp with the sink.
    /// </summary>
    [Serializable]
    internal sealed class GuardedActionListPrinterAlt : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tuple<BoolExpr, Action>> seqL;
        [DebuggerNonUserCode]
        internal GuardedActionListPrinterAlt(FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn, FSharpList<Tuple<BoolExpr, Action>> seqL)
        {
            this.PrintFunction = prnFn;
            this.seqL = seqL;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnApp(PrintFunction, seqL, strFn);
            return null;
        }
    }

    /// <summary>
    /// Same pattern as InterfaceBlockPrinter, with the label "control flow".
    /// </summary>
    [Serializable]
    internal sealed class ControlFlowBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Children;
        [DebuggerNonUserCode]
        internal ControlFlowBlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
        {
            this.Children = ch;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnLabelledBlock("control flow", Children, strFn);
            return null;
        }
    }

    /// <summary>
    /// Another pair-to-printer function that builds the printer through Actions.PrnGrdAction and
    /// leaves it unrun.
    /// </summary>
    [Serializable]
    internal sealed class GuardedActionPrinterSecond : FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        [DebuggerNonUserCode]
        internal GuardedActionPrinterSecond() { }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, Action> tupledArg)
        {
            BoolExpr gd = tupledArg.Item1;
            Action a = tupledArg.Item2;
            return Actions.PrnGrdAction(gd, a);
        }

        internal static readonly GuardedActionPrinterSecond Instance = new GuardedActionPrinterSecond();
    }

    /// <summary>
    /// Delegates its per-pair function, its list and the sink to Printer.PrnApp, like the other
    /// guarded-action list printers.
    /// </summary>
    [Serializable]
    internal sealed class GuardedActionListPrinterSecond : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tuple<BoolExpr, Action>> seqL;
        [DebuggerNonUserCode]
        internal GuardedActionListPrinterSecond(FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn, FSharpList<Tuple<BoolExpr, Action>> seqL)
        {
            this.PrintFunction = prnFn;
            this.seqL = seqL;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnApp(PrintFunction, seqL, strFn);
            return null;
        }
    }

    /// <summary>
    /// Same pattern as InterfaceBlockPrinter, with the label "data flow".
    /// </summary>
    [Serializable]
    internal sealed class DataFlowBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Children;
        [DebuggerNonUserCode]
        internal DataFlowBlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
        {
            this.Children = ch;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnLabelledBlock("data flow", Children, strFn);
            return null;
        }
    }

    /// <summary>
    /// Pair-to-printer function identical in behaviour to GuardedActionPrinter.
    /// </summary>
    [Serializable]
    internal sealed class GuardedActionPrinterThird : FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        [DebuggerNonUserCode]
        internal GuardedActionPrinterThird() { }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, Action> tupledArg)
        {
            BoolExpr gd = tupledArg.Item1;
            Action a = tupledArg.Item2;
            return Actions.PrnGrdAction(gd, a);
        }

        internal static readonly GuardedActionPrinterThird Instance = new GuardedActionPrinterThird();
    }

    /// <summary>
    /// Guarded-action list printer with the same delegation to Printer.PrnApp as the others.
    /// </summary>
    [Serializable]
    internal sealed class GuardedActionListPrinterThird : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tuple<BoolExpr, Action>> seqL;
        [DebuggerNonUserCode]
        internal GuardedActionListPrinterThird(FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn, FSharpList<Tuple<BoolExpr, Action>> seqL)
        {
            this.PrintFunction = prnFn;
            this.seqL = seqL;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnApp(PrintFunction, seqL, strFn);
            return null;
        }
    }

    /// <summary>
    /// Same pattern as InterfaceBlockPrinter, with the label "assertions".
    /// </summary>
    [Serializable]
    internal sealed class AssertionsBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Children;
        [DebuggerNonUserCode]
        internal AssertionsBlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
        {
            this.Children = ch;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnLabelledBlock("assertions", Children, strFn);
            return null;
        }
    }

    /// <summary>
    /// Writes the literal prefix "invar : " straight to the sink. It adds no label block,
    /// indentation or newline of its own.
    /// </summary>
    [Serializable]
    internal sealed class InvariantHeaderPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerNonUserCode]
        internal InvariantHeaderPrinter() { }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Returns whatever Unit the sink returns, rather than null.
            return strFn.Invoke("invar : ");
        }

        internal static readonly InvariantHeaderPrinter Instance = new InvariantHeaderPrinter();
    }

    /// <summary>
    /// Writes one indented line made of a list of printers. All three writes go through the same
    /// sink in a fixed order: first the indent, then every item through Printer.PrnList, then a
    /// newline.
    /// </summary>
    [Serializable]
    internal sealed class IndentedListPrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
        [DebuggerNonUserCode]
        internal IndentedListPrinter2(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
        {
            this.seqL = seqL;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // The indent must come before the list so it appears at the start of the line. Moving
            // it after PrnList would put it after the items.
            Printer.PrnIndent(strFn);
            Printer.PrnList(seqL, strFn);
            // The trailing newline ends the line, so the next printer run on this sink starts on a
            // new line.
            return strFn.Invoke("\n");
        }
    }

    /// <summary>
    /// Picks the printer already stored on each SystemPart instead of building one, so each part
    /// decides how it is rendered. The printer is returned, not run.
    /// </summary>
    [Serializable]
    internal sealed class SystemPartPrinterSelector : FSharpFunc<SystemPart, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        [DebuggerNonUserCode]
        internal SystemPartPrinterSelector() { }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(SystemPart obs)
        {
            return obs.printer;
        }

        /// <summary>
        /// Stateless, so one shared instance is reused.
        /// </summary>
        internal static readonly SystemPartPrinterSelector Instance = new SystemPartPrinterSelector();
    }

    /// <summary>
    /// Renders a list of system parts through Printer.PrnApp. The per-part function has the same
    /// type as SystemPartPrinterSelector, which takes each part's stored printer.
    /// </summary>
    [Serializable]
    internal sealed class SystemPartListPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<SystemPart, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;
        /// <summary>
        /// Parts to render, passed unchanged to PrnApp on each Invoke.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<SystemPart> seqL;
        [DebuggerNonUserCode]
        internal SystemPartListPrinter(FSharpFunc<SystemPart, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn, FSharpList<SystemPart> seqL)
        {
            this.PrintFunction = prnFn;
            this.seqL = seqL;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnApp(PrintFunction, seqL, strFn);
            return null;
        }
    }

    /// <summary>
    /// Same pattern as InterfaceBlockPrinter, with the label "drivers".
    /// </summary>
    [Serializable]
    internal sealed class DriversBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Children;
        [DebuggerNonUserCode]
        internal DriversBlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
        {
            this.Children = ch;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnLabelledBlock("drivers", Children, strFn);
            return null;
        }
    }

    /// <summary>
    /// Unlike the labelled blocks, the heading here is itself a printer (param) rather than a fixed
    /// string. That printer and the children are passed together to Printer.PrnParamBlock.
    /// </summary>
    [Serializable]
    internal sealed class ParameterBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Printer for the block's parameter part. It is passed through unchanged, so it runs only
        /// if PrnParamBlock invokes it with the sink.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpFunc<string, Unit>, Unit> param;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Children;
        [DebuggerNonUserCode]
        internal ParameterBlockPrinter(FSharpFunc<FSharpFunc<string, Unit>, Unit> param, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
        {
            this.param = param;
            this.Children = ch;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // The sink is passed along so the parameter printer and the children all write to the
            // same output.
            Printer.PrnParamBlock(param, Children, strFn);
            return null;
        }
    }
}
