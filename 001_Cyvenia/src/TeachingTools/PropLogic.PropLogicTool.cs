/*
 * Turns a collection of query values holding propositional formulas into text output: it parses
 * each formula, maps each to a BDD index, prints one SVG drawing of all BDDs made with Graphviz
 * dot, then prints each formula with its Reed-Muller monomial set inside a pre block. The nested
 * classes are FSharpFunc function objects. Most store a callback and forward their argument to it.
 * The curried ones apply one argument and wrap the partially applied result in another forwarder.
 * BddDotFileWriter streams a BDD list in dot format, and BoolExprConjunctionBuilder folds a set of
 * expressions into one conjunction.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{

    public static partial class PropLogic
    {

        /// <summary>
        /// Reads Formulas (propositional formulas separated by semicolons or line breaks) and the
        /// flag showFalseLeaf, and writes the BDDs of the formulas in one drawing, then each formula
        /// with its Reed-Muller normal form (its set of monomials) to standard output.
        /// </summary>
        public static void PropLogicTool(NameValueCollection qscoll)
        {
            // Formulas must be present: Get returns null for a missing key, and Trim would then
            // throw a NullReferenceException before anything is printed.
            string formulas = qscoll.Get("Formulas").Trim();
            // Only the presence of the key matters; any value turns the flag on, and only a
            // missing key turns it off.
            bool showFalseLeaf = qscoll.Get("showFalseLeaf") != null;
            // Splitting on ';', '\n' and '\r' with RemoveEmptyEntries drops the empty pieces a
            // CRLF or a trailing ';' would leave, so "a&b;\r\nc" yields "a&b" and "c". Pieces are
            // not trimmed one by one. ListModule.Map is eager, so a formula that fails to parse
            // throws before any output.
            FSharpList<Cyvenia.Core.Expressions.BoolExpr> phiL = ListModule.Map(StringToPropLogicParser.ParserInstance, ListModule.OfArray(formulas.Split(new char[] { ';', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)));
            // bddL keeps the order of phiL, one int BDD index per formula, and is what the drawing
            // below receives.
            FSharpList<int> bddL = ListModule.Map(BoolExprBddIndexer.BoolExprBddIndexerInstance, phiL);
            ConsoleStringPrinter.ConsoleStringPrinterInstance.Invoke(Cyvenia.Core.Graphs.getSvgGraph("/usr/bin/dot", new BddListDotWriter(showFalseLeaf, bddL)) + "\n<pre>\n");
            foreach (Cyvenia.Core.Expressions.BoolExpr phi in phiL)
            {
                // The outer set is the exclusive-or of its members, and each inner set is one
                // monomial, a conjunction of expressions. For example, a∨b equals a ⊕ b ⊕ ab,
                // which gives {{a},{b},{a,b}}.
                FSharpSet<FSharpSet<Cyvenia.Core.Expressions.BoolExpr>> rmnf = CanonicalRmnfFunction.CanonicalRmnfInstance.Invoke(phi);
                // Each monomial is rendered by BoolSetTextInstance and joined with commas inside
                // braces, so an empty outer set prints as "{}".
                string monomials = "{" + string.Join(",", SetModule.Map(BoolSetTextFormatter.BoolSetTextInstance, rmnf)) + "}";
                // HtmlEncode escapes characters such as '<' and '&' in the formula text, so they
                // cannot break the surrounding pre markup.
                ConsoleStringPrinter.ConsoleStringPrinterInstance.Invoke(WebUtility.HtmlEncode(BoolExprTextFunction.BoolExprTextInstance.Invoke(phi) + " : " + monomials) + "\n");
            }
            // Closes the pre block opened after the drawing, including when the formula list is
            // empty.
            ConsoleStringPrinter.ConsoleStringPrinterInstance.Invoke("</pre>\n");
        }

        #region Output callbacks

        internal sealed partial class TextWriterActionHolder : FSharpFunc<StreamWriter, Unit>
        {

            public override Unit Invoke(StreamWriter writer)
            {
                // Hands the stream writer to the stored Callback and returns whatever unit value
                // it produces.
                return Callback.Invoke(writer);
            }

        }

        [Serializable]
        internal sealed partial class BddCallExprFormatter : FSharpFunc<BddCallExpr, string>
        {

            internal BddCallExprFormatter()
            {
            }

            /// <summary>
            /// A single shared instance; the internal constructor keeps callers on this object.
            /// </summary>
            internal static readonly BddCallExprFormatter Instance = new BddCallExprFormatter();

        }

        [Serializable]
        internal sealed class StringCallbackAdapter : FSharpFunc<string, Unit>
        {

            public FSharpFunc<string, Unit> Callback;

            internal StringCallbackAdapter(FSharpFunc<string, Unit> callback)
            {
                this.Callback = callback;
            }

            /// <summary>
            /// Plain forwarder: the string goes straight to Callback and its result is returned
            /// unchanged.
            /// </summary>
            public override Unit Invoke(string text)
            {
                return Callback.Invoke(text);
            }

        }

        [Serializable]
        internal sealed class CurriedStringCallbackFirst : FSharpFunc<string, FSharpFunc<string, Unit>>
        {

            public FSharpFunc<string, FSharpFunc<string, Unit>> Callback;

            internal CurriedStringCallbackFirst(FSharpFunc<string, FSharpFunc<string, Unit>> callback)
            {
                this.Callback = callback;
            }

            /// <summary>
            /// Applies the first string to the curried Callback, then wraps the partial function,
            /// so Invoke(a).Invoke(b) ends in Callback(a)(b).
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> next = Callback.Invoke(text);
                return new StringCallbackAdapter(next);
            }

        }

        [Serializable]
        internal sealed class IntCallbackAdapter : FSharpFunc<int, Unit>
        {

            public FSharpFunc<int, Unit> Callback;

            internal IntCallbackAdapter(FSharpFunc<int, Unit> callback)
            {
                this.Callback = callback;
            }

            public override Unit Invoke(int value)
            {
                // Forwards the int to the stored callback without changing it.
                return Callback.Invoke(value);
            }

        }

        [Serializable]
        internal sealed class CurriedStringIntCallback : FSharpFunc<string, FSharpFunc<int, Unit>>
        {

            public FSharpFunc<string, FSharpFunc<int, Unit>> Callback;

            internal CurriedStringIntCallback(FSharpFunc<string, FSharpFunc<int, Unit>> callback)
            {
                this.Callback = callback;
            }

            /// <summary>
            /// Same currying pattern with an int second argument: Invoke(s).Invoke(n) runs
            /// Callback(s)(n) through an IntCallbackAdapter.
            /// </summary>
            public override FSharpFunc<int, Unit> Invoke(string text)
            {
                FSharpFunc<int, Unit> next = Callback.Invoke(text);
                return new IntCallbackAdapter(next);
            }

        }

        #endregion

        #region Graphviz output of BDDs

        /// <summary>
        /// Writes a list of BDDs to a dot file.
        /// </summary>
        [Serializable]
        internal sealed class BddDotFileWriter : FSharpFunc<StreamWriter, Unit>
        {

            /// <summary>
            /// Passed straight through as the first argument of WriteBddList2DotFile.
            /// </summary>
            public bool showFalseLeaf;
            /// <summary>
            /// BDD indices to draw, in the order they are handed to the dot writer.
            /// </summary>
            public FSharpList<int> bddAdrList;

            internal BddDotFileWriter(bool showFalseLeaf, FSharpList<int> bddAdrList)
            {
                this.showFalseLeaf = showFalseLeaf;
                this.bddAdrList = bddAdrList;
            }

            public override Unit Invoke(StreamWriter sw)
            {
                // Widens the StreamWriter to TextWriter, the parameter type WriteBddList2DotFile
                // takes.
                TextWriter writer = sw;
                Cyvenia.Analysis.BDD.WriteBddList2DotFile(showFalseLeaf, false, bddAdrList, writer);
                // F# represents the unit value as null, so returning null is a normal unit result.
                return null;
            }

        }

        [Serializable]
        internal sealed class StringCallbackForwarder : FSharpFunc<string, Unit>
        {

            public FSharpFunc<string, Unit> Callback;

            internal StringCallbackForwarder(FSharpFunc<string, Unit> callback)
            {
                this.Callback = callback;
            }

            public override Unit Invoke(string text)
            {
                // Forwards to Callback; this is the final step reached through
                // CurriedStringCallbackSecond.
                return Callback.Invoke(text);
            }

        }

        [Serializable]
        internal sealed class CurriedStringCallbackSecond : FSharpFunc<string, FSharpFunc<string, Unit>>
        {

            public FSharpFunc<string, FSharpFunc<string, Unit>> Callback;

            internal CurriedStringCallbackSecond(FSharpFunc<string, FSharpFunc<string, Unit>> callback)
            {
                this.Callback = callback;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                // Applies the first string and wraps the remaining one-argument function in a
                // StringCallbackForwarder.
                FSharpFunc<string, Unit> next = Callback.Invoke(text);
                return new StringCallbackForwarder(next);
            }

        }

        [Serializable]
        internal sealed class StringCallbackThirdForwarder : FSharpFunc<string, Unit>
        {

            public FSharpFunc<string, Unit> Callback;

            internal StringCallbackThirdForwarder(FSharpFunc<string, Unit> callback)
            {
                this.Callback = callback;
            }

            public override Unit Invoke(string text)
            {
                // Last step of the three-string chain: it receives the third string and calls the
                // fully applied callback.
                return Callback.Invoke(text);
            }

        }

        [Serializable]
        internal sealed class CurriedStringCallbackThird : FSharpFunc<string, FSharpFunc<string, Unit>>
        {

            public FSharpFunc<string, FSharpFunc<string, Unit>> Callback;

            internal CurriedStringCallbackThird(FSharpFunc<string, FSharpFunc<string, Unit>> callback)
            {
                this.Callback = callback;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                // Applies the second string of the chain and wraps what remains for the third.
                FSharpFunc<string, Unit> next = Callback.Invoke(text);
                return new StringCallbackThirdForwarder(next);
            }

        }

        [Serializable]
        internal sealed class CurriedStringCallbackChain : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {

            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Callback;

            internal CurriedStringCallbackChain(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> callback)
            {
                this.Callback = callback;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string text)
            {
                // Starts a three-argument curried call: Invoke(a).Invoke(b).Invoke(c) reaches
                // Callback(a)(b)(c) through CurriedStringCallbackThird and
                // StringCallbackThirdForwarder.
                FSharpFunc<string, FSharpFunc<string, Unit>> next = Callback.Invoke(text);
                return new CurriedStringCallbackThird(next);
            }

        }

        #endregion

        #region Conjunctions of Boolean expressions

        /// <summary>
        /// Builds the conjunction of a set of Boolean expressions.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprConjunctionBuilder : FSharpFunc<FSharpSet<Cyvenia.Core.Expressions.BoolExpr>, Cyvenia.Core.Expressions.BoolExpr>
        {

            internal BoolExprConjunctionBuilder()
            {
            }

            public override Cyvenia.Core.Expressions.BoolExpr Invoke(FSharpSet<Cyvenia.Core.Expressions.BoolExpr> m)
            {
                // SetModule.ToList returns the elements in the set's ascending order, so the
                // conjunction's operand order depends only on the set's contents, not on the order
                // they were added.
                return Cyvenia.Core.Expressions.MkListConj(SetModule.ToList<Cyvenia.Core.Expressions.BoolExpr>(m));
            }

            internal static readonly BoolExprConjunctionBuilder Instance = new BoolExprConjunctionBuilder();

        }

        [Serializable]
        internal sealed class StringCallbackPartnerForwarder : FSharpFunc<string, Unit>
        {

            public FSharpFunc<string, Unit> Callback;

            internal StringCallbackPartnerForwarder(FSharpFunc<string, Unit> callback)
            {
                this.Callback = callback;
            }

            public override Unit Invoke(string text)
            {
                // Forwards the string to Callback and returns its result.
                return Callback.Invoke(text);
            }

        }

        [Serializable]
        internal sealed class CurriedStringCallbackFourth : FSharpFunc<string, FSharpFunc<string, Unit>>
        {

            public FSharpFunc<string, FSharpFunc<string, Unit>> Callback;

            internal CurriedStringCallbackFourth(FSharpFunc<string, FSharpFunc<string, Unit>> callback)
            {
                this.Callback = callback;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                // Applies the first string and wraps the partial function in
                // StringCallbackPartnerForwarder, so the second Invoke completes Callback(a)(b).
                FSharpFunc<string, Unit> next = Callback.Invoke(text);
                return new StringCallbackPartnerForwarder(next);
            }

        }

        #endregion
    }
}
