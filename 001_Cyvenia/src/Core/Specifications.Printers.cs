/*
 * Closure objects that render specification expressions as text by passing string pieces to a
 * string sink. A precedence printer maps an outer precedence to a print action, and a print action
 * writes into the sink. The operator and list closures take the precedence and the sink together
 * and hand the layout to Printer helpers, each with a fixed level and operator text. Leaf printers
 * ignore the precedence and replay a stored action that writes one fixed string. Value formatters
 * turn values into invariant-culture strings, and factories build boolean variables from integer
 * names; the stateless classes share one static Instance each.
 */
using System;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using StringSink = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using PrintAction = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using PrecPrinter = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Cyvenia.Core;

public static partial class Specifications
{
    /// <summary>
    /// Two-argument closure for the binary " PWW " operator. Deriving from OptimizedClosures lets
    /// F# callers that supply both precedence and sink at once call Invoke directly, without first
    /// building an intermediate closure.
    /// </summary>
    [Serializable]
    internal sealed class PwwInfixPrinter : OptimizedClosures.FSharpFunc<int, StringSink, Unit>
    {
        /// <summary>
        /// Operand printers, passed unchanged to Printer.prnInfix together with the caller's
        /// precedence.
        /// </summary>
        public PrecPrinter Left;
        public PrecPrinter Right;

        internal PwwInfixPrinter(PrecPrinter left, PrecPrinter right)
        {
            Left = left;
            Right = right;
        }

        public override Unit Invoke(int precOut, StringSink strFn)
        {
            // Level 120 is lower than the 400 used here for @, * and w, so PWW sits at a looser
            // level than those operators.
            Printer.prnInfix(120, " PWW ", Left, Right, precOut, strFn);
            // F# represents the unit value as null, so null is the normal result of every Invoke
            // in this file that returns Unit.
            return null;
        }
    }

    /// <summary>
    /// Stateless action that writes "]" to whatever sink it receives.
    /// </summary>
    [Serializable]
    internal sealed class ClosingBracketPrinter : PrintAction
    {
        internal ClosingBracketPrinter()
        {
        }

        public override Unit Invoke(StringSink strFn)
        {
            return strFn.Invoke("]");
        }

        /// <summary>
        /// The class has no fields, so this one object serves every caller.
        /// </summary>
        internal static readonly ClosingBracketPrinter Instance = new ClosingBracketPrinter();
    }

    [Serializable]
    internal sealed class PrecedencePrinter : PrecPrinter
    {
        /// <summary>
        /// Action prepared ahead of time and returned as it is.
        /// </summary>
        public PrintAction PrintFn;

        internal PrecedencePrinter(PrintAction printFn)
        {
            PrintFn = printFn;
        }

        /// <summary>
        /// precOut is ignored, so the output is the same at any level: Invoke(0) and Invoke(1000)
        /// return the same PrintFn object.
        /// </summary>
        public override PrintAction Invoke(int precOut)
        {
            return PrintFn;
        }
    }

    /// <summary>
    /// Prints a list of element printers as a sequence; the list and precOut go straight to
    /// Printer.prnSeq.
    /// </summary>
    [Serializable]
    internal sealed class SequencePrinter2 : OptimizedClosures.FSharpFunc<int, StringSink, Unit>
    {
        public FSharpList<PrecPrinter> Elements;

        internal SequencePrinter2(FSharpList<PrecPrinter> elements)
        {
            Elements = elements;
        }

