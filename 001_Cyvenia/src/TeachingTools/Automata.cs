/*
 * Turns a textual description of a symbolic automaton, read from a query-string collection, into
 * an SVG picture printed to Console.Out, and holds helpers that flatten Boolean expressions and
 * format labels. SymbolicAutomataTool splits the variable lists and converts them to ids, and
 * parses the initial, transition and accepting formulas. It then builds an AutomatonSymb and
 * passes Core.Graphs.getSvgGraph the dot path and a FSharpFunc<StreamWriter, Unit> that writes the
 * DOT text. The nested FSharpFunc subclasses are the function values that the F# library calls
 * expect. They include invariant-culture formatters for states, inputs, sets and pairs; DOT
 * writers that capture an automaton, witness or Kripke structure and forward to the matching
 * writer; and curried relays that apply an inner function one argument at a time. Set formatting
 * goes through F# sets of strings, so the printed elements come out in ordinal order and duplicate
 * strings merge.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.IO;
using System.Collections.Specialized;
using System.Diagnostics;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using Cyvenia.Analysis;
using static Cyvenia.Core.Specifications;
using Cyvenia.Quartz;
using static Cyvenia.Core.Names;

namespace Cyvenia.TeachingTools;

public static class Automata
{
    /// <summary>
    /// True when the key is present with a value. NameValueCollection.Get returns null for a
    /// missing key, or for a key stored only with null, and that is the only case giving false. An
    /// empty string value still counts as present.
    /// </summary>
    internal static bool HasQueryValue(NameValueCollection qscoll, string name)
    {
        var value = qscoll.Get(name);
        return string.Equals(value, null) ? false : true;
    }

    /// <summary>
    /// Splits nested conjunctions into their conjuncts, left to right. Example: ((a ∧ b) ∧ c) gives
    /// [a; b; c]. Any expression whose tag is not 3, including a negation or disjunction that wraps
    /// conjunctions, comes back as a one-element list, so structure below other operators is left
    /// intact. Recursion depth grows with the nesting depth.
    /// </summary>
    internal static FSharpList<BoolExpr> FlattenConjuncts(BoolExpr phi) 
    {
        // Tag 3 is the case that the next line casts to BoolConj.
        if (phi.Tag == 3)
        {
            var tag = (BoolExpr.BoolConj)( phi ) ;
            var phi2 = tag.item2;
            var phi1 = tag.item1;
            // Appending the left result before the right keeps the written order of the operands.
            return ListModule.Append<BoolExpr>(FlattenConjuncts(phi1), FlattenConjuncts(phi2));
        }
        return FSharpList<BoolExpr>.Cons(phi, FSharpList<BoolExpr>.Empty);
    }

    /// <summary>
    /// Same as FlattenConjuncts, but for tag 4, the BoolDisj case. Example: (a ∨ (b ∨ c)) gives [a;
    /// b; c], while a conjunction of disjunctions stays a single element.
    /// </summary>
    internal static FSharpList<BoolExpr> FlattenDisjuncts(BoolExpr phi) 
    {
        if (phi.Tag == 4)
        {
            var tag = (BoolExpr.BoolDisj)( phi ) ;
            var phi2 = tag.item2;
            var phi1 = tag.item1;
            return ListModule.Append<BoolExpr>(FlattenDisjuncts(phi1), FlattenDisjuncts(phi2));
        }
        return FSharpList<BoolExpr>.Cons(phi, FSharpList<BoolExpr>.Empty);
    }

    /// <summary>
    /// Renders a set as "{e1,e2,...}" using GenericFormatter for each element. SetModule.Map
    /// produces an F# set of strings, so the pieces are sorted ordinally and equal strings merge.
    /// Example: the ints {2, 10} print as "{10,2}", not "{2,10}". An empty set prints "{}".
    /// </summary>
    internal static string FormatSet<T>(FSharpSet<T> s) => 
        $"{{{String.Join(",", SetModule.Map<T, string>(GenericFormatter<T>.Instance, s))}}}";

    /// <summary>
    /// Returns the shared stateless instance, so repeated calls allocate nothing.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpSet<TFirst>, FSharpSet<TSecond>>, string> GetSetPairFormatter<TFirst, TSecond>() => 
        SetPairFormatter<TFirst, TSecond>.Instance;

    /// <summary>
    /// Returns the shared OptionPairFormatter, which AutomatonDotWriter uses to label
    /// input/optional-output pairs.
    /// </summary>
    internal static FSharpFunc<Tuple<TInput, FSharpOption<TOutput>>, string> GetOptionPairFormatter<TInput, TOutput>() => 
        OptionPairFormatter<TInput, TOutput>.Instance;

    /// <summary>
    /// Prints an explicit automaton as SVG on Console.Out. First a curried "%s\n" printf writer is
    /// built. Then getSvgGraph receives the dot executable path and an AutomatonDotWriter that
    /// captures stateStr and auto and writes the DOT text when invoked. The string it returns is
    /// printed followed by a newline.
    /// </summary>
    internal static void PrintAutomatonSvg<TState, TInput, TOutput>(FSharpFunc<TState, string> stateStr, Cyvenia.Analysis.Automata.AutomatonExpl<TInput, TOutput, TState> auto)
    {
        FSharpFunc<string, Unit> arg00 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("%s\n"));
        FSharpFunc<StreamWriter, Unit> arg10 = new AutomatonDotWriter<TState, TInput, TOutput>(stateStr, auto);
        arg00.Invoke(Core.Graphs.getSvgGraph("/usr/bin/dot", arg10));
    }

    /// <summary>
    /// Same flow as PrintAutomatonSvg, but for a symbolic automaton, whose DOT text is written by
    /// SymbolicAutomatonWriter.
    /// </summary>
    internal static void PrintSymbolicAutomatonSvg(AutomatonSymb auto)
    {
        FSharpFunc<string, Unit> arg00 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("%s\n"));
        FSharpFunc<StreamWriter, Unit> arg10 = new SymbolicAutomatonWriter(auto);
        arg00.Invoke(Core.Graphs.getSvgGraph("/usr/bin/dot", arg10));
    }

    /// <summary>
    /// States are labelled as "S" followed by their invariant-culture text, so 4 becomes "S4".
    /// </summary>
    internal static FSharpFunc<T, string> GetStateFormatter<T>() => 
        PrefixedStateLabeler<T>.Instance;

    /// <summary>
    /// Builds one transition label from the string lists stored for tr; the map lookup throws
    /// KeyNotFoundException when tr is not a key of assocTable. Each list becomes an array, null
    /// entries become "", and the array's pieces are joined with no separator; the resulting
    /// strings are then joined with commas. Example: {["a";"b"]; ["c"]} gives "ab,c". The lists
    /// ["a";"b"] and ["ab"] both give "ab" and, being in a string set, merge into one entry.
    /// </summary>
    internal static string FormatTransitionLabels(FSharpMap<FSharpSet<Tuple<int, int>>, FSharpSet<FSharpList<string>>> assocTable, FSharpSet<Tuple<int, int>> tr)
    {
        var tag1 = SetModule.Map<FSharpList<string>, string[]>(StringListToArray.Instance, assocTable[tr]);
        var tag2 = SetModule.Map<string[], string[]>(NullToEmptyStringArray.Instance, tag1);
        var arg00 = SetModule.Map<string[], string>(StringArrayJoiner.Instance, tag2);
        return String.Join(",", arg00);
    }

    /// <summary>
    /// Collects the distinct first components of the pairs and passes them to
    /// BDD.WriteBddList2DotFile in ascending order, with both flags false. Example: {(3,1), (3,2),
    /// (5,1)} yields [3; 5]. An empty set yields an empty list.
    /// </summary>
    internal static void WriteTransitionBddDot(FSharpSet<Tuple<int, int>> allTrans, TextWriter oStr)
    {
        FSharpSet<int> arg00 = SetModule.Map<Tuple<int, int>, int>(PairFirstSelector.Instance, allTrans);
        BDD.WriteBddList2DotFile(false, false, SetModule.ToList(arg00), oStr);
    }

    /// <summary>
    /// Splits nested disjunctions (tag 4, BoolDisj) into a left-to-right list, as FlattenDisjuncts
    /// does; any other expression becomes a single-element list.
    /// </summary>
    internal static FSharpList<BoolExpr> CollectDisjuncts(BoolExpr e)
    {
        if (e.Tag == 4)
        {
            var tag = (BoolExpr.BoolDisj)( e ) ;
            var e2 = tag.item2;
            var e1 = tag.item1;
            return ListModule.Append<BoolExpr>(CollectDisjuncts(e1), CollectDisjuncts(e2));
        }
        return FSharpList<BoolExpr>.Cons(e, FSharpList<BoolExpr>.Empty);
    }

    /// <summary>
    /// Reads a conjunction of literals as (id, polarity) pairs. A variable with a basic name gives
    /// (id, true), its negation gives (id, false), and a conjunction appends both sides in order.
    /// Example: with basic ids 1 and 2, x1 ∧ ¬x2 gives [(1,true); (2,false)]. Anything else
    /// contributes an empty list without error, so such a subterm just drops out. This covers a
    /// disjunction, a double negation, or a variable whose name is not a BasicName. Repeated
    /// literals are kept.
    /// </summary>
    internal static FSharpList<Tuple<int, bool>> ExtractLiterals(BoolExpr mt)
    {
        int Tag = mt.Tag;
        switch (Tag)
        {
            // Tag 0 is the BoolVar case; only BasicName variables (name tag 0) carry an int id.
            case 0:
                {
                    var boolVar = ( BoolExpr.BoolVar )( mt ) ;
                    if (boolVar.item.Tag == 0)
                    {
                        var id = ((QName.BasicName)boolVar.item).item;
                        return FSharpList<Tuple<int, bool>>.Cons(Tuple.Create<int, bool>(id, true), FSharpList<Tuple<int, bool>>.Empty);
                    }
                    break;
                }
            // Tag 2 is a negation. Only a negated BoolVar with a basic name is accepted, and the
            // inner cast relies on tag 0 being BoolVar, as in case 0.
            case 2:
                {
                    var boolNeg = ( BoolExpr.BoolNeg )( mt ) ;
                    if (boolNeg.item.Tag == 0)
                    {
                        var boolVar = ( BoolExpr.BoolVar )( boolNeg.item ) ;
                        if (boolVar.item.Tag == 0)
                        {
                            var id = ((QName.BasicName)boolVar.item).item;
                            return FSharpList<Tuple<int, bool>>.Cons(Tuple.Create<int, bool>(id, false), FSharpList<Tuple<int, bool>>.Empty);
                        }
                    }
                    break;
                }
            // A conjunction recurses on both sides, so a chain of any depth is flattened in
            // written order.
            case 3:
                {
                    var conj = ( BoolExpr.BoolConj )( mt ) ;
                    var mt2 = conj.item2;
                    var mt1 = conj.item1;
                    return ListModule.Append<Tuple<int, bool>>(ExtractLiterals(mt1), ExtractLiterals(mt2));
                }
        }
        // Reached by every case that did not return, including both break paths above.
        return FSharpList<Tuple<int, bool>>.Empty;
    }

    /// <summary>
    /// Reads five keys, and each must be present: Get returns null for a missing key, so Trim
    /// throws before anything is printed. The input and state variable lists are split on commas or
    /// semicolons, but only the outer whitespace is trimmed. So "x, y" yields the names "x" and "
    /// y", and an empty field yields one empty name. All three formulas are parsed before any
    /// output; then the heading and the SVG are written to Console.Out.
    /// </summary>
    public static void SymbolicAutomataTool(NameValueCollection qscoll)
    {
        string a = qscoll.Get("InputVariables").Trim();
        string b = qscoll.Get("StateVariables").Trim();
        string c = qscoll.Get("InitStates").Trim();
        string d = qscoll.Get("AcptStates").Trim();
        string e = qscoll.Get("TransRel").Trim();
        // Converting to F# sets drops repeated names, so "x;x" gives one input variable.
        FSharpSet<string> arg00 = SetModule.OfArray<string>(a.Split(new char[] { ',', ';' }));
        FSharpSet<string> arg01 = SetModule.OfArray<string>(b.Split(new char[] { ',', ';' }));
        // Input variables become BoolVar expressions over the ids from Names.InsertName, while
        // state variables stay plain ids.
        FSharpSet<BoolExpr> arg10 = SetModule.Map<string, BoolExpr>(StringToBoolVarConverter.Instance, arg00);
        IEnumerable<BoolExpr> Empty = FSharpList<BoolExpr>.Empty;
        FSharpSet<int> arg30 = SetModule.Map<string, int>(StringToIdConverter.Instance, arg01);
        // The three formulas are parsed in the order initial, transition, accepting; each result
        // fills its own constructor slot below.
        BoolExpr arg50 = Compiler.ParsePropLogicExpr(c);
        BoolExpr arg60 = Compiler.ParsePropLogicExpr(e);
        IEnumerable<BoolExpr> arg70 = FSharpList<BoolExpr>.Empty;
        BoolExpr arg80 = Compiler.ParsePropLogicExpr(d);
        // Arguments in order: input variables, an empty set, state ids, initial formula,
        // transition formula, another empty set, accepting formula, and AcceptanceType.F.
        AutomatonSymb autoSym = new AutomatonSymb(arg10, new FSharpSet<BoolExpr>(Empty), arg30, arg50, arg60, new FSharpSet<BoolExpr>(arg70), arg80, AcceptanceType.F);
        // The heading is written before getSvgGraph runs, so it is already on Console.Out when the
        // graph is produced.
        PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h2>Given Automaton</h2>\n"));
        FSharpFunc<StreamWriter, Unit> arg10_2 = new SymbolicAutomatonStreamWriter(autoSym);
        string graph = Core.Graphs.getSvgGraph("/usr/bin/dot", arg10_2);
        // The "%s\n" format yields a curried writer, which is then applied to the SVG text.
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("%s\n")).Invoke(graph);
    }

    /// <summary>
    /// Formats a state value with the invariant culture. IFormattable values use ToString(null,
    /// InvariantCulture), so 1.5 prints "1.5" even under a culture with a decimal comma. Other
    /// values use ToString, and a null value or a null result becomes "".
    /// </summary>
    [Serializable]
    internal sealed class StateFormatter<state> : FSharpFunc<state, string>
    {
        [DebuggerNonUserCode]
        internal StateFormatter()
        {
        }

        public override string Invoke(state value) => 
            value is IFormattable formattable 
            ? formattable.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) ?? "" 
            : value == null ? "" : value.ToString() ?? "";

        /// <summary>
        /// Shared instance; the formatter holds no state.
        /// </summary>
        internal static readonly StateFormatter<state> Instance = new();
    }

    /// <summary>
    /// Same formatting rules as StateFormatter, applied to input symbols.
    /// </summary>
    [Serializable]
    internal sealed class InputFormatter<input> : FSharpFunc<input, string>
    {
        [DebuggerNonUserCode]
        internal InputFormatter()
        {
        }

        public override string Invoke(input value)  => 
            value is IFormattable formattable
            ? formattable.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) ?? "" 
            : value == null ? "" : value.ToString() ?? "";

        internal static readonly InputFormatter<input> Instance = new();
    }

    /// <summary>
    /// Same formatting rules as StateFormatter, applied to output symbols.
    /// </summary>
    [Serializable]
    internal sealed class OutputFormatter<output> : FSharpFunc<output, string>
    {
        [DebuggerNonUserCode]
        internal OutputFormatter()
        {
        }

        public override string Invoke(output value) =>
            value is IFormattable formattable
             ? formattable.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) ?? "" 
             : value == null ? "" : value.ToString() ?? "";

        internal static readonly OutputFormatter<output> Instance = new();
    }

    /// <summary>
    /// Formats ints in the invariant culture, so the digits and the minus sign do not depend on the
    /// current culture.
    /// </summary>
    [Serializable]
    internal sealed class IntFormatter : FSharpFunc<int, string>
    {
        [DebuggerNonUserCode]
        internal IntFormatter()
        {
        }

        public override string Invoke(int i) => 
            i.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture);

        internal static readonly IntFormatter Instance = new IntFormatter();
    }

    /// <summary>
    /// Formats an (id, flag) pair with the flag as a digit: (5, true) gives "(5,1)" and (5, false)
    /// gives "(5,0)".
    /// </summary>
    [Serializable]
    internal sealed class IntBoolPairFormatter : FSharpFunc<Tuple<int, bool>, string>
    {
        [DebuggerNonUserCode]
        internal IntBoolPairFormatter()
        {
        }

        public override string Invoke(Tuple<int, bool> tupledArg)
        {
            int num = tupledArg.Item1;
            bool flag = tupledArg.Item2;
            string id = num.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture);
            // The closing parenthesis is part of this piece, so the result is "(" + id + str.
            string str = !flag ? ",0)" : ",1)";
            return $"({id}{str}";
        }

        internal static readonly IntBoolPairFormatter Instance = new();
    }

    /// <summary>
    /// Generic form of the invariant-culture formatting; FormatSet uses it for every element.
    /// </summary>
    [Serializable]
    internal sealed class GenericFormatter<T> : FSharpFunc<T, string>
    {
        [DebuggerNonUserCode]
        internal GenericFormatter()
        {
        }

        public override string Invoke(T value)  => 
            value is IFormattable formattable
             ? formattable.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) ?? "" 
             : value == null ? "" : value.ToString() ?? "";

        internal static readonly GenericFormatter<T> Instance = new();
    }

    /// <summary>
    /// F# type function whose Specialize&lt;T&gt; builds a SetFormatter&lt;T&gt; for any element
    /// type, so one value can serve many set types.
    /// </summary>
    [Serializable]
    internal sealed class SetFormatterFactory : FSharpTypeFunc
    {
        [DebuggerNonUserCode]
        internal SetFormatterFactory()
        {
        }

        [DebuggerNonUserCode]
        public override object Specialize<T>() => 
            new SetFormatter<T>(this);

        internal static readonly SetFormatterFactory Instance = new();
    }

    /// <summary>
    /// Formats an FSharpSet&lt;T&gt; through FormatSet, so the same ordinal sorting and merging of
    /// element strings applies.
    /// </summary>
    [Serializable]
    internal sealed class SetFormatter<T> : FSharpFunc<FSharpSet<T>, string>
    {
        /// <summary>
        /// Holds the factory that created this instance; Invoke does not read it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public SetFormatterFactory innerFactory;

        [DebuggerNonUserCode]
        internal SetFormatter(SetFormatterFactory factory) => 
            innerFactory = factory;

        public override string Invoke(FSharpSet<T> s) => 
            FormatSet<T>(s);
    }

    /// <summary>
    /// Formats a pair of sets as two FormatSet results separated by the two characters "\l", the
    /// Graphviz escape that ends a left-justified line. Example: ({1,2}, {3}) gives "{1,2}\l{3}".
    /// </summary>
    [Serializable]
    internal sealed class SetPairFormatter<TFirst, TSecond> : FSharpFunc<Tuple<FSharpSet<TFirst>, FSharpSet<TSecond>>, string>
    {
        [DebuggerNonUserCode]
        internal SetPairFormatter()
        {
        }

        public override string Invoke(Tuple<FSharpSet<TFirst>, FSharpSet<TSecond>> tupledArg)
        {
            FSharpSet<TFirst> set1 = tupledArg.Item1;
            FSharpSet<TSecond> set2 = tupledArg.Item2;
            return FormatSet<TFirst>(set1) + "\\l" + FormatSet<TSecond>(set2);
        }

        internal static readonly SetPairFormatter<TFirst, TSecond> Instance = new ();
    }

    /// <summary>
    /// Like SetPairFormatter, but for sets of (int, bool) pairs, formatting each element with the
    /// supplied stateIntBoolStr. Example: with IntBoolPairFormatter, ({(1,true)}, {}) gives
    /// "{(1,1)}\l{}". The mapped strings go into F# string sets, so they appear in ordinal string
    /// order and identical strings merge.
    /// </summary>
    [Serializable]
    internal sealed class IntBoolSetPairFormatter : FSharpFunc<Tuple<FSharpSet<Tuple<int, bool>>, FSharpSet<Tuple<int, bool>>>, string>
    {
        /// <summary>
        /// Element formatter applied to both sets; set once by the constructor.
        /// </summary>
        public FSharpFunc<Tuple<int, bool>, string> stateIntBoolStr;

        [DebuggerNonUserCode]
        internal IntBoolSetPairFormatter(FSharpFunc<Tuple<int, bool>, string> stateIntBoolStr) => 
            this.stateIntBoolStr = stateIntBoolStr;

        public override string Invoke(Tuple<FSharpSet<Tuple<int, bool>>, FSharpSet<Tuple<int, bool>>> tupledArg)
        {
            FSharpSet<Tuple<int, bool>> set1 = tupledArg.Item1;
            FSharpSet<Tuple<int, bool>> set2 = tupledArg.Item2;
            return 
                $"{{{String.Join(",", SetModule.Map<Tuple<int, bool>, string>(stateIntBoolStr, set1))}}}\\l{{{String.Join(",", SetModule.Map<Tuple<int, bool>, string>(stateIntBoolStr, set2))}}}";
        }
    }

    /// <summary>
    /// Formats an input with an optional output as "input/output", or as just "input" when the
    /// output is None. F# represents None as null, and the null test relies on that. Examples:
    /// ("a", Some 3) gives "a/3", ("a", None) gives "a", and Some of a null output gives "a/".
    /// </summary>
    [Serializable]
    internal sealed class OptionPairFormatter<TInput, TOutput> : FSharpFunc<Tuple<TInput, FSharpOption<TOutput>>, string>
    {
        [DebuggerNonUserCode]
        internal OptionPairFormatter()
        {
        }

        public override string Invoke(Tuple<TInput, FSharpOption<TOutput>> tupledArg)
        {
            TInput input = tupledArg.Item1;
            FSharpOption<TOutput> fsharpOption = tupledArg.Item2;
            // Non-null means Some, so reading Value here cannot fail.
            if (fsharpOption != null)
            {
                TOutput obj = fsharpOption.Value;
                string str1 = input is IFormattable wc
                    ? wc.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) ?? ""
                    : input == null ? "" : input.ToString() ?? "";
                string str3 = "/";
                string str4 = obj is IFormattable wc1
                    ? wc1.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) ?? ""
                    : obj == null ? "" : obj.ToString() ?? "";
                return str1 + str3 + str4;
            }

            string str6 = input is IFormattable wc2
                ? wc2.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) ?? ""
                : input == null ? "" : input.ToString() ?? "";
            return str6;
        }

        internal static readonly OptionPairFormatter<TInput, TOutput> Instance = new ();
    }

    /// <summary>
    /// Captures an explicit automaton and its state formatter. When getSvgGraph invokes it with a
    /// writer, it emits the DOT text through AutoExpl2Dot, with the first flag set to true and
    /// OptionPairFormatter for the input/output labels.
    /// </summary>
    [Serializable]
    internal sealed class AutomatonDotWriter<TState, TInput, TOutput> : FSharpFunc<StreamWriter, Unit>
    {
        public FSharpFunc<TState, string> stateStr;
        public Cyvenia.Analysis.Automata.AutomatonExpl<TInput, TOutput, TState> auto;

        [DebuggerNonUserCode]
        internal AutomatonDotWriter(FSharpFunc<TState, string> stateStr, Cyvenia.Analysis.Automata.AutomatonExpl<TInput, TOutput, TState> auto)
        {
            this.stateStr = stateStr;
            this.auto = auto;
        }

        public override Unit Invoke(StreamWriter arg00)
        {
            Cyvenia.Analysis.Automata.AutoExpl2Dot<TState, TInput, TOutput>(true, arg00, stateStr, GetOptionPairFormatter<TInput, TOutput>(), auto);
            // F# unit is null at runtime, so returning null gives the unit value.
            return null;
        }
    }

    /// <summary>
    /// Captures a symbolic automaton and writes its DOT text with AutoSymb2Dot when invoked;
    /// PrintSymbolicAutomatonSvg hands it to getSvgGraph.
    /// </summary>
    [Serializable]
    internal sealed class SymbolicAutomatonWriter : FSharpFunc<StreamWriter, Unit>
    {
        public AutomatonSymb auto;

        [DebuggerNonUserCode]
        internal SymbolicAutomatonWriter(AutomatonSymb auto) => 
            this.auto = auto;

        public override Unit Invoke(StreamWriter arg00)
        {
            Cyvenia.Analysis.Automata.AutoSymb2Dot(arg00, auto);
            return null;
        }
    }

    /// <summary>
    /// Wraps a string action and forwards each call to it unchanged; it is the second stage
    /// returned by IntStringActionCurry.
    /// </summary>
    [Serializable]
    internal sealed class StringActionBinder : FSharpFunc<string, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> innerAction;

        [DebuggerNonUserCode]
        internal StringActionBinder(FSharpFunc<string, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(string arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Curried (int, string) action. Applying the int runs innerCurry on it and wraps the resulting
    /// string action, so Invoke(n).Invoke(s) has the same effect as innerCurry.Invoke(n).Invoke(s).
    /// </summary>
    [Serializable]
    internal sealed class IntStringActionCurry : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal IntStringActionCurry(FSharpFunc<int, FSharpFunc<string, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<string, Unit> Invoke(int arg10)
        {
            FSharpFunc<string, Unit> action = innerCurry.Invoke(arg10);
            return new StringActionBinder(action);
        }
    }

    /// <summary>
    /// Forwards a string to innerAction; second stage of StringStringActionCurry.
    /// </summary>
    [Serializable]
    internal sealed class StringActionInvoker : FSharpFunc<string, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> innerAction;

        [DebuggerNonUserCode]
        internal StringActionInvoker(FSharpFunc<string, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(string arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Curried (string, string) action: it applies innerCurry to the first string and wraps the
    /// result in StringActionInvoker for the second.
    /// </summary>
    [Serializable]
    internal sealed class StringStringActionCurry : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal StringStringActionCurry(FSharpFunc<string, FSharpFunc<string, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<string, Unit> Invoke(string arg10)
        {
            FSharpFunc<string, Unit> action = innerCurry.Invoke(arg10);
            return new StringActionInvoker(action);
        }
    }

    /// <summary>
    /// Forwards a string to innerAction; second stage of StringPairActionCurry.
    /// </summary>
    [Serializable]
    internal sealed class StringActionRelay : FSharpFunc<string, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> innerAction;

        [DebuggerNonUserCode]
        internal StringActionRelay(FSharpFunc<string, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(string arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Same shape as StringStringActionCurry, but wraps its second stage in StringActionRelay.
    /// </summary>
    [Serializable]
    internal sealed class StringPairActionCurry : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal StringPairActionCurry(FSharpFunc<string, FSharpFunc<string, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<string, Unit> Invoke(string arg10)
        {
            FSharpFunc<string, Unit> action = innerCurry.Invoke(arg10);
            return new StringActionRelay(action);
        }
    }

    /// <summary>
    /// Forwards a string to innerAction; second stage of IntCurryBinderA.
    /// </summary>
    [Serializable]
    internal sealed class StringActionRelayTwo : FSharpFunc<string, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> innerAction;

        [DebuggerNonUserCode]
        internal StringActionRelayTwo(FSharpFunc<string, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(string arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Curried (int, string) action that applies innerCurry to the int and wraps the result in
    /// StringActionRelayTwo.
    /// </summary>
    [Serializable]
    internal sealed class IntCurryBinderA : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal IntCurryBinderA(FSharpFunc<int, FSharpFunc<string, Unit>> innerCurry)  => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<string, Unit> Invoke(int arg10)
        {
            FSharpFunc<string, Unit> action = innerCurry.Invoke(arg10);
            return new StringActionRelayTwo(action);
        }
    }

    /// <summary>
    /// Forwards a string to innerAction; second stage of IntCurryBinderB.
    /// </summary>
    [Serializable]
    internal sealed class StringActionRelayThree : FSharpFunc<string, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> innerAction;

        [DebuggerNonUserCode]
        internal StringActionRelayThree(FSharpFunc<string, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(string arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Curried (int, string) action whose second stage is StringActionRelayThree.
    /// </summary>
    [Serializable]
    internal sealed class IntCurryBinderB : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal IntCurryBinderB(FSharpFunc<int, FSharpFunc<string, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<string, Unit> Invoke(int arg10)
        {
            FSharpFunc<string, Unit> action = innerCurry.Invoke(arg10);
            return new StringActionRelayThree(action);
        }
    }

    /// <summary>
    /// Forwards a string to innerAction; second stage of IntCurryBinderC.
    /// </summary>
    [Serializable]
    internal sealed class StringActionRelayFour : FSharpFunc<string, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> innerAction;

        [DebuggerNonUserCode]
        internal StringActionRelayFour(FSharpFunc<string, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(string arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Curried (int, string) action whose second stage is StringActionRelayFour.
    /// </summary>
    [Serializable]
    internal sealed class IntCurryBinderC : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal IntCurryBinderC(FSharpFunc<int, FSharpFunc<string, Unit>> innerCurry)  => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<string, Unit> Invoke(int arg10)
        {
            FSharpFunc<string, Unit> action = this.innerCurry.Invoke(arg10);
            return new StringActionRelayFour(action);
        }
    }

    /// <summary>
    /// Predicate over four-item tuples that is true only when Item1 equals expectedId and Item2
    /// equals expectedText by ordinal comparison; Item3 and Item4 are ignored. Example: with (3,
    /// "p"), the tuple (3, "p", None, 9) matches while (3, "P", None, 9) does not. Two null texts
    /// compare equal.
    /// </summary>
    [Serializable]
    internal sealed class TupleIdNameMatcher : FSharpFunc<Tuple<int, string, FSharpOption<string>, int>, bool>
    {
        public int expectedId;

        public string expectedText;

        [DebuggerNonUserCode]
        internal TupleIdNameMatcher(int expectedId, string expectedText)
        {
            this.expectedId = expectedId;

            this.expectedText = expectedText;
        }

        public override bool Invoke(Tuple<int, string, FSharpOption<string>, int> tupledArg)
        {
            int num1 = tupledArg.Item1;
            string str = tupledArg.Item2;
            // The id is compared first, so the string comparison runs only when the id matches.
            if (this.expectedId == num1)
            {
                return string.Equals(str, expectedText);
            }

            return false;
        }
    }

    /// <summary>
    /// Forwards a call to innerFunction and returns its string; last stage of the
    /// IntIntStringFunctionCurry chain.
    /// </summary>
    [Serializable]
    internal sealed class StringFunctionRelay : FSharpFunc<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> innerFunction;

        [DebuggerNonUserCode]
        internal StringFunctionRelay(FSharpFunc<string, string> innerFunction) => 
            this.innerFunction = innerFunction;

        public override string Invoke(string arg30) => 
            innerFunction.Invoke(arg30);
    }

    /// <summary>
    /// Takes the second int of the curried chain and wraps the resulting string function in
    /// StringFunctionRelay.
    /// </summary>
    [Serializable]
    internal sealed class IntStringFunctionBinder : FSharpFunc<int, FSharpFunc<string, string>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, string>> innerCurry;

        [DebuggerNonUserCode]
        internal IntStringFunctionBinder(FSharpFunc<int, FSharpFunc<string, string>> innerCurry)  => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<string, string> Invoke(int arg20)
        {
            FSharpFunc<string, string> function = innerCurry.Invoke(arg20);
            return new StringFunctionRelay(function);
        }
    }

    /// <summary>
    /// Curried (int, int, string) -&gt; string function: each Invoke applies innerCurry to one more
    /// argument. So Invoke(a).Invoke(b).Invoke(s) returns innerCurry.Invoke(a).Invoke(b).Invoke(s).
    /// </summary>
    [Serializable]
    internal sealed class IntIntStringFunctionCurry : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>> innerCurry;

        [DebuggerNonUserCode]
        internal IntIntStringFunctionCurry(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<int, FSharpFunc<string, string>> Invoke(int arg10)
        {
            FSharpFunc<int, FSharpFunc<string, string>> curry = innerCurry.Invoke(arg10);
            return new IntStringFunctionBinder(curry);
        }
    }

    /// <summary>
    /// Captures two lists of variable-to-bool maps and, when invoked with a writer, passes them to
    /// Witness2DotFile as the init path and the cycle path, in that order.
    /// </summary>
    [Serializable]
    internal sealed class WitnessDotWriter : FSharpFunc<StreamWriter, Unit>
    {
        public FSharpList<FSharpMap<BoolExpr, bool>> initPath;

        public FSharpList<FSharpMap<BoolExpr, bool>> cyclePath;

        [DebuggerNonUserCode]
        internal WitnessDotWriter(FSharpList<FSharpMap<BoolExpr, bool>> initPath, FSharpList<FSharpMap<BoolExpr, bool>> cyclePath)
        {
            this.initPath = initPath;

            this.cyclePath = cyclePath;
        }

        public override Unit Invoke(StreamWriter arg00)
        {
            Cyvenia.Analysis.Automata.Witness2DotFile(initPath, cyclePath, arg00);
            return null;
        }
    }

    /// <summary>
    /// Writes a Kripke structure as DOT through Kripke2Dot, passing the string "S", the same text
    /// that PrefixedStateLabeler prepends to state values.
    /// </summary>
    [Serializable]
    internal sealed class KripkeDotWriter : FSharpFunc<StreamWriter, Unit>
    {
        public KripkeStructures.KripkeStructureExpl kripkeStructure;

        [DebuggerNonUserCode]
        internal KripkeDotWriter(KripkeStructures.KripkeStructureExpl kripkeStructure) => 
            this.kripkeStructure = kripkeStructure;

        public override Unit Invoke(StreamWriter arg00)
        {
            KripkeStructures.Kripke2Dot(arg00, "S", kripkeStructure);
            return null;
        }
    }

    /// <summary>
    /// Labels a value as "S" followed by its invariant-culture text: 7 gives "S7", and a null value
    /// gives just "S".
    /// </summary>
    [Serializable]
    internal sealed class PrefixedStateLabeler<T> : FSharpFunc<T, string>
    {
        [DebuggerNonUserCode]
        internal PrefixedStateLabeler()
        {
        }

        public override string Invoke(T i) => 
            "S" + (i is IFormattable formattable
                ? formattable.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture) ?? "" 
                : i == null ? "" : i.ToString() ?? "");

        internal static readonly PrefixedStateLabeler<T> Instance = new ();
    }

    /// <summary>
    /// True when both ends of a pair are in goodStates: with {1, 2}, (1, 2) is true and (1, 3) is
    /// false. The second lookup runs only when the first element is present.
    /// </summary>
    [Serializable]
    internal sealed class GoodStatePairPredicate : FSharpFunc<Tuple<int, int>, bool>
    {
        public FSharpSet<int> goodStates;

        [DebuggerNonUserCode]
        internal GoodStatePairPredicate(FSharpSet<int> goodStates) => 
            this.goodStates = goodStates;

        public override bool Invoke(Tuple<int, int> tupledArg)
        {
            int num1 = tupledArg.Item1;
            int num2 = tupledArg.Item2;
            if (SetModule.Contains<int>(num1, goodStates))
            {
                return SetModule.Contains<int>(num2, goodStates);
            }

            return false;
        }
    }

    /// <summary>
    /// Same as KripkeDotWriter, but for the reduced structure given to its constructor.
    /// </summary>
    [Serializable]
    internal sealed class ReducedKripkeDotWriter : FSharpFunc<StreamWriter, Unit>
    {
        public KripkeStructures.KripkeStructureExpl reducedKripke;

        [DebuggerNonUserCode]
        internal ReducedKripkeDotWriter(KripkeStructures.KripkeStructureExpl reducedKripke) => 
            this.reducedKripke = reducedKripke;

        public override Unit Invoke(StreamWriter arg00)
        {
            KripkeStructures.Kripke2Dot(arg00, "S", reducedKripke);
            return null;
        }
    }

    /// <summary>
    /// Recovers the int id from a BoolVar with a basic name, reversing IntToBoolVarConverter:
    /// wrapping 5 and converting back gives 5. Any other expression, including a negated variable,
    /// throws TeachingToolFailure.
    /// </summary>
    [Serializable]
    internal sealed class BoolVarToIdConverter : FSharpFunc<BoolExpr, int>
    {
        [DebuggerNonUserCode]
        internal BoolVarToIdConverter()
        {
        }

        public override int Invoke(BoolExpr bv)
        {
            if (bv.Tag == 0)
            {
                var tag = ( BoolExpr.BoolVar )( bv ) ;
                if (tag.item.Tag == 0)
                {
                    var id = ((QName.BasicName)tag.item).item;
                    return id;
                }
            }

            throw new Cyvenia.Core.Global.TeachingToolFailure("xx");
        }

        internal static readonly BoolVarToIdConverter Instance = new ();
    }

    /// <summary>
    /// Copies an F# list into an array in list order; FormatTransitionLabels maps it over each
    /// stored label list.
    /// </summary>
    [Serializable]
    internal sealed class StringListToArray : FSharpFunc<FSharpList<string>, string[]>
    {
        [DebuggerNonUserCode]
        internal StringListToArray()
        {
        }

        public override string[] Invoke(FSharpList<string> list) => 
            ArrayModule.OfList<string>(list);

        internal static readonly StringListToArray Instance = new ();
    }

    /// <summary>
    /// Returns a new array with nulls replaced by "", leaving the input unchanged: ["a", null]
    /// gives ["a", ""]. A null array throws ArgumentNullException instead of producing an empty
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class NullToEmptyStringArray : FSharpFunc<string[], string[]>
    {
        [DebuggerNonUserCode]
        internal NullToEmptyStringArray()
        {
        }

        public override string[] Invoke(string[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            string[] strArray = new string[array.Length];
            for (int index = 0; index < strArray.Length; ++index)
            {
                strArray[index] = array[index] ?? "";
            }

            return strArray;
        }

        internal static readonly NullToEmptyStringArray Instance = new ();
    }

    /// <summary>
    /// Concatenates the pieces with no separator: ["a","b"] gives "ab", and an empty array gives
    /// "".
    /// </summary>
    [Serializable]
    internal sealed class StringArrayJoiner : FSharpFunc<string[], string>
    {
        [DebuggerNonUserCode]
        internal StringArrayJoiner()
        {
        }

        public override string Invoke(string[] w) => 
            string.Join("", w);

        internal static readonly StringArrayJoiner Instance = new ();
    }

    /// <summary>
    /// Forwards an int to innerAction; second stage of IntIntActionCurry.
    /// </summary>
    [Serializable]
    internal sealed class IntActionRelay : FSharpFunc<int, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, Unit> innerAction;

        [DebuggerNonUserCode]
        internal IntActionRelay(FSharpFunc<int, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(int arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Curried (int, int) action: it applies innerCurry to the first int and wraps the resulting
    /// action in IntActionRelay.
    /// </summary>
    [Serializable]
    internal sealed class IntIntActionCurry : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal IntIntActionCurry(FSharpFunc<int, FSharpFunc<int, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<int, Unit> Invoke(int arg10)
        {
            FSharpFunc<int, Unit> action = innerCurry.Invoke(arg10);
            return new IntActionRelay(action);
        }
    }

    /// <summary>
    /// Forwards an int to innerAction; last stage of the IntIntIntActionCurry chain.
    /// </summary>
    [Serializable]
    internal sealed class IntActionRelayTwo : FSharpFunc<int, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, Unit> innerAction;

        [DebuggerNonUserCode]
        internal IntActionRelayTwo(FSharpFunc<int, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(int arg30) => 
            innerAction.Invoke(arg30);
    }

    /// <summary>
    /// Middle stage of IntIntIntActionCurry: it applies innerCurry to the second int and wraps the
    /// result in IntActionRelayTwo.
    /// </summary>
    [Serializable]
    internal sealed class IntIntActionCurryTwo : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal IntIntActionCurryTwo(FSharpFunc<int, FSharpFunc<int, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<int, Unit> Invoke(int arg20)
        {
            FSharpFunc<int, Unit> action = innerCurry.Invoke(arg20);
            return new IntActionRelayTwo(action);
        }
    }

    /// <summary>
    /// Curried action of three ints. Invoke(a).Invoke(b).Invoke(c) has the effect of innerCurry
    /// applied to a, b and c in turn.
    /// </summary>
    [Serializable]
    internal sealed class IntIntIntActionCurry : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> innerCurry;

        [DebuggerNonUserCode]
        internal IntIntIntActionCurry(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int arg10)
        {
            FSharpFunc<int, FSharpFunc<int, Unit>> curry = innerCurry.Invoke(arg10);
            return new IntIntActionCurryTwo(curry);
        }
    }

    /// <summary>
    /// Projection that WriteTransitionBddDot uses to keep the first int of each pair.
    /// </summary>
    [Serializable]
    internal sealed class PairFirstSelector : FSharpFunc<Tuple<int, int>, int>
    {
        [DebuggerNonUserCode]
        internal PairFirstSelector()
        {
        }

        public override int Invoke(Tuple<int, int> tupledArg) => 
            tupledArg.Item1;

        internal static readonly PairFirstSelector Instance = new ();
    }

    /// <summary>
    /// Captures a set of int pairs and, when invoked with a writer, hands them to
    /// WriteTransitionBddDot, so only their distinct first components reach the DOT output.
    /// </summary>
    [Serializable]
    internal sealed class TransitionDotWriter : FSharpFunc<StreamWriter, Unit>
    {
        public FSharpSet<Tuple<int, int>> allTrans;

        [DebuggerNonUserCode]
        internal TransitionDotWriter(FSharpSet<Tuple<int, int>> allTrans) => 
            this.allTrans = allTrans;

        public override Unit Invoke(StreamWriter arg00)
        {
            WriteTransitionBddDot(allTrans, arg00);
            return (Unit)null;
        }
    }

    /// <summary>
    /// Forwards a BoolExpr to innerAction; second stage of QNameBoolExprActionCurry.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionRelay : FSharpFunc<BoolExpr, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, Unit> innerAction;

        [DebuggerNonUserCode]
        internal BoolExprActionRelay(FSharpFunc<BoolExpr, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(BoolExpr arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Curried (QName, BoolExpr) action: it applies innerCurry to the name and wraps the result in
    /// BoolExprActionRelay.
    /// </summary>
    [Serializable]
    internal sealed class QNameBoolExprActionCurry : FSharpFunc<QName, FSharpFunc<BoolExpr, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<QName, FSharpFunc<BoolExpr, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal QNameBoolExprActionCurry(FSharpFunc<QName, FSharpFunc<BoolExpr, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<BoolExpr, Unit> Invoke(QName arg10)
        {
            FSharpFunc<BoolExpr, Unit> action = innerCurry.Invoke(arg10);
            return new BoolExprActionRelay(action);
        }
    }

    /// <summary>
    /// Wraps an int as a variable with a basic name: 5 becomes BoolVar(BasicName 5), which
    /// BoolVarToIdConverter maps back to 5.
    /// </summary>
    [Serializable]
    internal sealed class IntToBoolVarConverter : FSharpFunc<int, BoolExpr>
    {
        [DebuggerNonUserCode]
        internal IntToBoolVarConverter()
        {
        }

        public override BoolExpr Invoke(int x) => 
            BoolExpr.NewBoolVar(QName.NewBasicName(x));

        internal static readonly IntToBoolVarConverter Instance = new ();
    }

    /// <summary>
    /// Forwards a BoolExpr to innerAction; second stage of BoolExprActionCurry.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionRelayTwo : FSharpFunc<BoolExpr, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, Unit> innerAction;

        [DebuggerNonUserCode]
        internal BoolExprActionRelayTwo(FSharpFunc<BoolExpr, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(BoolExpr arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Curried action on two BoolExpr values: applying the first runs innerCurry, and the result is
    /// wrapped so the second call is forwarded unchanged.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionCurry : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal BoolExprActionCurry(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr arg10)
        {
            FSharpFunc<BoolExpr, Unit> action = innerCurry.Invoke(arg10);
            return new BoolExprActionRelayTwo(action);
        }
    }

    /// <summary>
    /// Forwards a BoolExpr to innerAction; second stage of BoolExprActionCurryTwo.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionRelayThree : FSharpFunc<BoolExpr, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, Unit> innerAction;

        [DebuggerNonUserCode]
        internal BoolExprActionRelayThree(FSharpFunc<BoolExpr, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(BoolExpr arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Same shape as BoolExprActionCurry, with BoolExprActionRelayThree as the second stage.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionCurryTwo : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal BoolExprActionCurryTwo(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr arg10)
        {
            FSharpFunc<BoolExpr, Unit> action = innerCurry.Invoke(arg10);
            return new BoolExprActionRelayThree(action);
        }
    }

    /// <summary>
    /// Forwards a BoolExpr to innerAction; second stage of BoolExprActionCurryThree.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionRelayFour : FSharpFunc<BoolExpr, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, Unit> innerAction;

        [DebuggerNonUserCode]
        internal BoolExprActionRelayFour(FSharpFunc<BoolExpr, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(BoolExpr arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Same shape as BoolExprActionCurry, with BoolExprActionRelayFour as the second stage.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionCurryThree : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal BoolExprActionCurryThree(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr arg10)
        {
            FSharpFunc<BoolExpr, Unit> action = innerCurry.Invoke(arg10);
            return new BoolExprActionRelayFour(action);
        }
    }

    /// <summary>
    /// Forwards a BoolExpr to innerAction; second stage of BoolExprActionCurryFour.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionRelayFive : FSharpFunc<BoolExpr, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, Unit> innerAction;

        [DebuggerNonUserCode]
        internal BoolExprActionRelayFive(FSharpFunc<BoolExpr, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(BoolExpr arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Same shape as BoolExprActionCurry, with BoolExprActionRelayFive as the second stage.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionCurryFour : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal BoolExprActionCurryFour(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr arg10)
        {
            FSharpFunc<BoolExpr, Unit> action = innerCurry.Invoke(arg10);
            return new BoolExprActionRelayFive(action);
        }
    }

    /// <summary>
    /// Forwards a BoolExpr to innerAction; second stage of BoolExprActionCurryFive.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionRelaySix : FSharpFunc<BoolExpr, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, Unit> innerAction;

        [DebuggerNonUserCode]
        internal BoolExprActionRelaySix(FSharpFunc<BoolExpr, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(BoolExpr arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Same shape as BoolExprActionCurry, with BoolExprActionRelaySix as the second stage.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionCurryFive : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal BoolExprActionCurryFive(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr arg10)
        {
            FSharpFunc<BoolExpr, Unit> action = innerCurry.Invoke(arg10);
            return new BoolExprActionRelaySix(action);
        }
    }

    /// <summary>
    /// Forwards a BoolExpr to innerAction; second stage of BoolExprActionCurrySix.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionRelaySeven : FSharpFunc<BoolExpr, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, Unit> innerAction;

        [DebuggerNonUserCode]
        internal BoolExprActionRelaySeven(FSharpFunc<BoolExpr, Unit> innerAction) => 
            this.innerAction = innerAction;

        public override Unit Invoke(BoolExpr arg20) => 
            innerAction.Invoke(arg20);
    }

    /// <summary>
    /// Same shape as BoolExprActionCurry, with BoolExprActionRelaySeven as the second stage.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprActionCurrySix : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry;

        [DebuggerNonUserCode]
        internal BoolExprActionCurrySix(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> innerCurry) => 
            this.innerCurry = innerCurry;

        public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr arg10)
        {
            FSharpFunc<BoolExpr, Unit> action = innerCurry.Invoke(arg10);
            return new BoolExprActionRelaySeven(action);
        }
    }

    /// <summary>
    /// Turns a variable name into a BoolVar whose basic name is the int that Names.InsertName
    /// returns; SymbolicAutomataTool maps it over the input variable names.
    /// </summary>
    [Serializable]
    internal sealed class StringToBoolVarConverter : FSharpFunc<string, BoolExpr>
    {
        [DebuggerNonUserCode]
        internal StringToBoolVarConverter()
        {
        }

        public override BoolExpr Invoke(string x) => 
            BoolExpr.NewBoolVar(QName.NewBasicName(Names.InsertName(x)));

        internal static readonly StringToBoolVarConverter Instance = new ();
    }

    /// <summary>
    /// Returns the int that Names.InsertName gives for a name; SymbolicAutomataTool uses it for
    /// state variables, which stay bare ids rather than BoolVar expressions.
    /// </summary>
    [Serializable]
    internal sealed class StringToIdConverter : FSharpFunc<string, int>
    {
        [DebuggerNonUserCode]
        internal StringToIdConverter()
        {
        }

        public override int Invoke(string s) => 
            Names.InsertName(s);

        internal static readonly StringToIdConverter Instance = new ();
    }

    /// <summary>
    /// Captures the automaton built in SymbolicAutomataTool and writes it as DOT through
    /// AutoSymb2Dot when getSvgGraph invokes it, then returns null, the runtime unit value.
    /// </summary>
    [Serializable]
    internal sealed class SymbolicAutomatonStreamWriter : FSharpFunc<StreamWriter, Unit>
    {
        public AutomatonSymb autoSym;

        [DebuggerNonUserCode]
        internal SymbolicAutomatonStreamWriter(AutomatonSymb autoSym) => 
            this.autoSym = autoSym;

        public override Unit Invoke(StreamWriter arg00)
        {
            Cyvenia.Analysis.Automata.AutoSymb2Dot(arg00, autoSym);
            return (Unit)null;
        }
    }
}
