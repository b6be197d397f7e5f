/*
 * Parses text descriptions of data-flow nodes into NodeDPN values, whose rules pair input patterns
 * with output expression lists, and then transforms and relates those rules. ParseNode splits a
 * node into its name, type lists and rule lists, and each rule passes through ParseRule,
 * ParseInputPattern and the value parser, which sorts each atom into an absent marker, a constant
 * or a variable pattern value. Desynchronize rebuilds a node with every absent marker removed from
 * its input patterns. UnifyRules walks two rules' input patterns position by position, threading
 * one immutable substitution through UnifyPatterns, UnifyValueLists and UnifyValues, so a variable
 * bound at one input constrains the later ones. InputPatValue, InputPattern and NodeDPN implement
 * structural equality, hashing and ordering by hand with the F# generic comparers and CombineHash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Expr = Cyvenia.Core.Expressions.Expr;
using QType = Cyvenia.Core.Types.QType;
using Substitution = Microsoft.FSharp.Collections.FSharpMap<Cyvenia.Core.Expressions.Expr, Cyvenia.TeachingTools.DataflowDesynchronization.InputPatValue>;

namespace Cyvenia.TeachingTools
{
    public static partial class DataflowDesynchronization
    {
        /// <summary>
        /// Mixes a hash into a seed: seed shifted left by 6, plus seed shifted right by 2, plus
        /// hash, plus a fixed constant, with int overflow wrapping in the default unchecked
        /// context. The arguments are not symmetric, so callers folding several fields must keep
        /// the same order for equal values to hash alike. Example: seed 0 and hash 5 give
        /// -1640531527 + 5 = -1640531522.
        /// </summary>
        internal static int CombineHash(int seed, int hash)
        {
            return -1640531527 + (hash + ((seed << 6) + (seed >> 2)));
        }

        /// <summary>
        /// Turns any value into text for the formatters below. IFormattable values such as numbers
        /// are formatted with the invariant culture, so the output does not vary with the machine's
        /// locale, and null becomes an empty string.
        /// </summary>
        private static string AsString<T>(T value)
        {
            object boxed = value;
            // A null value fails this type test, so null falls through to the check below instead
            // of throwing.
            if (boxed is IFormattable formattable)
                return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            if (boxed == null)
                return "";
            return value.ToString() ?? "";
        }

        /// <summary>
        /// Orders nodes with F#'s default generic comparer; NodeDPN.CompareTo(NodeDPN) relies on
        /// it.
        /// </summary>
        internal static int CompareNodes(NodeDPN x, NodeDPN y)
        {
            return CompareNodesWithComparer(LanguagePrimitives.GenericComparer, x, y);
        }

        /// <summary>
        /// Lexicographic order over the fields: an ordinal name comparison first, then input types,
        /// output types, initial rules and rewrite rules, each compared structurally with comp. The
        /// first non-zero result decides, so two nodes that differ only in their rewrite rules are
        /// ordered by those rules alone.
        /// </summary>
        internal static int CompareNodesWithComparer(IComparer comp, NodeDPN x, NodeDPN y)
        {
            // Ordinal comparison keeps the order independent of culture and matches the
            // case-sensitive string.Equals used by Equals.
            int c = string.CompareOrdinal(x.nodeName, y.nodeName);
            if (c != 0)
                return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.inputTypes, y.inputTypes);
            if (c != 0)
                return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.outputTypes, y.outputTypes);
            if (c != 0)
                return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.initialRules, y.initialRules);
            if (c != 0)
                return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.rewriteRules, y.rewriteRules);
        }

        /// <summary>
        /// Returns the function that turns one pattern atom of type qty into a pattern value. The
        /// literal ⊡ marks an absent value, an atom with no free variables becomes a constant, and
        /// any other atom becomes a variable pattern holding the whole parsed expression.
        /// </summary>
        internal static Func<string, InputPatValue> CreateValueParser(QType qty)
        {
            return v =>
            {
                // The marker is checked before parsing, so it never reaches ParseAtom.
                if (string.Equals(v, "⊡"))
                    return InputPatValue.PatAbsent;
                Expr atom = ParseAtom(qty, v);
                // The free-variable test alone decides the case, so any expression containing a
                // free variable becomes a PatVar, not only a bare variable.
                if (Cyvenia.Core.Expressions.FVarsExpr(atom).IsEmpty)
                    return InputPatValue.NewPatConst(atom);
                return InputPatValue.NewPatVar(atom);
            };
        }

        /// <summary>
        /// Parses one input channel pattern whose atoms are joined by '::'. A trailing '_' makes an
        /// open Prefix of the atoms before it; otherwise every atom is kept in a closed FixedS.
        /// Example: 'a::1::_' gives Prefix[a,1], while 'a::1' gives FixedS[a,1]. Empty entries are
        /// dropped, so 'a::::b' reads as two atoms.
        /// </summary>
        internal static InputPattern ParseInputPattern(QType qty, string p)
        {
            string[] atoms = p.Split(new[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
            // A pattern made only of '::' separators leaves no atoms, so this index throws;
            // ParseNode reports that as its parse failure.
            bool isPrefix = string.Equals(atoms[atoms.Length - 1], "_");
            Func<string, InputPatValue> parseValue = CreateValueParser(qty);
            if (isPrefix)
                return InputPattern.NewPrefix(atoms.Take(atoms.Length - 1).Select(parseValue).ToArray());
            return InputPattern.NewFixedS(atoms.Select(parseValue).ToArray());
        }

        /// <summary>
        /// Parses one output list into expressions of type qty. Brackets, commas and spaces all act
        /// as separators, so '[1,x]' yields the atoms '1' and 'x', and '[]' yields an empty array.
        /// Every bracket is discarded, so the result is always a flat array.
        /// </summary>
        internal static Expr[] ParseExprs(Func<QType, string, Expr> parseAtom, QType qty, string s)
        {
            string[] atoms = s.Split(new[] { "[", " ", ",", "]" }, StringSplitOptions.RemoveEmptyEntries);
            return atoms.Select(x => parseAtom(qty, x)).ToArray();
        }

        /// <summary>
        /// Parses one rule of the form '(|p1;p2|) -&gt; (|o1|)' into its input patterns and output
        /// lists, typing the i-th token on each side by the i-th input or output type. Example with
        /// two inputs and one output: '(|a::_;⊡|) -&gt; (|[a]|)' gives the patterns Prefix[a] and
        /// FixedS[⊡], plus one output list holding a.
        /// </summary>
        internal static Tuple<InputPattern[], Expr[][]> ParseRule(QType[] inputTypes, QType[] outputTypes, Func<QType, string, Expr> parseAtom, string r)
        {
            // Only the first two pieces are read, so any text after a second '->' is ignored.
            string[] sides = r.Split(new[] { "->" }, StringSplitOptions.RemoveEmptyEntries);
            // Spaces, semicolons, newlines and the '(|' and '|)' brackets all separate tokens, so
            // a single pattern or output list cannot contain spaces; '[1, 2]' would become two
            // tokens.
            string[] separators = { "(|", " ", ";", "\n", "\r", "|)" };
            string[] lhs = sides[0].Split(separators, StringSplitOptions.RemoveEmptyEntries);
            string[] rhs = sides[1].Split(separators, StringSplitOptions.RemoveEmptyEntries);
            // Array.zip throws when the lengths differ, so each side must hold exactly one token
            // per declared input or output type.
            Tuple<QType, string>[] inputPairs = ArrayModule.Zip(inputTypes, lhs);
            Tuple<QType, string>[] outputPairs = ArrayModule.Zip(outputTypes, rhs);
            InputPattern[] patterns = inputPairs.Select(t => ParseInputPattern(t.Item1, t.Item2)).ToArray();
            Expr[][] exprs = outputPairs.Select(t => ParseExprs(parseAtom, t.Item1, t.Item2)).ToArray();
            return new Tuple<InputPattern[], Expr[][]>(patterns, exprs);
        }

        /// <summary>
        /// Reads a whole node definition. Splitting on '{|' and '|}' makes the sections alternate
        /// between text outside and inside the brackets. The name is the second word of
        /// sections[0], and sections 2, 4, 6 and 8 hold the input types, output types, initial
        /// rules and rewrite rules. Any exception raised while parsing, such as a missing section,
        /// a type that fails to parse or a token count mismatch in ParseRule, is replaced by a
        /// TeachingToolFailure.
        /// </summary>
        public static NodeDPN ParseNode(string s)
        {
            try
            {
                string[] sections = s.Split(new[] { "{|", "|}" }, StringSplitOptions.None);
                string name = sections[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
                string[] inputSpecs = sections[2].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                string[] outputSpecs = sections[4].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                // Rules are separated by '|);', which strips the closing '|)' from every rule but
                // the last. ParseRule treats '|)' as a separator, so both shapes parse the same.
                string[] initialSpecs = sections[6].Split(new[] { "|);" }, StringSplitOptions.RemoveEmptyEntries);
                string[] ruleSpecs = sections[8].Split(new[] { "|);" }, StringSplitOptions.RemoveEmptyEntries);
                // Types and rules are materialized with ToArray inside the try block, so failures
                // in the lazy LINQ queries surface here and are converted, instead of escaping
                // later to the caller.
                QType[] inputs = inputSpecs.Select(ty => Cyvenia.Quartz.Compiler.ParseQTypeStr(new StringReader(ty))).ToArray();
                QType[] outputs = outputSpecs.Select(ty => Cyvenia.Quartz.Compiler.ParseQTypeStr(new StringReader(ty))).ToArray();
                Tuple<InputPattern[], Expr[][]>[] initial = initialSpecs.Select(r => ParseRule(inputs, outputs, ParseAtom, r)).ToArray();
                Tuple<InputPattern[], Expr[][]>[] rules = ruleSpecs.Select(r => ParseRule(inputs, outputs, ParseAtom, r)).ToArray();
                return new NodeDPN(name, inputs, outputs, initial, rules);
            }
            catch (Exception)
            {
                // The original exception and its message are not kept; callers only learn that
                // parsing failed.
                throw new Cyvenia.Core.Global.TeachingToolFailure("Parsing Error in ParseNode");
            }
        }

        /// <summary>
        /// Formats an array as '[a,b]' using AsString, so numbers use the invariant culture and
        /// nulls show as nothing; an empty array gives '[]'.
        /// </summary>
        internal static string FormatArray<T>(T[] l)
        {
            return "[" + string.Join(",", l.Select(AsString)) + "]";
        }

        /// <summary>
        /// Wraps the index i in an OverlapHandler, an F# function object, so it can be passed where
        /// F# code expects a function.
        /// </summary>
        internal static FSharpFunc<Tuple<IEnumerable<TPattern>, IEnumerable<TValue[]>>, Unit> CreateOverlapHandler<TPattern, TValue>(int i)
        {
            return new OverlapHandler<TPattern, TValue>(i);
        }

        /// <summary>
        /// Equality compares tags, and PatAbsent is the only case with tag 0, so this removes every
        /// absent marker and keeps the remaining values in order. Example: [⊡, x, 3] becomes [x,
        /// 3].
        /// </summary>
        internal static InputPatValue[] FilterPresentValues(InputPatValue[] p)
        {
            return p.Where(x => !x.Equals(InputPatValue.PatAbsent, LanguagePrimitives.GenericEqualityComparer)).ToArray();
        }

        /// <summary>
        /// Keeps the pattern's kind while removing absent markers, so FixedS[⊡] becomes FixedS[]
        /// and Prefix[⊡,a] becomes Prefix[a].
        /// </summary>
        internal static InputPattern FilterPattern(InputPattern p)
        {
            if (p is InputPattern.FixedS fixedS)
                return InputPattern.NewFixedS(FilterPresentValues(fixedS.Item));
            return InputPattern.NewPrefix(FilterPresentValues(((InputPattern.Prefix)p).Item));
        }

        /// <summary>
        /// Filters the input patterns of one rule and passes its second component, the output side,
        /// through unchanged.
        /// </summary>
        internal static Tuple<InputPattern[], T> MapPatternTuple<T>(Tuple<InputPattern[], T> rule)
        {
            return new Tuple<InputPattern[], T>(rule.Item1.Select(FilterPattern).ToArray(), rule.Item2);
        }

        internal static Tuple<InputPattern[], T>[] MapRules<T>(Tuple<InputPattern[], T>[] rules)
        {
            return rules.Select(MapPatternTuple).ToArray();
        }

        /// <summary>
        /// Returns a new node with the same name and types, whose initial and rewrite rules have
        /// every absent marker removed from their input patterns. The type arrays and output lists
        /// are the same array instances as in the original node, which is left unmodified.
        /// </summary>
        public static NodeDPN Desynchronize(NodeDPN node)
        {
            return new NodeDPN(node.nodeName, node.inputTypes, node.outputTypes, MapRules(node.initialRules), MapRules(node.rewriteRules));
        }

        /// <summary>
        /// Applies the substitution to one value. A variable bound in rho is replaced by its
        /// binding, an unbound variable comes back as an equal PatVar, and absent markers and
        /// constants pass through. The binding found is returned as is, without being looked up
        /// again.
        /// </summary>
        public static InputPatValue SubstPatValue(Substitution rho, InputPatValue p)
        {
            if (p is InputPatValue.PatVar patVar)
            {
                try
                {
                    // Map.find throws KeyNotFoundException for a variable with no binding; the
                    // catch turns that into the unbound case.
                    return MapModule.Find(patVar.Item, rho);
                }
                catch (Exception)
                {
                    return InputPatValue.NewPatVar(patVar.Item);
                }
            }
            return p;
        }

        /// <summary>
        /// Substitutes into every value of the pattern and keeps its FixedS or Prefix kind.
        /// </summary>
        public static InputPattern SubstPattern(Substitution rho, InputPattern p)
        {
            if (p is InputPattern.FixedS fixedS)
                return InputPattern.NewFixedS(fixedS.Item.Select(v => SubstPatValue(rho, v)).ToArray());
            return InputPattern.NewPrefix(((InputPattern.Prefix)p).Item.Select(v => SubstPatValue(rho, v)).ToArray());
        }

        /// <summary>
        /// Unifies two values under rho after substituting into both. If the first is still a
        /// variable it is bound to the second; otherwise, if the second is a variable, it is bound
        /// to the first; otherwise the two must be equal. The result is the common value with the
        /// extended substitution, or None (null in C#) on a clash. Example: with rho empty, x
        /// against 3 gives 3 with {x↦3}, and 3 against 4 gives None.
        /// </summary>
        internal static FSharpOption<Tuple<InputPatValue, Substitution>> UnifyValues(Substitution rho, InputPatValue p1, InputPatValue p2)
        {
            InputPatValue a = SubstPatValue(rho, p1);
            InputPatValue b = SubstPatValue(rho, p2);
            // Map.Add replaces any existing binding for the same key.
            if (a is InputPatValue.PatVar var1)
                return FSharpOption<Tuple<InputPatValue, Substitution>>.Some(new Tuple<InputPatValue, Substitution>(b, rho.Add(var1.Item, b)));
            if (b is InputPatValue.PatVar var2)
                return FSharpOption<Tuple<InputPatValue, Substitution>>.Some(new Tuple<InputPatValue, Substitution>(a, rho.Add(var2.Item, a)));
            // Two non-variable values unify only when structurally equal, so ⊡ against ⊡ succeeds
            // with rho unchanged.
            if (a.Equals(b, LanguagePrimitives.GenericEqualityComparer))
                return FSharpOption<Tuple<InputPatValue, Substitution>>.Some(new Tuple<InputPatValue, Substitution>(a, rho));
            return null;
        }

        /// <summary>
        /// Unifies two value lists element by element, threading the substitution from each head
        /// into its tail. When one list runs out, the rest of the other is kept unchanged, so the
        /// result is as long as the longer list; this lets a Prefix match a longer sequence.
        /// Example: [x] against [1;2] gives {x↦1} and [1;2], while [1] against [2;5] gives None.
        /// Recursion depth equals the length of the shorter list.
        /// </summary>
        internal static FSharpOption<Tuple<Substitution, FSharpList<InputPatValue>>> UnifyValueLists(Substitution rho, FSharpList<InputPatValue> p1, FSharpList<InputPatValue> p2)
        {
            if (p1.IsEmpty)
                return FSharpOption<Tuple<Substitution, FSharpList<InputPatValue>>>.Some(new Tuple<Substitution, FSharpList<InputPatValue>>(rho, p2));
            if (p2.IsEmpty)
                return FSharpOption<Tuple<Substitution, FSharpList<InputPatValue>>>.Some(new Tuple<Substitution, FSharpList<InputPatValue>>(rho, p1));
            // unify head (current) elements
            FSharpOption<Tuple<InputPatValue, Substitution>> head = UnifyValues(rho, p1.Head, p2.Head);
            // A clash anywhere ends the whole unification with None and discards the partial
            // bindings.
            if (head == null)
                return null;
            // unify tail elements
            FSharpOption<Tuple<Substitution, FSharpList<InputPatValue>>> tail = UnifyValueLists(head.Value.Item2, p1.Tail, p2.Tail);
            if (tail == null)
                return null;
            return FSharpOption<Tuple<Substitution, FSharpList<InputPatValue>>>.Some(
                new Tuple<Substitution, FSharpList<InputPatValue>>(tail.Value.Item1, FSharpList<InputPatValue>.Cons(head.Value.Item1, tail.Value.Item2)));
        }

        /// <summary>
        /// Unifies two channel patterns and returns only the merged value list, not a pattern kind.
        /// Two FixedS patterns must have equal length, a Prefix may not be longer than a FixedS,
        /// and two Prefixes unify at any lengths, with the result following the longer one.
        /// Example: FixedS[1,2] and Prefix[x] give {x↦1} and [1,2], while FixedS[1] and Prefix[x,y]
        /// give None.
        /// </summary>
        internal static FSharpOption<Tuple<Substitution, FSharpList<InputPatValue>>> UnifyPatterns(Substitution rho, InputPattern p1, InputPattern p2)
        {
            switch (p1, p2)
            {
                case (InputPattern.FixedS fixed1, InputPattern.FixedS fixed2):
                    if (fixed1.Item.Length != fixed2.Item.Length)
                        return null;
                    return UnifyValueLists(rho, ArrayModule.ToList(fixed1.Item), ArrayModule.ToList(fixed2.Item));
                case (InputPattern.FixedS fixed1, InputPattern.Prefix prefix2):
                    if (prefix2.Item.Length > fixed1.Item.Length)
                        return null;
                    // The prefix is passed first in both mixed cases, so when two variables meet,
                    // UnifyValues binds the one from the Prefix.
                    return UnifyValueLists(rho, ArrayModule.ToList(prefix2.Item), ArrayModule.ToList(fixed1.Item));
                case (InputPattern.Prefix prefix1, InputPattern.FixedS fixed2):
                    if (prefix1.Item.Length > fixed2.Item.Length)
                        return null;
                    return UnifyValueLists(rho, ArrayModule.ToList(prefix1.Item), ArrayModule.ToList(fixed2.Item));
                case (InputPattern.Prefix prefix1, InputPattern.Prefix prefix2):
                    return UnifyValueLists(rho, ArrayModule.ToList(prefix1.Item), ArrayModule.ToList(prefix2.Item));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unifies the input sides of two rules, threading one substitution across all input
        /// positions in order, so a variable bound at input 0 constrains inputs 1 onwards. The
        /// result holds the final substitution and one merged value array per input, or None (null)
        /// as soon as any input fails. With zero inputs the result is the empty substitution and an
        /// empty array.
        /// </summary>
        public static FSharpOption<Tuple<Substitution, InputPatValue[][]>> UnifyRules<TAct1, TAct2>(InputPattern[] inp1, TAct1 act1, InputPattern[] inp2, TAct2 act2)
        {
            // Both rules must have the same number of inputs; a mismatch is reported as a caller
            // error, not as a failed unification.
            if (inp1.Length != inp2.Length)
                throw new ArgumentException("The arrays have different lengths.", nameof(inp2));
            FSharpOption<Tuple<Substitution, InputPatValue[][]>> result =
                FSharpOption<Tuple<Substitution, InputPatValue[][]>>.Some(
                    new Tuple<Substitution, InputPatValue[][]>(MapModule.Empty<Expr, InputPatValue>(), Array.Empty<InputPatValue[]>()));
            for (int i = 0; i < inp1.Length; i++)
            {
                FSharpOption<Tuple<Substitution, FSharpList<InputPatValue>>> unified = UnifyPatterns(result.Value.Item1, inp1[i], inp2[i]);
                if (unified == null)
                    return null;
                // Array.append builds a new array each time and leaves the earlier arrays
                // untouched.
                InputPatValue[][] values = ArrayModule.Append(result.Value.Item2, new[] { ArrayModule.OfList(unified.Value.Item2) });
                result = FSharpOption<Tuple<Substitution, InputPatValue[][]>>.Some(new Tuple<Substitution, InputPatValue[][]>(unified.Value.Item1, values));
            }
            return result;
        }

        /// <summary>
        /// True for FixedS[] and for Prefix[], which is the open pattern written as a lone '_'.
        /// </summary>
        internal static bool IsEmptyPattern(InputPattern p)
        {
            if (p is InputPattern.FixedS fixedS)
                return fixedS.Item.Length == 0;
            return ((InputPattern.Prefix)p).Item.Length == 0;
        }

        /// <summary>
        /// Formats each value with the prefix 'x', so 3 becomes 'x3'.
        /// </summary>
        internal static Func<T, string> GetValueFormatter<T>()
        {
            return i => "x" + AsString(i);
        }

        /// <summary>
        /// Formats an array as a brace list of such names: [1,2] gives '{x1,x2}' and an empty array
        /// gives '{}'.
        /// </summary>
        internal static string FormatSetArray<T>(T[] s)
        {
            Func<T, string> formatter = GetValueFormatter<T>();
            return "{" + string.Join(",", s.Select(formatter)) + "}";
        }

        /// <summary>
        /// Wraps the node in an OverlapsClosure, an F# function object over sequences of (int, int,
        /// (map, values)) tuples.
        /// </summary>
        internal static FSharpFunc<IEnumerable<Tuple<int, int, Tuple<TMap, TValues>>>, Unit> CreateOverlapsFunc<TMap, TValues>(NodeDPN node)
            where TValues : IEnumerable<InputPatValue[]>
        {
            return new OverlapsClosure<TMap, TValues>(node);
        }

        public abstract partial class InputPatValue : IEquatable<InputPatValue>, IStructuralEquatable, IComparable<InputPatValue>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Pattern value with three cases: absent (tag 0), variable (tag 1) and constant (tag
            /// 2). The absent case carries no data, so one shared instance serves every use and
            /// PatAbsent always returns it.
            /// </summary>
            private static readonly InputPatValue absent = new PatAbsentCase();

            internal InputPatValue()
            {
            }

            // pattern ⊡
            public static InputPatValue PatAbsent => absent;

            public bool IsPatAbsent => this is PatAbsentCase;

            // variable expression v
            public static InputPatValue NewPatVar(Expr item) => new PatVar(item);

            public bool IsPatVar => this is PatVar;

            // any other expression x
            public static InputPatValue NewPatConst(Expr item) => new PatConst(item);

            public bool IsPatConst => this is PatConst;

            /// <summary>
            /// The tags fix the order used by CompareTo: absent sorts before variables, and
            /// variables before constants.
            /// </summary>
            public int Tag => this is PatConst ? 2 : this is PatVar ? 1 : 0;

            public int CompareTo(InputPatValue obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((InputPatValue)obj);
            }

            /// <summary>
            /// Compares tags first, then the wrapped expressions with comp when both values are
            /// variables or both are constants; two absent values compare equal. A null other sorts
            /// below this value, and an argument of another type fails the cast with
            /// InvalidCastException.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                InputPatValue other = (InputPatValue)obj;
                if (other is null)
                    return 1;
                if (Tag != other.Tag)
                    return Tag - other.Tag;
                switch (this)
                {
                    case PatVar patVar:
                        return patVar.Item.CompareTo(((PatVar)other).Item, comp);
                    case PatConst patConst:
                        return patConst.Item.CompareTo(((PatConst)other).Item, comp);
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Equal values hash alike: variables and constants mix their tag with the expression
            /// hash, and the absent case hashes to its tag, 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                switch (this)
                {
                    case PatVar patVar:
                        return CombineHash(1, patVar.Item.GetHashCode(comp));
                    case PatConst patConst:
                        return CombineHash(2, patConst.Item.GetHashCode(comp));
                    default:
                        return Tag;
                }
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Two values are equal when their tags match and, for variables and constants, their
            /// expressions are equal under comp.
            /// </summary>
            public bool Equals(InputPatValue obj, IEqualityComparer comp)
            {
                if (obj is null)
                    return false;
                if (Tag != obj.Tag)
                    return false;
                switch (this)
                {
                    case PatVar patVar:
                        return patVar.Item.Equals(((PatVar)obj).Item, comp);
                    case PatConst patConst:
                        return patConst.Item.Equals(((PatConst)obj).Item, comp);
                    default:
                        return true;
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is InputPatValue other && Equals(other, comp);
            }

            public override string ToString()
            {
                return pp;
            }

            /// <summary>
            /// Uses F#'s equivalence-relation comparer, under which a value is always equal to
            /// itself, as hashed collections need. FilterPresentValues uses the plain generic
            /// equality comparer instead.
            /// </summary>
            public bool Equals(InputPatValue obj)
            {
                return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            }

            public sealed override bool Equals(object obj)
            {
                return obj is InputPatValue other && Equals(other);
            }

            internal class PatAbsentCase : InputPatValue
            {
                internal PatAbsentCase()
                {
                }
            }

            public class PatVar : InputPatValue
            {
                internal PatVar(Expr item)
                {
                    Item = item;
                }

                public Expr Item { get; }
            }

            public class PatConst : InputPatValue
            {
                internal PatConst(Expr item)
                {
                    Item = item;
                }

                public Expr Item { get; }
            }
        }

        public abstract partial class InputPattern : IEquatable<InputPattern>, IStructuralEquatable, IComparable<InputPattern>, IComparable, IStructuralComparable
        {
            internal InputPattern()
            {
            }

            // list expression [x]
            public static InputPattern NewFixedS(InputPatValue[] item) => new FixedS(item);

            public bool IsFixedS => this is FixedS;

            // list expression [x,...]
            public static InputPattern NewPrefix(InputPatValue[] item) => new Prefix(item);

            public bool IsPrefix => this is Prefix;

            /// <summary>
            /// FixedS has tag 0 and Prefix tag 1, so every closed pattern sorts before every open
            /// one.
            /// </summary>
            public int Tag => this is Prefix ? 1 : 0;

            /// <summary>
            /// Gives the value array of either case, so comparison, hashing and equality can treat
            /// both kinds alike.
            /// </summary>
            private InputPatValue[] Values => this is FixedS fixedS ? fixedS.Item : ((Prefix)this).Item;

            public int CompareTo(InputPattern obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((InputPattern)obj);
            }

            /// <summary>
            /// Orders by tag, then compares the value arrays structurally with comp. A null other
            /// sorts below this pattern.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                InputPattern other = (InputPattern)obj;
                if (other is null)
                    return 1;
                if (Tag != other.Tag)
                    return Tag - other.Tag;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Values, other.Values);
            }

            /// <summary>
            /// Uses the tag as the seed, so FixedS[a] and Prefix[a] usually hash differently while
            /// equal patterns always hash alike.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return CombineHash(Tag, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Values));
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal only when both kind and value arrays match, so FixedS[a] never equals
            /// Prefix[a].
            /// </summary>
            public bool Equals(InputPattern obj, IEqualityComparer comp)
            {
                if (obj is null)
                    return false;
                if (Tag != obj.Tag)
                    return false;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Values, obj.Values);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is InputPattern other && Equals(other, comp);
            }

            public override string ToString()
            {
                return pp;
            }

            public bool Equals(InputPattern obj)
            {
                return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            }

            public sealed override bool Equals(object obj)
            {
                return obj is InputPattern other && Equals(other);
            }

            public class FixedS : InputPattern
            {
                internal FixedS(InputPatValue[] item)
                {
                    Item = item;
                }

                public InputPatValue[] Item { get; }
            }

            public class Prefix : InputPattern
            {
                internal Prefix(InputPatValue[] item)
                {
                    Item = item;
                }

                public InputPatValue[] Item { get; }
            }
        }

        /// Data-flow node
        public sealed class NodeDPN : IEquatable<NodeDPN>, IStructuralEquatable, IComparable<NodeDPN>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// These fields back the read-only properties below; the comparison and hashing helpers
            /// read them directly.
            /// </summary>
            internal string nodeName;
            internal QType[] inputTypes;
            internal QType[] outputTypes;
            /// <summary>
            /// Each rule pairs one input pattern per input type with one list of output expressions
            /// per output type, as ParseRule builds it.
            /// </summary>
            internal Tuple<InputPattern[], Expr[][]>[] initialRules;
            internal Tuple<InputPattern[], Expr[][]>[] rewriteRules;

            public string name => nodeName;

            public QType[] inputs => inputTypes;

            public QType[] outputs => outputTypes;

            public Tuple<InputPattern[], Expr[][]>[] initial => initialRules;

            public Tuple<InputPattern[], Expr[][]>[] rules => rewriteRules;

            public NodeDPN(string name, QType[] inputs, QType[] outputs, Tuple<InputPattern[], Expr[][]>[] initial, Tuple<InputPattern[], Expr[][]>[] rules)
            {
                nodeName = name;
                inputTypes = inputs;
                outputTypes = outputs;
                initialRules = initial;
                rewriteRules = rules;
            }

            /// <summary>
            /// Renders the node with F# structured printf formatting using the '%+A' specifier.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NodeDPN, string>>(
                    new PrintfFormat<FSharpFunc<NodeDPN, string>, Unit, string, string, NodeDPN>("%+A")).Invoke(this);
            }

            /// <summary>
            /// A null argument sorts below this node; otherwise the order is the one CompareNodes
            /// defines.
            /// </summary>
            public int CompareTo(NodeDPN obj)
            {
                if (obj is null)
                    return 1;
                return CompareNodes(this, obj);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((NodeDPN)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                NodeDPN other = (NodeDPN)obj;
                if (other is null)
                    return 1;
                return CompareNodesWithComparer(comp, this, other);
            }

            /// <summary>
            /// Mixes the field hashes with CombineHash starting from 0, rewrite rules first and
            /// name last; the name uses string.GetHashCode rather than comp. Equality compares
            /// every one of these fields, so equal nodes always hash alike.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, rewriteRules));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, initialRules));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, outputTypes));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, inputTypes));
                hash = CombineHash(hash, nodeName == null ? 0 : nodeName.GetHashCode());
                return hash;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks the cheap name comparison first and stops at the first field that differs.
            /// </summary>
            public bool Equals(NodeDPN obj, IEqualityComparer comp)
            {
                return obj is not null
                    && string.Equals(nodeName, obj.nodeName)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, inputTypes, obj.inputTypes)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, outputTypes, obj.outputTypes)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, initialRules, obj.initialRules)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, rewriteRules, obj.rewriteRules);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is NodeDPN other && Equals(other, comp);
            }

            public bool Equals(NodeDPN obj)
            {
                return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            }

            public sealed override bool Equals(object obj)
            {
                return obj is NodeDPN other && Equals(other);
            }
        }

        internal sealed partial class OverlapHandler<TPattern, TValue> : FSharpFunc<Tuple<IEnumerable<TPattern>, IEnumerable<TValue[]>>, Unit>
        {
            /// <summary>
            /// Index passed to CreateOverlapHandler.
            /// </summary>
            public int i;

            internal OverlapHandler(int i)
            {
                this.i = i;
            }
        }

        internal sealed partial class OverlapsClosure<TMap, TValues> : FSharpFunc<IEnumerable<Tuple<int, int, Tuple<TMap, TValues>>>, Unit>
            where TValues : IEnumerable<InputPatValue[]>
        {
            /// <summary>
            /// Node passed to CreateOverlapsFunc.
            /// </summary>
            public NodeDPN node;

            internal OverlapsClosure(NodeDPN node)
            {
                this.node = node;
            }
        }
    }
}
