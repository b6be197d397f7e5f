/*
 * Adapter closures let automaton specifications be pretty-printed as curried F# functions. Each
 * printer takes an output precedence and a string sink, and writes text only through that sink.
 * Leaf printers push one fixed string. The PrecedencePrinter wrappers lift a leaf to the
 * precedence-taking shape by ignoring the precedence. Composite printers hand lists or triples of
 * such printers to Printer helpers under a head name or quantifier keyword, so nesting is built
 * bottom-up: leaf, then wrapper, then composite. The string-transform classes wrap a curried
 * two-string function one application at a time.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Core {

public static partial class Specifications {

// --------------------------------
// Printer
// --------------------------------

internal sealed class PprinterOutputEqFn : FSharpFunc<Specifications.OutputEqu, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> {
    /// <summary>
    /// Must be assigned before Invoke runs; there is no constructor, and Invoke dereferences it
    /// directly.
    /// </summary>
    public Specifications.SpecExpr Expr;

    /// <summary>
    /// Only partially applies Expr.pprinterOutputEq to one equation; the returned closure still
    /// waits for the precedence and the sink.
    /// </summary>
    public override FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Invoke(Specifications.OutputEqu x) {
        return Expr.pprinterOutputEq(x);
    }
}

/// <summary>
/// Derives from the FSharp.Core two-argument closure base, so callers can supply precedence and
/// sink in one call instead of through a nested closure.
/// </summary>
internal sealed class ListPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
    public FSharpFunc<Specifications.OutputEqu, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> ElementPrinter;
    public FSharpList<Specifications.OutputEqu> Elements;

    internal ListPrinter(FSharpFunc<Specifications.OutputEqu, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elementPrinter, FSharpList<Specifications.OutputEqu> elements) {
        ElementPrinter = elementPrinter;
        Elements = elements;
    }

    /// <summary>
    /// Delegates to Printer.prnList, which receives the element printer together with the list. The
    /// F# unit value is represented as null, so returning null is the normal unit result.
    /// </summary>
    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnList<Specifications.OutputEqu>(ElementPrinter, Elements, precOut, strFn);
        return null;
    }
}

/// <summary>
/// Holds one fixed string and forwards it unchanged to whatever sink it is given.
/// </summary>
internal sealed class StringPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
    public string str;

    internal StringPrinter(string str) {
        this.str = str;
    }

    public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
        // Returns the sink's own result, so any effect of printing belongs to the sink.
        return strFn.Invoke(str);
    }
}

/// <summary>
/// Adapts a sink-only printer to the precedence-taking shape used in printer lists.
/// </summary>
internal sealed class PrecedencePrinter2 : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
    public FSharpFunc<FSharpFunc<string, Unit>, Unit> InnerPrinter;

    internal PrecedencePrinter2(FSharpFunc<FSharpFunc<string, Unit>, Unit> innerPrinter) {
        InnerPrinter = innerPrinter;
    }

    /// <summary>
    /// precOut is ignored, so the wrapped text is never parenthesised or otherwise altered by the
    /// caller's precedence.
    /// </summary>
    public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
        return InnerPrinter;
    }
}

/// <summary>
/// Prints its elements as an application headed by the name "detAuto".
/// </summary>
internal sealed class DetAutoPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

    internal DetAutoPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elements) {
        Elements = elements;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        // The incoming precedence is passed through so Printer.prnFun can decide how to bracket
        // the whole application.
        Printer.prnFun("detAuto", Elements, precOut, strFn);
        return null;
    }
}

/// <summary>
/// Behaves exactly like StringPrinter: it sends a stored string to the sink.
/// </summary>
internal sealed class TextPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
    public string str;

    internal TextPrinter(string str) {
        this.str = str;
    }

    public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
        return strFn.Invoke(str);
    }
}

/// <summary>
/// Same behaviour as PrecedencePrinter2; the precedence argument is discarded.
/// </summary>
internal sealed class PrecedencePrinterB2 : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
    public FSharpFunc<FSharpFunc<string, Unit>, Unit> InnerPrinter;

    internal PrecedencePrinterB2(FSharpFunc<FSharpFunc<string, Unit>, Unit> innerPrinter) {
        InnerPrinter = innerPrinter;
    }

    public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
        return InnerPrinter;
    }
}

/// <summary>
/// Holds three sub-printers that are handed, in order, to a quantifier printer under the keyword
/// "mu ".
/// </summary>
internal sealed class MuQuantifierPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> First;
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Second;
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Third;

    internal MuQuantifierPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> first, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> second, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> third) {
        First = first;
        Second = second;
        Third = third;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        // The constant 300 and the keyword, which carries its trailing space, are passed through
        // unchanged. The sub-printers keep the order First, Second, Third.
        Printer.prnQuant(300, "mu ", First, Second, Third, precOut, strFn);
        return null;
    }
}

/// <summary>
/// Writes an indented line made of a sequence of printers, ended by a newline.
/// </summary>
internal sealed class IndentedSeqPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;

    internal IndentedSeqPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> items) {
        Items = items;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        IEnumerable<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> items = Items;
        // Indentation goes to the sink before any item, so the items land after it on the same
        // line.
        Printer.PrnIndent(strFn);
        Printer.prnSeq(items, precOut, strFn);
        // The newline is written last, and the sink's result for it becomes the method's result.
        return strFn.Invoke("\n");
    }
}

/// <summary>
/// Another fixed-string leaf that forwards its string to the sink.
/// </summary>
internal sealed class LabelPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
    public string str;

    internal LabelPrinter(string str) {
        this.str = str;
    }

    public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
        return strFn.Invoke(str);
    }
}

/// <summary>
/// Lifts a sink-only printer to the precedence-taking shape and ignores the precedence.
/// </summary>
internal sealed class PrecedencePrinterC2 : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
    public FSharpFunc<FSharpFunc<string, Unit>, Unit> InnerPrinter;

    internal PrecedencePrinterC2(FSharpFunc<FSharpFunc<string, Unit>, Unit> innerPrinter) {
        InnerPrinter = innerPrinter;
    }

    public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
        return InnerPrinter;
    }
}

/// <summary>
/// Mirror of MuQuantifierPrinter: the same prnQuant call with the same constant, but with the
/// keyword "nu ".
/// </summary>
internal sealed class NuQuantifierPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> First;
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Second;
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Third;

    internal NuQuantifierPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> first, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> second, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> third) {
        First = first;
        Second = second;
        Third = third;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnQuant(300, "nu ", First, Second, Third, precOut, strFn);
        return null;
    }
}

/// <summary>
/// Same steps as IndentedSeqPrinter: indentation, then the sequence, then a newline.
/// </summary>
internal sealed class SeqBlockPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;

    internal SeqBlockPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> items) {
        Items = items;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        IEnumerable<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> items = Items;
        Printer.PrnIndent(strFn);
        Printer.prnSeq(items, precOut, strFn);
        return strFn.Invoke("\n");
    }
}

/// <summary>
/// Stores a symbol and emits it verbatim to the sink.
/// </summary>
internal sealed class SymbolPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
    public string Symbol;

    internal SymbolPrinter(string symbol) {
        Symbol = symbol;
    }

    public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
        return strFn.Invoke(Symbol);
    }
}

/// <summary>
/// Precedence is ignored here as well; the stored inner printer is returned for any integer.
/// </summary>
internal sealed class PrecedencePrinterD2 : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
    public FSharpFunc<FSharpFunc<string, Unit>, Unit> InnerPrinter;

    internal PrecedencePrinterD2(FSharpFunc<FSharpFunc<string, Unit>, Unit> innerPrinter) {
        InnerPrinter = innerPrinter;
    }

    public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
        return InnerPrinter;
    }
}

/// <summary>
/// Prints its elements as an application headed by "transEq", with the caller's precedence
/// forwarded.
/// </summary>
internal sealed class TransEqPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

    internal TransEqPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elements) {
        Elements = elements;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnFun("transEq", Elements, precOut, strFn);
        return null;
    }
}

/// <summary>
/// Same forwarding as SymbolPrinter, kept as its own type.
/// </summary>
internal sealed class KeywordPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
    public string Symbol;

    internal KeywordPrinter(string symbol) {
        Symbol = symbol;
    }

    public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
        return strFn.Invoke(Symbol);
    }
}

/// <summary>
/// Lifts a sink-only printer to the precedence-taking shape without using the precedence.
/// </summary>
internal sealed class PrecedencePrinterE2 : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
    public FSharpFunc<FSharpFunc<string, Unit>, Unit> InnerPrinter;

    internal PrecedencePrinterE2(FSharpFunc<FSharpFunc<string, Unit>, Unit> innerPrinter) {
        InnerPrinter = innerPrinter;
    }

    public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
        return InnerPrinter;
    }
}

/// <summary>
/// Prints its elements as an application headed by "outputEq".
/// </summary>
internal sealed class OutputEqPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

    internal OutputEqPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elements) {
        Elements = elements;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnFun("outputEq", Elements, precOut, strFn);
        return null;
    }
}

/// <summary>
/// Forwards each input string to Inner and returns its result unchanged.
/// </summary>
internal sealed class StringTransform : FSharpFunc<string, string> {
    public FSharpFunc<string, string> Inner;

    internal StringTransform(FSharpFunc<string, string> inner) {
        Inner = inner;
    }

    public override string Invoke(string input) {
        return Inner.Invoke(input);
    }
}

/// <summary>
/// Wraps a curried string-to-string-to-string function so that applying the first string yields a
/// StringTransform.
/// </summary>
internal sealed class StringTransformFactory : FSharpFunc<string, FSharpFunc<string, string>> {
    public FSharpFunc<string, FSharpFunc<string, string>> Inner;

    internal StringTransformFactory(FSharpFunc<string, FSharpFunc<string, string>> inner) {
        Inner = inner;
    }

    public override FSharpFunc<string, string> Invoke(string input) {
        // Inner receives only the first argument here; the second argument reaches the partial
        // function later, through StringTransform.Invoke.
        FSharpFunc<string, string> partial = Inner.Invoke(input);
        return new StringTransform(partial);
    }
}

internal sealed partial class StringTransformSecond : FSharpFunc<string, string> {
    /// <summary>
    /// Holds the wrapped single-argument string function for this partial class.
    /// </summary>
    public FSharpFunc<string, string> Inner;
}
}
}
