/*
 * Builds XML printers for the parts of an automaton-style specification (fixpoint equations, state
 * variables, initial and transition conditions, transition equations, fairness, acceptance) and
 * for abbreviation tables. Each method returns an F# function that takes a string-consuming
 * function, so output happens only when the caller applies it to a sink. Most methods assemble a
 * list of (name, value) attribute pairs and a list of child printers, then pass both to a block
 * type. Children come from the sibling printers PrnXMLQName, PrnXMLSpecExpr, PrnXMLBoolExpr and
 * PrnXMLExpr, in list order. Set-valued inputs are turned into lists first, which fixes the order
 * of their children.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Systems;

public static partial class AifPrinter
{
    /// <summary>
    /// Both branches build the same empty attribute list and the same two children, the qualified
    /// name first and then the body. Only the wrapper differs: FixEqBlock when sign.IsNU holds,
    /// FixEqSignedBlock otherwise. A change to the children must be made in both branches.
    /// </summary>
    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLFixEq(Cyvenia.Core.Specifications.FixSign sign, Cyvenia.Core.Names.QName qn, Cyvenia.Core.Specifications.SpecExpr phi)
    {
        FSharpList<System.Tuple<string, string>> attributes;
        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> elements;

        if (sign.IsNU)
        {
            attributes = FSharpList<System.Tuple<string, string>>.Empty;
            elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLQName(qn), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLSpecExpr(phi), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
            return new FixEqBlock(attributes, elements);
        }
        else
        {
            attributes = FSharpList<System.Tuple<string, string>>.Empty;
            elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLQName(qn), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLSpecExpr(phi), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
            return new FixEqSignedBlock(attributes, elements);
        }
    }

    /// <summary>
    /// Produces a childless element whose only attribute is "name", taken from Names.NameOfIndex of
    /// the given index.
    /// </summary>
    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLStatevar(int var)
    {
        var attributes = FSharpList<System.Tuple<string, string>>.Cons(new System.Tuple<string, string>("name", Cyvenia.Core.Names.NameOfIndex(var)), FSharpList<System.Tuple<string, string>>.Empty);
        var elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty;

        return new StatevarElement(attributes, elements);
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLStatevars(FSharpList<int> vL)
    {
        var attributes = FSharpList<System.Tuple<string, string>>.Empty;
        // IndexedPrinter.Instance maps one int to a printer. IntListPrinter pairs it with vL and
        // becomes the single child, so each index in the list gets its own printer in list order.
        FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printer = IndexedPrinter.Instance;
        var elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(new IntListPrinter(vL, printer), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);

        return new StatevarsBlock(attributes, elements);
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLInitial(Cyvenia.Core.Expressions.BoolExpr init)
    {
        var attributes = FSharpList<System.Tuple<string, string>>.Empty;
        var elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLBoolExpr(init), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);

        return new InitialBlock(attributes, elements);
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLTransRel(Cyvenia.Core.Expressions.BoolExpr trans)
    {
        var attributes = FSharpList<System.Tuple<string, string>>.Empty;
        var elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLBoolExpr(trans), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);

        return new TransRelBlock(attributes, elements);
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLTransEq(Cyvenia.Core.Specifications.TransEqu tr)
    {
        // The attribute order is "name" and then "val". The state variable index goes through
        // NameOfIndex, the same way PrnXMLStatevar handles it.
        var param0 = new System.Tuple<string, string>("name", Cyvenia.Core.Names.NameOfIndex(tr.stateVar));
        var param1 = "val";
        string param2;

        // The literal is written out rather than taken from bool.ToString(), which would give
        // "True" or "False". For example, initValue = true yields val="true".
        if (tr.initValue)
        {
            param2 = "true";
        }
        else
        {
            param2 = "false";
        }

        var attributes = FSharpList<System.Tuple<string, string>>.Cons(param0, FSharpList<System.Tuple<string, string>>.Cons(new System.Tuple<string, string>(param1, param2), FSharpList<System.Tuple<string, string>>.Empty));
        // The right-hand side expression is the only child. The initial value appears only as an
        // attribute.
        var elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLBoolExpr(tr.rhs), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);

        return new TransEqBlock(attributes, elements);
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLTransEqs(FSharpSet<Cyvenia.Core.Specifications.TransEqu> eqL)
    {
        var attributes = FSharpList<System.Tuple<string, string>>.Empty;
        FSharpFunc<Cyvenia.Core.Specifications.TransEqu, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printer = TransEqsHolder.Instance;
        // SetModule.ToList returns the set's elements in ascending comparison order. The printed
        // equations are therefore ordered deterministically and are already free of duplicates.
        FSharpList<Cyvenia.Core.Specifications.TransEqu> vL = Microsoft.FSharp.Collections.SetModule.ToList(eqL);
        var elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(new TransEqsIterator(printer, vL), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);

        return new TransEqsBlock(attributes, elements);
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLFairness(FSharpSet<Cyvenia.Core.Expressions.BoolExpr> fairness)
    {
        var attributes = FSharpList<System.Tuple<string, string>>.Empty;
        FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printer = BoolExprPrinter2.Instance;
        // The fairness set is turned into a list in the same way, so each fairness condition is
        // printed once, in the set's sorted order.
        FSharpList<Cyvenia.Core.Expressions.BoolExpr> vL = Microsoft.FSharp.Collections.SetModule.ToList(fairness);
        var elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(new BoolExprListPrinter(printer, vL), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);

        return new FairnessBlock(attributes, elements);
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLAccept(Cyvenia.Core.Specifications.SpecExpr accept)
    {
        var attributes = FSharpList<System.Tuple<string, string>>.Empty;
        // The acceptance condition is a SpecExpr, not a BoolExpr, so it is printed with
        // PrnXMLSpecExpr.
        var elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLSpecExpr(accept), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);

        return new AcceptBlock(attributes, elements);
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLAbbreviation(FSharpOption<Cyvenia.Core.Expressions.BoolExpr> dfn, Cyvenia.Core.Names.QName qn)
    {
        // An F# None option is represented as null, so this check is the None case. An
        // abbreviation without a definition gets only the name child, wrapped in AbbrevElement2
        // inside AbbreviationSkipBlock.
        if (dfn == null)
        {
            FSharpList<System.Tuple<string, string>> attributes = FSharpList<System.Tuple<string, string>>.Empty;
            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLQName(qn), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
            var items = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(new AbbrevElement2(attributes, elements), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);

            return new AbbreviationSkipBlock(items);
        }
        else
        {
            Cyvenia.Core.Expressions.BoolExpr e = dfn.Value;
            FSharpList<System.Tuple<string, string>> attributes = FSharpList<System.Tuple<string, string>>.Empty;
            // When a definition exists, the name is printed first and the definition's boolean
            // expression second, wrapped in AbbrevElementNode inside AbbreviationBlock.
            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLQName(qn), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLBoolExpr(e), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
            var items = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(new AbbrevElementNode(attributes, elements), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
            return new AbbreviationBlock(items);
        }
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLAbbrevTable(Cyvenia.Core.Abbreviations.AbbrevTable abbrevs)
    {
        // The table is flattened to (optional definition, name) pairs. The pair order matches
        // PrnXMLAbbreviation's (dfn, qn) parameter order.
        FSharpList<System.Tuple<FSharpOption<Cyvenia.Core.Expressions.BoolExpr>, Cyvenia.Core.Names.QName>> arg = Cyvenia.Core.Abbreviations.AbbrevTable.toList(abbrevs);
        string param0 = "abbreviations";
        System.Tuple<string, string> param1 = new System.Tuple<string, string>("name", abbrevs.name);
        string param2 = "size";
        int b = abbrevs.size;
        // The attributes are "name" and then "size". The size is not printed with a decimal
        // ToString. It is converted to a bit list with Int2BL, and that list is rendered by
        // BL2Lit.
        FSharpList<System.Tuple<string, string>> param3 = FSharpList<System.Tuple<string, string>>.Cons(param1, FSharpList<System.Tuple<string, string>>.Cons(new System.Tuple<string, string>(param2, BL2Lit(Cyvenia.Core.StaticEvaluation.Int2BL(b))), FSharpList<System.Tuple<string, string>>.Empty));
        FSharpFunc<System.Tuple<FSharpOption<Cyvenia.Core.Expressions.BoolExpr>, Cyvenia.Core.Names.QName>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printer = AbbrevTableHolder.Instance;
        // Unlike the other methods, this one builds the element through the general
        // Printer.PrnXMLElemBlock with the explicit element name "abbreviations". The single child
        // iterates the pairs with AbbrevTableHolder.Instance as the per-entry printer.
        return Cyvenia.Core.Printer.PrnXMLElemBlock(param0, param3, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(new AbbrevTableIterator(arg, printer), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
    }

    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLArg(FSharpOption<System.Tuple<Cyvenia.Core.Expressions.Expr, Cyvenia.Core.Expressions.BoolExpr>> arg)
    {
        // None produces an element with no attributes and no children. Some produces one child for
        // the expression and one for the boolean expression.
        if (arg == null)
        {
            FSharpList<System.Tuple<string, string>> attributes = FSharpList<System.Tuple<string, string>>.Empty;
            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty;

            return new ArgElementPrinter(attributes, elements);
        }
        else
        {
            // The local named qn holds an Expr, not a QName. The pair's items are read in reverse,
            // but the children still print Item1 before Item2.
            Cyvenia.Core.Expressions.BoolExpr e = arg.Value.Item2;
            Cyvenia.Core.Expressions.Expr qn = arg.Value.Item1;
            FSharpList<System.Tuple<string, string>> attributes = FSharpList<System.Tuple<string, string>>.Empty;
            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> elements = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLExpr(qn), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLBoolExpr(e), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
            return new ArgBlock(attributes, elements);
        }
    }
}
