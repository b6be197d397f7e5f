/*
 * Renders the permutation page: it reads the Permutation, r1, r2 and r3 query parameters, writes
 * an HTML style block to standard output, then checks the input and either hands it to
 * PrintClosConfiguration or writes an error message. Alongside it are small helpers: an option
 * value swap, the y_{i,j} variable builder, an array maximum that falls back to 0, a query-key
 * test and a factory for a BDD-writing function. The nested FSharpFunc subclasses are reusable
 * function objects. Stateless ones share a single static Instance, filters keep the values they
 * compare against in public fields, and the curried string wrappers each consume one int and wrap
 * what is left in the next smaller wrapper.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Specialized;
using System.Globalization;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
    /// <summary>
    /// Web service for the visualization of the combinatorial structure of classical interconnection networks such as butterfly networks, Beneš networks, etc.
    /// </summary>
    public static partial class InterconnectNetworks
    {
        /// <summary>
        /// Takes the request parameters from the request query string, prepares/corrects them and then calls draw network on them.
        /// </summary>
        /// <param name="qscoll">Request parameters</param>
        internal static void RenderPermutationPage(NameValueCollection qscoll, Microsoft.FSharp.Core.Unit unitVar0)
        {
            // NameValueCollection.Get returns null for an absent key, and Trim then throws, so the
            // Permutation parameter must be present; only the whole string is trimmed, not each
            // entry.
            string input = qscoll.Get("Permutation").Trim();
            // Splits on ";" and drops empty entries before each piece goes to ParseOptionalInt, so
            // "2;0;;1" gives three options in that order. An entry with spaces inside, such as "2;
            // 0", is passed to the parser with its leading space.
            FSharpOption<int>[] permutation = Enumerable.Select<string, FSharpOption<int>>(input.Split(new string[] { ";" }, System.StringSplitOptions.RemoveEmptyEntries), ParseOptionalInt).ToArray<FSharpOption<int>>();
            // Like Permutation, r1, r2 and r3 must each be present in the query, or Trim is called
            // on null; each is kept as an option so the later check can reject one that did not
            // parse.
            FSharpOption<int> r1_prep = ParseOptionalInt(qscoll.Get("r1").Trim());
            FSharpOption<int> r2_prep = ParseOptionalInt(qscoll.Get("r2").Trim());
            FSharpOption<int> r3_prep = ParseOptionalInt(qscoll.Get("r3").Trim());
            // The style block is written before any validation, so it comes before both the
            // rendered configuration and the error text; the th and even-row rules style whatever
            // table follows it.
            Console.Out.Write("<style>\n");
            Console.Out.Write("table, th, td {\n");
            Console.Out.Write("    border: 1px solid black;\n");
            Console.Out.Write("    border-collapse: collapse;\n");
            Console.Out.Write("}\n");
            Console.Out.Write("th, td {\n");
            Console.Out.Write("    padding: 5px;\n");
            Console.Out.Write("}\n");
            Console.Out.Write("th {\n");
            Console.Out.Write("    color: blue;\n");
            Console.Out.Write("    background-color: #ffd480;\n");
            Console.Out.Write("}tr:nth-child(even) {\n");
            Console.Out.Write("    background-color: #eee;\n");
            Console.Out.Write("}\n");
            Console.Out.Write("</style>\n");
            // The page is printed only when IsPartialPermutation accepts the parsed permutation and r1, r2 and r3
            // each pass OptionNotNullPredicate. The && skips the parameter check when IsPartialPermutation fails,
            // and ForAll stops at the first of the three that fails.
            if (IsPartialPermutation(permutation) && ListModule.ForAll<FSharpOption<int>>(InterconnectNetworks.OptionNotNullPredicate.NotNullInstance, FSharpList<FSharpOption<int>>.Cons(r1_prep, FSharpList<FSharpOption<int>>.Cons(r2_prep, FSharpList<FSharpOption<int>>.Cons(r3_prep, FSharpList<FSharpOption<int>>.Empty))))) {
                // The raw trimmed input string is passed along with the parsed array, so the
                // callee gets both the text the user typed and the option values.
                PrintClosConfiguration(input, permutation, r1_prep, r2_prep, r3_prep, null);
                // Returning here keeps the error text in the else branch from being written after
                // a successful render.
                return;
            }
            else {
                // This branch is reached both when IsPartialPermutation rejects the array and when
                // any of r1, r2 or r3 fails OptionNotNullPredicate. The two writes form one
                // sentence with no line break or markup.
                Console.Out.Write("Check your input: Some value appears more than once ");
                Console.Out.Write("or values are outside the length of the permutation.");
            }
        }

        /// <summary>
        /// Swaps the values 3 and 5; any other value is returned unchanged.
        /// </summary>
        /// <param name="s">The optional value</param>
        internal static FSharpOption<int> SwapThreeAndFive(FSharpOption<int> s)
        {
            // A null option is F# None; it skips the switch and comes back unchanged at the else
            // branch.
            if (s != null) {
                // Only the contained int is inspected, so Some 3 becomes a new Some 5, Some 5
                // becomes Some 3, and Some 4 returns the same instance s.
                switch (s.Value) {
                    case 3:
                        return FSharpOption<int>.Some(5);

                    case 5:
                        return FSharpOption<int>.Some(3);

                    default:
                        return s;

                }
            }
            else {
                return s;
            }
        }

        /// <summary>
        /// Creates the boolean variable y_{i,j}.
        /// </summary>
        /// <param name="i">i</param>
        /// <param name="j">j</param>
        internal static BoolExpr CreatePairVariable<a, b>(a i, b j)
        {
            // Both indices are formatted with the invariant culture through "{0}", so i = 2 and j
            // = 10 give the text "y_{2,10}". That text goes through Names.InsertName, is wrapped
            // as a basic QName and becomes a new boolean variable.
            return BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName(("y_{" + string.Format(CultureInfo.InvariantCulture, "{0}", i) + ",") + string.Format(CultureInfo.InvariantCulture, "{0}", j) + "}")));
        }

        /// <summary>
        /// Returns the maximum value in an array, or 0 if the array is null or empty.
        /// </summary>
        /// <param name="x">The input array</param>
        internal static int ArrayMaxOrZero(int[] x)
        {
            // Both argument checks throw inside the try, so the catch below turns null and empty
            // input into 0 rather than letting an exception escape.
            int result;
            try {
                if (x == null) {
                    throw (new System.ArgumentNullException("array"));
                }

                if (x.Length == 0) {
                    throw (new System.ArgumentException(LanguagePrimitives.ErrorStrings.InputArrayEmptyString, "array"));
                }

                // The scan starts from the first element, not from 0, so an all-negative array
                // such as [-4, -1] returns -1. A result of 0 therefore cannot tell an empty array
                // from one whose largest value is 0.
                int max = x[0];
                // OR-ing with 0 leaves Length unchanged; the loop starts at index 1 because index
                // 0 already seeded max. For [3, 7, 2], max goes 3, then 7, then stays 7.
                for (int index = 1; index < (x.Length | 0); index++) {
                    if (x[index] > max) {
                        max = x[index];
                    }
                }

                result = max;
            }
            catch (System.Exception ex) {
                // The catch takes any exception, not only the two thrown above, and every one
                // gives 0.
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Reports whether the query has a value for name. Get returns null both for a missing key
        /// and for a key stored with a null value, so both give false, while an empty string gives
        /// true.
        /// </summary>
        internal static bool HasKey(NameValueCollection qscoll, string name)
        {
            string input = qscoll.Get(name);
            if (string.Equals(input, null)) {
                return false;
            }
            else {
                return true;
            }
        }

        /// <summary>
        /// Uses the same steps as ArrayMaxOrZero and returns the same result for every input: the
        /// largest element, or 0 when the array is null or empty, for example 7 for [3, 7, 2].
        /// </summary>
        internal static int ArrayMaxOrDefault(int[] x)
        {
            int result;
            try {
                if (x == null) {
                    throw (new System.ArgumentNullException("array"));
                }

                if (x.Length == 0) {
                    throw (new System.ArgumentException(LanguagePrimitives.ErrorStrings.InputArrayEmptyString, "array"));
                }

                int max = x[0];
                for (int index = 1; index < (x.Length | 0); index++) {
                    if (x[index] > max) {
                        max = x[index];
                    }
                }

                result = max;
            }
            catch (System.Exception ex) {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Returns a function that writes the BDD with the given address to a text writer.
        /// </summary>
        /// <param name="bddAdr">The address of the BDD</param>
        internal static FSharpFunc<TextWriter, Microsoft.FSharp.Core.Unit> MakeBddWriter(int bddAdr)
        {
            // The address is stored in a BddDotWriter, and the caller invokes the returned
            // function with the TextWriter that should receive the output.
            return new InterconnectNetworks.BddDotWriter(bddAdr);
        }

        /// <summary>
        /// Function object that unwraps an int option; OptionModule.GetValue throws when given
        /// None, so callers must pass only Some values. It has no fields, so one shared Instance
        /// serves every caller.
        /// </summary>
        [Serializable]
        internal sealed class OptionValueMapper : FSharpFunc<FSharpOption<int>, int>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            public override int Invoke(FSharpOption<int> option)
            {
                return OptionModule.GetValue<int>(option);
            }

            internal static readonly InterconnectNetworks.OptionValueMapper Instance;

            [System.Diagnostics.DebuggerNonUserCode]
            static OptionValueMapper()
            {
                // The static constructor creates the shared Instance once, before the type is
                // first used.
                InterconnectNetworks.OptionValueMapper.Instance = new InterconnectNetworks.OptionValueMapper();
            }

        }

        /// <summary>
        /// Predicate over (first, label, third) triples that accepts only those whose first and
        /// third items equal the stored values. The middle item, of any type b, is ignored;
        /// EdgeFilter(1, 4) accepts (1, "x", 4) but rejects (1, "x", 5) and (4, "x", 1).
        /// </summary>
        [Serializable]
        internal sealed class EdgeFilter<b> : FSharpFunc<Tuple<int, b, int>, bool>
        {
            public int FirstValue;

            public int ThirdValue;

            [System.Diagnostics.DebuggerNonUserCode]
            internal EdgeFilter(int i0, int j0)
            {
                this.FirstValue = i0;
                this.ThirdValue = j0;
            }

            public override bool Invoke(Tuple<int, b, int> tupledArg)
            {
                int item1 = tupledArg.Item1;
                int item2 = tupledArg.Item3;
                // The third item is compared only after the first one matches; otherwise the
                // result is false.
                if (item1 == this.FirstValue) {
                    return item2 == this.ThirdValue;
                }
                else {
                    return false;
                }
            }

        }

        /// <summary>
        /// Projects the middle item of a triple, ignoring both ends. Each type argument b gets its
        /// own static Instance.
        /// </summary>
        [Serializable]
        internal sealed class EdgeLabelSelector<b> : FSharpFunc<Tuple<int, b, int>, b>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            public override b Invoke(Tuple<int, b, int> tupledArg)
            {
                int _ = tupledArg.Item1;
                b item2 = tupledArg.Item2;
                return item2;
            }

            internal static readonly InterconnectNetworks.EdgeLabelSelector<b> Instance;

            [System.Diagnostics.DebuggerNonUserCode]
            static EdgeLabelSelector()
            {
                InterconnectNetworks.EdgeLabelSelector<b>.Instance = new InterconnectNetworks.EdgeLabelSelector<b>();
            }

        }

        /// <summary>
        /// Formats an int with the invariant culture and no format string, so -12 becomes "-12"
        /// whatever the thread culture is.
        /// </summary>
        [Serializable]
        internal sealed class ElementToString : FSharpFunc<int, string>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            public override string Invoke(int value)
            {
                return value.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture);
            }

            internal static readonly InterconnectNetworks.ElementToString Instance;

            [System.Diagnostics.DebuggerNonUserCode]
            static ElementToString()
            {
                InterconnectNetworks.ElementToString.Instance = new InterconnectNetworks.ElementToString();
            }

        }

        /// <summary>
        /// Uses the same formatting as ElementToString, so both produce the same text for every
        /// int; each has its own shared Instance.
        /// </summary>
        [Serializable]
        internal sealed class ElementToLabel : FSharpFunc<int, string>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            public override string Invoke(int value)
            {
                return value.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture);
            }

            internal static readonly InterconnectNetworks.ElementToLabel Instance;

            [System.Diagnostics.DebuggerNonUserCode]
            static ElementToLabel()
            {
                InterconnectNetworks.ElementToLabel.Instance = new InterconnectNetworks.ElementToLabel();
            }

        }

        /// <summary>
        /// Predicate that keeps triples whose first item equals FirstValue, for example
        /// FirstEqualsFilter(2) accepts (2, 9, 9) and rejects (3, 2, 2).
        /// </summary>
        [Serializable]
        internal sealed class FirstEqualsFilter : FSharpFunc<Tuple<int, int, int>, bool>
        {
            public int FirstValue;

            [System.Diagnostics.DebuggerNonUserCode]
            internal FirstEqualsFilter(int a0)
            {
                this.FirstValue = a0;
            }

            public override bool Invoke(Tuple<int, int, int> tupledArg)
            {
                int item1 = tupledArg.Item1;
                return item1 == this.FirstValue;
            }

        }

        /// <summary>
        /// Predicate that keeps triples whose third item equals ThirdValue; the first and middle
        /// items play no part.
        /// </summary>
        [Serializable]
        internal sealed class ThirdEqualsFilter : FSharpFunc<Tuple<int, int, int>, bool>
        {
            public int ThirdValue;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ThirdEqualsFilter(int b0)
            {
                this.ThirdValue = b0;
            }

            public override bool Invoke(Tuple<int, int, int> tupledArg)
            {
                int item3 = tupledArg.Item3;
                return item3 == this.ThirdValue;
            }

        }

        /// <summary>
        /// Returns the middle int of a triple, so (1, 5, 9) gives 5.
        /// </summary>
        [Serializable]
        internal sealed class MiddleIntSelector : FSharpFunc<Tuple<int, int, int>, int>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            public override int Invoke(Tuple<int, int, int> tupledArg)
            {
                int _ = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                int _0 = tupledArg.Item3;
                return item2;
            }

            internal static readonly InterconnectNetworks.MiddleIntSelector Instance;

            [System.Diagnostics.DebuggerNonUserCode]
            static MiddleIntSelector()
            {
                InterconnectNetworks.MiddleIntSelector.Instance = new InterconnectNetworks.MiddleIntSelector();
            }

        }

        /// <summary>
        /// Returns the middle int exactly as MiddleIntSelector does; it is a separate type with its
        /// own Instance.
        /// </summary>
        [Serializable]
        internal sealed class MiddleIntProjector : FSharpFunc<Tuple<int, int, int>, int>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            public override int Invoke(Tuple<int, int, int> tupledArg)
            {
                int _ = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                int _0 = tupledArg.Item3;
                return item2;
            }

            internal static readonly InterconnectNetworks.MiddleIntProjector Instance;

            [System.Diagnostics.DebuggerNonUserCode]
            static MiddleIntProjector()
            {
                InterconnectNetworks.MiddleIntProjector.Instance = new InterconnectNetworks.MiddleIntProjector();
            }

        }

        /// <summary>
        /// Predicate that accepts triples whose middle item equals MiddleValue and whose third item
        /// equals the current contents of the lastB reference cell.
        /// </summary>
        [Serializable]
        internal sealed class MiddleLastRefMatcher : FSharpFunc<Tuple<int, int, int>, bool>
        {
            public int MiddleValue;

            /// <summary>
            /// The cell is shared, not copied, so a value written to it after this matcher is built
            /// is seen by later Invoke calls.
            /// </summary>
            public FSharpRef<int> lastB;

            [System.Diagnostics.DebuggerNonUserCode]
            internal MiddleLastRefMatcher(int mA0, FSharpRef<int> lastB0)
            {
                this.MiddleValue = mA0;
                this.lastB = lastB0;
            }

            public override bool Invoke(Tuple<int, int, int> tupledArg)
            {
                int _ = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                int item3 = tupledArg.Item3;
                if (item2 == this.MiddleValue) {
                    // Contents are read on each call. With MiddleValue 2 and contents 5, (0, 2, 5)
                    // passes; after contents is set to 6, the same triple fails.
                    return item3 == this.lastB.contents;
                }
                else {
                    return false;
                }
            }

        }

        /// <summary>
        /// Predicate that accepts triples whose first item equals FirstValue and whose middle item
        /// equals MiddleValue; the third item is ignored.
        /// </summary>
        [Serializable]
        internal sealed class ConditionalMiddleMatcher : FSharpFunc<Tuple<int, int, int>, bool>
        {
            public int MiddleValue;

            public int FirstValue;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ConditionalMiddleMatcher(int mB0, int c0)
            {
                this.MiddleValue = mB0;
                this.FirstValue = c0;
            }

            public override bool Invoke(Tuple<int, int, int> tupledArg)
            {
                int item1 = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                if (item1 == this.FirstValue) {
                    return item2 == this.MiddleValue;
                }
                else {
                    return false;
                }
            }

        }

        /// <summary>
        /// Wraps a one-argument int-to-string function and forwards each call to it unchanged. It
        /// is the last link of the curried wrapper chain.
        /// </summary>
        [Serializable]
        internal sealed class BoundStringFunc : FSharpFunc<int, string>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, string> Inner;

            [System.Diagnostics.DebuggerNonUserCode]
            internal BoundStringFunc(FSharpFunc<int, string> clo6_0)
            {
                this.Inner = clo6_0;
            }

            public override string Invoke(int arg60)
            {
                return this.Inner.Invoke(arg60);
            }

        }

        /// <summary>
        /// Takes one int, applies Inner to it and wraps the function that results in a
        /// BoundStringFunc, which then takes the last int.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc2 : FSharpFunc<int, FSharpFunc<int, string>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, string>> Inner;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CurriedStringFunc2(FSharpFunc<int, FSharpFunc<int, string>> clo5_0)
            {
                this.Inner = clo5_0;
            }

            public override FSharpFunc<int, string> Invoke(int arg50)
            {
                FSharpFunc<int, string> clo6_ = this.Inner.Invoke(arg50);
                return new InterconnectNetworks.BoundStringFunc(clo6_);
            }

        }

        /// <summary>
        /// Takes one int and wraps what Inner returns in a CurriedStringFunc2, so two more ints are
        /// needed before a string comes out.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc3 : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> Inner;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CurriedStringFunc3(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> clo4_0)
            {
                this.Inner = clo4_0;
            }

            public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(int arg40)
            {
                FSharpFunc<int, FSharpFunc<int, string>> clo5_ = this.Inner.Invoke(arg40);
                return new InterconnectNetworks.CurriedStringFunc2(clo5_);
            }

        }

        /// <summary>
        /// Takes one int and wraps what Inner returns in a CurriedStringFunc3, leaving three more
        /// ints to supply.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc4 : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>> Inner;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CurriedStringFunc4(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>> clo3_0)
            {
                this.Inner = clo3_0;
            }

            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> Invoke(int arg30)
            {
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> clo40_ = this.Inner.Invoke(arg30);
                return new InterconnectNetworks.CurriedStringFunc3(clo40_);
            }

        }

        /// <summary>
        /// Takes one int and wraps what Inner returns in a CurriedStringFunc4, leaving four more
        /// ints to supply.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc5 : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>> Inner;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CurriedStringFunc5(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>> clo2_0)
            {
                this.Inner = clo2_0;
            }

            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>> Invoke(int arg20)
            {
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>> clo30_ = this.Inner.Invoke(arg20);
                return new InterconnectNetworks.CurriedStringFunc4(clo30_);
            }

        }

        /// <summary>
        /// Outer link of the chain. Calling Invoke with six ints in turn passes through the 5, 4, 3
        /// and 2 wrappers and a BoundStringFunc, and the sixth call returns the string built from
        /// all six arguments.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc6 : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>>> Inner;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CurriedStringFunc6(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>>> clo1_0)
            {
                this.Inner = clo1_0;
            }

            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>> Invoke(int arg10)
            {
                // Only the first argument is applied here; the remaining five are applied by the
                // wrappers returned from this call and the calls after it.
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>> clo20_ = this.Inner.Invoke(arg10);
                return new InterconnectNetworks.CurriedStringFunc5(clo20_);
            }

        }

        /// <summary>
        /// Forwards each int to Inner and returns its string unchanged, as BoundStringFunc does.
        /// </summary>
        [Serializable]
        internal sealed class StringFuncAdapter : FSharpFunc<int, string>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, string> Inner;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringFuncAdapter(FSharpFunc<int, string> clo3_0)
            {
                this.Inner = clo3_0;
            }

            public override string Invoke(int arg30)
            {
                return this.Inner.Invoke(arg30);
            }

        }
    }
}
