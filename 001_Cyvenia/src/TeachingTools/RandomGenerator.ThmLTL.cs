/*
 * Generates a LaTeX sheet of randomly found linear temporal logic theorems and holds the small F#
 * function objects used by the random generators. RandomThmLTL opens the output file and writes a
 * preamble whose operator macros come from WriteNewCommand. It then keeps drawing random future
 * formulas, simplifying them, turning the negation of the simplified formula into an omega
 * automaton and checking that automaton for emptiness. Formulas that pass are written as
 * enumerated items, and every draw is logged to the console. The nested FSharpFunc subclasses are
 * stateless singletons or thin forwarding wrappers that let curried F# functions be applied one
 * argument at a time.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Cyvenia.Analysis;
using Cyvenia.Core;
using static Microsoft.FSharp.Core.PrintfModule;
using SpecExpr = Cyvenia.Core.Specifications.SpecExpr;
using AutomatonSymb = Cyvenia.Core.Specifications.AutomatonSymb;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using QName = Cyvenia.Core.Names.QName;
using QType = Cyvenia.Core.Types.QType;
using Rational = Cyvenia.Analysis.Matrices.Rational;

namespace Cyvenia.TeachingTools;

public static partial class RandomGenerator
{
    internal static void WriteNewCommand(StreamWriter ostr, bool over, bool under, int argNum, string cmd, string ops)
    {
        string opName = PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("\\mathsf{%s}")).Invoke(ops);
        string underlined = under ? PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("\\underline{%s}")).Invoke(opName) : opName;
        string opargs = over ? PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("\\overleftarrow{%s}")).Invoke(underlined) : underlined;
        string body = (argNum == 1 ? PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("%s #1")) : PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("\\left[#2\\; %s\\; #1\\right]"))).Invoke(opargs);
        // The printer is curried over the command name, the argument count and the body.
        // InvokeFast on the next line supplies all three through StringIntStringClosure.
        FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, Unit>>> printer = PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<string, int, string>>("\\newcommand{%s}[%d]{%s}\n"));
        FSharpFunc<string, int>.InvokeFast<string, Unit>(new StringIntStringClosure(printer), cmd, argNum, body);
    }

    /// <summary>
    /// Writes numTheorems random LTL theorems to RandomThmLTL.tex. A candidate counts only when the
    /// emptiness check on the automaton for its negated simplified form returns true in its first
    /// item. Other candidates are only logged and a fresh one is drawn, so the number of draws
    /// depends on how often candidates pass. The attribute marks each of the four parameters as its
    /// own curried argument group for F# callers.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
    public static void RandomThmLTL(Random rand, string[] varL, int length, int numTheorems)
    {
        // The relative name resolves against the current working directory, and an existing file
        // of that name is replaced rather than appended to.
        StreamWriter ostr = new StreamWriter("RandomThmLTL.tex");
        PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\documentclass{scrarticle}\n\n"));
        PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\usepackage{graphicx}\n"));
        // The macro names follow the flags: a P in the name matches over: true and an S matches
        // under: true. P-macros therefore get the left arrow and S-macros the underline.
        WriteNewCommand(ostr, over: false, under: false, 1, "\\NEXT", "X");
        WriteNewCommand(ostr, over: false, under: false, 1, "\\ALWAYS", "G");
        WriteNewCommand(ostr, over: false, under: false, 1, "\\EVENTUAL", "F");
        WriteNewCommand(ostr, over: false, under: false, 2, "\\UNTIL", "U");
        WriteNewCommand(ostr, over: false, under: false, 2, "\\WHEN", "W");
        WriteNewCommand(ostr, over: false, under: false, 2, "\\BEFORE", "B");
        WriteNewCommand(ostr, over: false, under: true, 2, "\\SUNTIL", "U");
        WriteNewCommand(ostr, over: false, under: true, 2, "\\SWHEN", "W");
        WriteNewCommand(ostr, over: false, under: true, 2, "\\SBEFORE", "B");
        WriteNewCommand(ostr, over: true, under: false, 1, "\\PNEXT", "X");
        WriteNewCommand(ostr, over: true, under: true, 1, "\\PSNEXT", "X");
        WriteNewCommand(ostr, over: true, under: false, 1, "\\PALWAYS", "G");
        WriteNewCommand(ostr, over: true, under: false, 1, "\\PEVENTUAL", "F");
        WriteNewCommand(ostr, over: true, under: false, 2, "\\PUNTIL", "U");
        WriteNewCommand(ostr, over: true, under: false, 2, "\\PWHEN", "W");
        WriteNewCommand(ostr, over: true, under: false, 2, "\\PBEFORE", "B");
        WriteNewCommand(ostr, over: true, under: true, 2, "\\PSUNTIL", "U");
        WriteNewCommand(ostr, over: true, under: true, 2, "\\PSWHEN", "W");
        WriteNewCommand(ostr, over: true, under: true, 2, "\\PSBEFORE", "B");
        PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\begin{document}\n\n"));
        // In an F# printf format %% prints a single %, so this line becomes a LaTeX comment rule
        // in the output.
        PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("%% ==============================================================\n"));
        PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\section{LTL Theorems}\n"));
        PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\begin{enumerate}\n"));
        PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("%% ==============================================================\n"));
        int count = 0;
        // The counter starts at 0 and the loop runs while count < numTheorems, so the file
        // receives numTheorems items; with numTheorems = 5 five theorems are written, and with
        // 0 or less none are, and the loop is skipped.
        while (count < numTheorems)
        {
            // The variable names and the length are passed unchanged to RandomFutureLTL.
            SpecExpr specExpr = RandomFutureLTL(rand, varL, length);
            // The unsimplified formula stays in specExpr, so the item can show both the drawn form
            // and the simplified form.
            SpecExpr se = Cyvenia.Analysis.TemporalLogic.SimplifyLTL(specExpr);
            // The negation is taken of the simplified formula, so the simplified form is what gets
            // checked. A formula holds on every run exactly when no run satisfies its negation,
            // which is why an emptiness test follows.
            AutomatonSymb automat = Cyvenia.Analysis.TemporalLogic.LTL2Omega(true, SpecExpr.NewSpecNeg(se));
            // Only Item1 is read; the two integers and the optional pair of lists are not used
            // here.
            Tuple<bool, int, int, FSharpOption<Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>>> tuple = Cyvenia.Analysis.Automata.CheckEmptiness(automat);
            if (tuple.Item1)
            {
                // The two chained Invoke calls fill the two %s slots in order: first the LaTeX of
                // the drawn formula, then the LaTeX of the simplified one.
                PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("\\item $%s$; simplified to $%s$\n")).Invoke(Specifications.TempLogicExpr2Latex(specExpr)).Invoke(Specifications.TempLogicExpr2Latex(se));
                // %O formats the value with its ToString, and the console shows the drawn formula,
                // not the simplified one.
                PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<SpecExpr, Unit>, TextWriter, Unit, Unit, SpecExpr>("thm: %O\n")).Invoke(specExpr);
                // count advances only on success, so rejected candidates do not use up the
                // requested number of theorems.
                count = checked(count + 1);
            }
            else
            {
                PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<SpecExpr, Unit>, TextWriter, Unit, Unit, SpecExpr>("no thm: %O\n")).Invoke(specExpr);
            }
        }
        PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\end{enumerate}\n"));
        PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\end{document}\n\n"));
        // Closing flushes the buffered writer; before this call, text already written may not yet
        // be in the file.
        ostr.Close();
    }

    /// <summary>
    /// For positive n, draws a whole number with magnitude below n and gives it a random sign,
    /// returned as a rational with denominator 1. With n = 10 and a first draw of 0.37, 3.7
    /// truncates to 3; a second draw above 0.5 then gives 3/1, otherwise -3/1. A value of 0 yields
    /// 0 either way.
    /// </summary>
    internal static Rational RandomRational(Random rand, int n)
    {
        int value = checked((int)(n * rand.NextDouble()));
        if (rand.NextDouble() > 0.5)
        {
            return new Rational(value, 1);
        }

        return new Rational(checked(-value), 1);
    }

    [Serializable]
    internal sealed class QNameMapper : FSharpFunc<Tuple<QName, QType>, QName>
    {
        [DebuggerNonUserCode]
        internal QNameMapper() { }
        /// <summary>
        /// Keeps the name from a name/type pair and drops the type, so mapping it over a list of
        /// typed variables yields just their names.
        /// </summary>
        public override QName Invoke(Tuple<QName, QType> tupledArg)
        {
            return tupledArg.Item1;
        }

        /// <summary>
        /// The closure holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly QNameMapper Instance = new QNameMapper();
    }

    [Serializable]
    internal sealed class AtomImplyAlways : FSharpFunc<QName, SpecExpr>
    {
        [DebuggerNonUserCode]
        internal AtomImplyAlways() { }
        /// <summary>
        /// Builds AG (a -> AG a) for one variable, a formula that holds only when the
        /// variable stays true from the first time it is true.
        /// </summary>
        public override SpecExpr Invoke(QName vn)
        {
            SpecExpr a = SpecExpr.NewAtom(BoolExpr.NewBoolVar(vn));
            return SpecExpr.NewForallPath(SpecExpr.NewAlways(SpecExpr.NewSpecImpl(new Tuple<SpecExpr, SpecExpr>(a, SpecExpr.NewForallPath(SpecExpr.NewAlways(a))))));
        }

        internal static readonly AtomImplyAlways Instance = new AtomImplyAlways();
    }

    [Serializable]
    internal sealed class SpecConjFolder : FSharpFunc<Tuple<SpecExpr, SpecExpr>, SpecExpr>
    {
        [DebuggerNonUserCode]
        internal SpecConjFolder() { }
        public override SpecExpr Invoke(Tuple<SpecExpr, SpecExpr> tupledArg)
        {
            SpecExpr left = tupledArg.Item1;
            SpecExpr right = tupledArg.Item2;
            // Takes its two formulas as one tuple, so it can serve as the folding function that
            // joins a list of formulas into a single conjunction through MkSpecConj.
            return Specifications.MkSpecConj(left, right);
        }

        internal static readonly SpecConjFolder Instance = new SpecConjFolder();
    }

    [Serializable]
    internal sealed class IntFormatter : FSharpFunc<int, string>
    {
        [DebuggerNonUserCode]
        internal IntFormatter() { }
        public override string Invoke(int value)
        {
            // The invariant culture keeps the digits and the minus sign the same on every machine;
            // for example, -42 always becomes "-42".
            return value.ToString(null, CultureInfo.InvariantCulture);
        }

        internal static readonly IntFormatter Instance = new IntFormatter();
    }

    [Serializable]
    internal sealed class StringActionWrapper : FSharpFunc<string, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;
        [DebuggerNonUserCode]
        internal StringActionWrapper(FSharpFunc<string, Unit> inner)
        {
            this.Inner = inner;
        }

        /// <summary>
        /// Forwards the string to the wrapped function and returns its result unchanged.
        /// </summary>
        public override Unit Invoke(string arg)
        {
            return Inner.Invoke(arg);
        }
    }

    [Serializable]
    internal sealed class IntStringActionCurry : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
        [DebuggerNonUserCode]
        internal IntStringActionCurry(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
        {
            this.Inner = inner;
        }

        /// <summary>
        /// Applies the first argument now and wraps the remaining string-taking function. A
        /// two-argument action can then be fed its int and its string in separate calls.
        /// </summary>
        public override FSharpFunc<string, Unit> Invoke(int arg)
        {
            FSharpFunc<string, Unit> next = Inner.Invoke(arg);
            return new StringActionWrapper(next);
        }
    }

    [Serializable]
    internal sealed class IntActionWrapper : FSharpFunc<int, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, Unit> Inner;
        [DebuggerNonUserCode]
        internal IntActionWrapper(FSharpFunc<int, Unit> inner)
        {
            this.Inner = inner;
        }

        public override Unit Invoke(int arg)
        {
            return Inner.Invoke(arg);
        }
    }

    [Serializable]
    internal sealed class IntIntActionCurry : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;
        [DebuggerNonUserCode]
        internal IntIntActionCurry(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
        {
            this.Inner = inner;
        }

        /// <summary>
        /// Follows the same pattern for two ints: the first int is applied at once, and the result
        /// is wrapped in IntActionWrapper to wait for the second.
        /// </summary>
        public override FSharpFunc<int, Unit> Invoke(int arg)
        {
            FSharpFunc<int, Unit> next = Inner.Invoke(arg);
            return new IntActionWrapper(next);
        }
    }

    [Serializable]
    internal sealed class IntToText : FSharpFunc<int, string>
    {
        [DebuggerNonUserCode]
        internal IntToText() { }
        public override string Invoke(int value)
        {
            // Formats in the same invariant way as IntFormatter.
            return value.ToString(null, CultureInfo.InvariantCulture);
        }

        internal static readonly IntToText Instance = new IntToText();
    }

    [Serializable]
    internal sealed class IntInvariantText : FSharpFunc<int, string>
    {
        [DebuggerNonUserCode]
        internal IntInvariantText() { }
        public override string Invoke(int value)
        {
            return value.ToString(null, CultureInfo.InvariantCulture);
        }

        internal static readonly IntInvariantText Instance = new IntInvariantText();
    }

    [Serializable]
    internal sealed class IntActionForward : FSharpFunc<int, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, Unit> Inner;
        [DebuggerNonUserCode]
        internal IntActionForward(FSharpFunc<int, Unit> inner)
        {
            this.Inner = inner;
        }

        public override Unit Invoke(int arg)
        {
            return Inner.Invoke(arg);
        }
    }

    [Serializable]
    internal sealed class IntPairActionCurry : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;
        [DebuggerNonUserCode]
        internal IntPairActionCurry(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
        {
            this.Inner = inner;
        }

        /// <summary>
        /// Applies the first int now and returns the rest wrapped in IntActionForward.
        /// </summary>
        public override FSharpFunc<int, Unit> Invoke(int arg)
        {
            FSharpFunc<int, Unit> next = Inner.Invoke(arg);
            return new IntActionForward(next);
        }
    }

    [Serializable]
    internal sealed class IntActionDelegate : FSharpFunc<int, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, Unit> Inner;
        [DebuggerNonUserCode]
        internal IntActionDelegate(FSharpFunc<int, Unit> inner)
        {
            this.Inner = inner;
        }

        public override Unit Invoke(int arg)
        {
            return Inner.Invoke(arg);
        }
    }

    [Serializable]
    internal sealed class IntPairActionCurryAlt : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;
        [DebuggerNonUserCode]
        internal IntPairActionCurryAlt(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
        {
            this.Inner = inner;
        }

        /// <summary>
        /// Performs the same two-step application, except that the remaining function is wrapped in
        /// IntActionDelegate.
        /// </summary>
        public override FSharpFunc<int, Unit> Invoke(int arg)
        {
            FSharpFunc<int, Unit> next = Inner.Invoke(arg);
            return new IntActionDelegate(next);
        }
    }

    [Serializable]
    internal sealed class StringToBoolVar : FSharpFunc<string, BoolExpr>
    {
        [DebuggerNonUserCode]
        internal StringToBoolVar() { }
        public override BoolExpr Invoke(string s)
        {
            // Passes the string through Names.InsertName, wraps the result as a basic qualified
            // name and then as a boolean variable, so each string becomes an atom usable in
            // formulas.
            return BoolExpr.NewBoolVar(QName.NewBasicName(Names.InsertName(s)));
        }

        internal static readonly StringToBoolVar Instance = new StringToBoolVar();
    }

    [Serializable]
    internal sealed partial class GenericToStringFunc<a> : FSharpFunc<a, string>
    {
        /// <summary>
        /// The constructor captures nothing, so instances carry no state.
        /// </summary>
        [DebuggerNonUserCode]
        internal GenericToStringFunc() { }
    }
}