        public override Unit Invoke(int precOut, StringSink strFn)
        {
            Printer.prnSeq(Elements, precOut, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class AtInfixPrinter : OptimizedClosures.FSharpFunc<int, StringSink, Unit>
    {
        public PrecPrinter Left;
        public PrecPrinter Right;

        internal AtInfixPrinter(PrecPrinter left, PrecPrinter right)
        {
            Left = left;
            Right = right;
        }

        public override Unit Invoke(int precOut, StringSink strFn)
        {
            // The infix " @ " operator at level 400, the same level as the postfix operators
            // below.
            Printer.prnInfix(400, " @ ", Left, Right, precOut, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class StarPostfixPrinter : OptimizedClosures.FSharpFunc<int, StringSink, Unit>
    {
        /// <summary>
        /// Printer for the single operand that the postfix mark follows.
        /// </summary>
        public PrecPrinter arg;

        internal StarPostfixPrinter(PrecPrinter arg)
        {
            this.arg = arg;
        }

        public override Unit Invoke(int precOut, StringSink strFn)
        {
            // Postfix "*" at level 400; the operand and precOut go to Printer.prnPostfix.
            Printer.prnPostfix(400, "*", arg, precOut, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class WPostfixPrinter : OptimizedClosures.FSharpFunc<int, StringSink, Unit>
    {
        public PrecPrinter arg;

        internal WPostfixPrinter(PrecPrinter arg)
        {
            this.arg = arg;
        }

        public override Unit Invoke(int precOut, StringSink strFn)
        {
            // Postfix "w" at level 400, handled exactly like "*" apart from the mark.
            Printer.prnPostfix(400, "w", arg, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Maps an integer to a boolean variable expression.
    /// </summary>
    [Serializable]
    internal sealed class NamedBoolVarFactory : FSharpFunc<int, Expressions.BoolExpr>
    {
        internal NamedBoolVarFactory()
        {
        }

        public override Expressions.BoolExpr Invoke(int x)
        {
            // The integer becomes a basic qualified name, so Invoke(3) returns a BoolVar whose
            // name is BasicName 3.
            return Expressions.BoolExpr.NewBoolVar(Names.QName.NewBasicName(x));
        }

        internal static readonly NamedBoolVarFactory Instance = new NamedBoolVarFactory();
    }

    [Serializable]
    internal sealed partial class BoolExprNameFormatter : FSharpFunc<Expressions.BoolExpr, string>
    {
        /// <summary>
        /// No state is kept; construction only sets up the shared Instance below.
        /// </summary>
        internal BoolExprNameFormatter()
        {
        }

        internal static readonly BoolExprNameFormatter Instance = new BoolExprNameFormatter();
    }

    [Serializable]
    internal sealed class ValueToStringFormatter<T> : FSharpFunc<T, string>
    {
        internal ValueToStringFormatter()
        {
        }

        /// <summary>
        /// Value formatter used where a string label is needed for a value of any type.
        /// </summary>
        public override string Invoke(T e)
        {
            object boxed = e;
            // IFormattable values get a null format string and the invariant culture, so a double
            // 1.5 gives "1.5" whatever the thread culture is.
            if (boxed is IFormattable formattable)
                return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            // A null value fails the pattern test above and is caught here, before e.ToString()
            // could throw. A nullable T with no value also boxes to null and gives "".
            if (boxed == null)
                return "";
            // A ToString override that returns null is turned into "", so callers never receive
            // null.
            return e.ToString() ?? "";
        }

        internal static readonly ValueToStringFormatter<T> Instance = new ValueToStringFormatter<T>();
    }

    [Serializable]
    internal sealed class TextContinuation : PrintAction
    {
        /// <summary>
        /// Text written to the sink on each Invoke, unchanged between calls.
        /// </summary>
        public string str;

        internal TextContinuation(string str)
        {
            this.str = str;
        }

        public override Unit Invoke(StringSink strFn)
        {
            return strFn.Invoke(str);
        }
    }

    [Serializable]
    internal sealed class PrecedencePrinterB : PrecPrinter
    {
        /// <summary>
        /// Same contract as PrecedencePrinter: the stored action is returned whatever the
        /// precedence.
        /// </summary>
        public PrintAction PrintFn;

        internal PrecedencePrinterB(PrintAction printFn)
        {
            PrintFn = printFn;
        }

        public override PrintAction Invoke(int precOut)
        {
            return PrintFn;
        }
    }

    [Serializable]
    internal sealed class TextContinuationB : PrintAction
    {
        /// <summary>
        /// Fixed text replayed on each call, as in TextContinuation.
        /// </summary>
        public string str;

        internal TextContinuationB(string str)
        {
            this.str = str;
        }

        public override Unit Invoke(StringSink strFn)
        {
            return strFn.Invoke(str);
        }
    }

    [Serializable]
    internal sealed class PrecedencePrinterC : PrecPrinter
    {
        /// <summary>
        /// Ignores the precedence and always returns PrintFn.
        /// </summary>
        public PrintAction PrintFn;

        internal PrecedencePrinterC(PrintAction printFn)
        {
            PrintFn = printFn;
        }

        public override PrintAction Invoke(int precOut)
        {
            return PrintFn;
        }
    }

    /// <summary>
    /// Prints the element printers as the arguments of an application of the name "existsAuto".
    /// </summary>
    [Serializable]
    internal sealed class ExistsAutoPrinter : OptimizedClosures.FSharpFunc<int, StringSink, Unit>
    {
        public FSharpList<PrecPrinter> Elements;

        internal ExistsAutoPrinter(FSharpList<PrecPrinter> elements)
        {
            Elements = elements;
        }

        public override Unit Invoke(int precOut, StringSink strFn)
        {
            // Printer.prnFun receives the name, the argument printers and the outer precedence.
            Printer.prnFun("existsAuto", Elements, precOut, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class NamedBoolVarFactoryB : FSharpFunc<int, Expressions.BoolExpr>
    {
        internal NamedBoolVarFactoryB()
        {
        }

        /// <summary>
        /// Same mapping as NamedBoolVarFactory: Invoke(7) gives BoolVar of BasicName 7.
        /// </summary>
        public override Expressions.BoolExpr Invoke(int x)
        {
            return Expressions.BoolExpr.NewBoolVar(Names.QName.NewBasicName(x));
        }

        internal static readonly NamedBoolVarFactoryB Instance = new NamedBoolVarFactoryB();
    }

    [Serializable]
    internal sealed partial class BoolExprLabelFormatter : FSharpFunc<Expressions.BoolExpr, string>
    {
        internal BoolExprLabelFormatter()
        {
        }

        /// <summary>
        /// Shared stateless instance of the label formatter.
        /// </summary>
        internal static readonly BoolExprLabelFormatter Instance = new BoolExprLabelFormatter();
    }

    [Serializable]
    internal sealed class InvariantValueFormatter<T> : FSharpFunc<T, string>
    {
        internal InvariantValueFormatter()
        {
        }

        /// <summary>
        /// Same rules as ValueToStringFormatter: invariant culture for IFormattable, and "" for a
        /// null value or a null ToString result.
        /// </summary>
        public override string Invoke(T e)
        {
            object boxed = e;
            if (boxed is IFormattable formattable)
                return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            if (boxed == null)
                return "";
            return e.ToString() ?? "";
        }

        internal static readonly InvariantValueFormatter<T> Instance = new InvariantValueFormatter<T>();
    }

    [Serializable]
    internal sealed class TextContinuationC : PrintAction
    {
        /// <summary>
        /// String this action writes on every call.
        /// </summary>
        public string str;

        internal TextContinuationC(string str)
        {
            this.str = str;
        }

        public override Unit Invoke(StringSink strFn)
        {
            return strFn.Invoke(str);
        }
    }

    [Serializable]
    internal sealed class PrecedencePrinterD : PrecPrinter
    {
        /// <summary>
        /// The precedence argument is ignored, so nesting depth never changes this output.
        /// </summary>
        public PrintAction PrintFn;

        internal PrecedencePrinterD(PrintAction printFn)
        {
            PrintFn = printFn;
        }

        public override PrintAction Invoke(int precOut)
        {
            return PrintFn;
        }
    }

    [Serializable]
    internal sealed class TextContinuationD : PrintAction
    {
        /// <summary>
        /// Fixed text sent to the sink.
        /// </summary>
        public string str;

        internal TextContinuationD(string str)
        {
            this.str = str;
        }

        public override Unit Invoke(StringSink strFn)
        {
            return strFn.Invoke(str);
        }
    }

    [Serializable]
    internal sealed class PrecedencePrinterE : PrecPrinter
    {
        /// <summary>
        /// The action is returned as it is for any precOut.
        /// </summary>
        public PrintAction PrintFn;

        internal PrecedencePrinterE(PrintAction printFn)
        {
            PrintFn = printFn;
        }

        public override PrintAction Invoke(int precOut)
        {
            return PrintFn;
        }
    }

    [Serializable]
    internal sealed class ForallAutoPrinter : OptimizedClosures.FSharpFunc<int, StringSink, Unit>
    {
        public FSharpList<PrecPrinter> Elements;

        internal ForallAutoPrinter(FSharpList<PrecPrinter> elements)
        {
            Elements = elements;
        }

        public override Unit Invoke(int precOut, StringSink strFn)
        {
            // Same as ExistsAutoPrinter, with "forallAuto" as the printed name.
            Printer.prnFun("forallAuto", Elements, precOut, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class CultureValueFormatter<T> : FSharpFunc<T, string>
    {
        internal CultureValueFormatter()
        {
        }

        /// <summary>
        /// This formatter also uses the invariant culture, so its output is the same as the other
        /// two value formatters.
        /// </summary>
        public override string Invoke(T e)
        {
            object boxed = e;
            if (boxed is IFormattable formattable)
                return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            if (boxed == null)
                return "";
            return e.ToString() ?? "";
        }

        internal static readonly CultureValueFormatter<T> Instance = new CultureValueFormatter<T>();
    }

    /// <summary>
    /// Adapts a SpecExpr method into an F# function from a transition equation to its precedence
    /// printer.
    /// </summary>
    [Serializable]
    internal sealed class TransEquPrinterBinder : FSharpFunc<TransEqu, PrecPrinter>
    {
        /// <summary>
        /// There is no constructor, so this field has to be assigned after creation and before the
        /// first Invoke, or the call below fails with a NullReferenceException.
        /// </summary>
        public SpecExpr @this;

        public override PrecPrinter Invoke(TransEqu x)
        {
            // Each equation is printed through the owning expression's pprinterTransEq.
            return @this.pprinterTransEq(x);
        }
    }

    [Serializable]
    internal sealed class TransEquListPrinter : OptimizedClosures.FSharpFunc<int, StringSink, Unit>
    {
        /// <summary>
        /// Function that turns each equation into its printer; a TransEquPrinterBinder fits this
        /// type.
        /// </summary>
        public FSharpFunc<TransEqu, PrecPrinter> PrintFn;
        public FSharpList<TransEqu> Elements;

        internal TransEquListPrinter(FSharpFunc<TransEqu, PrecPrinter> printFn, FSharpList<TransEqu> elements)
        {
            PrintFn = printFn;
            Elements = elements;
        }

        public override Unit Invoke(int precOut, StringSink strFn)
        {
            // The element function, the equations and precOut go together to Printer.prnList,
            // which receives the raw equations rather than printers built in advance.
            Printer.prnList<TransEqu>(PrintFn, Elements, precOut, strFn);
            return null;
        }
    }
}
