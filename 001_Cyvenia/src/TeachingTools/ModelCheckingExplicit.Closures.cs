/*
 * Defines small F# function objects that the enclosing ModelCheckingExplicit class can hand to F#
 * functions that take callbacks. Each one stores what it needs in public fields set by its
 * constructor. The wrapper chains take a curried function and apply it one argument per Invoke.
 * After each step they wrap the partial result in the next link, so the inner function runs only
 * when the last argument arrives. Other objects work on (int, int) pairs: they keep a pair by its
 * first or second item, or turn it into an (int, SpecExpr) pair with a stored specification. The
 * rest pair names with a fixed expression, pick names out of typed pairs, or write DOT edge lines
 * to a TextWriter.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Types;
using static Cyvenia.Core.Specifications;
using Unit = Microsoft.FSharp.Core.Unit;

namespace Cyvenia.TeachingTools
{
    public static partial class ModelCheckingExplicit
    {
        internal sealed partial class StringToIntStep : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>
        {
            /// <summary>
            /// Holds a curried function taking a string, an int and two more strings and returning
            /// a string. Invoke applies only the leading string.
            /// </summary>
            internal StringToIntStep(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> Invoke(string text)
            {
                FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> next = Inner.Invoke(text);
                // The remaining int and two strings are handled through IntPartialApplier.
                return new IntPartialApplier(next);
            }
        }

        /// <summary>
        /// Last link of the string, int, string, string chain. It passes the final string to the
        /// inner function and returns that function's result as it is.
        /// </summary>
        internal sealed class StringFunctionWrapper : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> Inner;

            internal StringFunctionWrapper(FSharpFunc<string, string> inner)
            {
                this.Inner = inner;
            }

            public override string Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Takes the first of the two trailing strings in that chain. The partial result is wrapped
        /// again, so the last string also goes through a wrapper before the inner function
        /// finishes.
        /// </summary>
        internal sealed class StringPairFunctionWrapper : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> Inner;

            internal StringPairFunctionWrapper(FSharpFunc<string, FSharpFunc<string, string>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, string> Invoke(string text)
            {
                FSharpFunc<string, string> next = Inner.Invoke(text);
                return new StringFunctionWrapper(next);
            }
        }

        /// <summary>
        /// Takes the int argument of a chain started by StringToIntStep or StringPartialApplier.
        /// For a call f "a" 3 "b" "c", this link receives 3 and returns a two-string function
        /// wrapped in StringPairFunctionWrapper.
        /// </summary>
        internal sealed class IntPartialApplier : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>
        {
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> Inner;

            internal IntPartialApplier(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(int number)
            {
                FSharpFunc<string, FSharpFunc<string, string>> next = Inner.Invoke(number);
                return new StringPairFunctionWrapper(next);
            }
        }

        /// <summary>
        /// Does the same first step as StringToIntStep: it applies the leading string and passes
        /// the int-first remainder to IntPartialApplier.
        /// </summary>
        internal sealed class StringPartialApplier : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>
        {
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>> Inner;

            internal StringPartialApplier(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> Invoke(string text)
            {
                FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> next = Inner.Invoke(text);
                return new IntPartialApplier(next);
            }
        }

        /// <summary>
        /// Final link of the three-string chain. It applies the third string and returns the string
        /// result.
        /// </summary>
        internal sealed class StringMapper : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> Inner;

            internal StringMapper(FSharpFunc<string, string> inner)
            {
                this.Inner = inner;
            }

            public override string Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Middle link of the three-string chain. It applies the second string and wraps the
        /// one-string remainder in StringMapper.
        /// </summary>
        internal sealed class StringPairMapper : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> Inner;

            internal StringPairMapper(FSharpFunc<string, FSharpFunc<string, string>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, string> Invoke(string text)
            {
                FSharpFunc<string, string> next = Inner.Invoke(text);
                return new StringMapper(next);
            }
        }

        /// <summary>
        /// Entry of a three-string curried chain. Applying "a", "b" and "c" in turn goes through
        /// ThreeStringCurry, then StringPairMapper, then StringMapper. Each step applies one
        /// argument and wraps what is left, so the final call returns the inner function's string
        /// for all three.
        /// </summary>
        internal sealed class ThreeStringCurry : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
        {
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Inner;

            internal ThreeStringCurry(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string text)
            {
                FSharpFunc<string, FSharpFunc<string, string>> next = Inner.Invoke(text);
                return new StringPairMapper(next);
            }
        }

        /// <summary>
        /// Maps each name to a pair with the single Expr given at construction. Mapping a list of
        /// names this way links every name to that same expression object.
        /// </summary>
        internal sealed class QNameWithFalseExpr : FSharpFunc<QName, Tuple<QName, Expr>>
        {
            public Expr FalseExpr;

            internal QNameWithFalseExpr(Expr falseExpr)
            {
                this.FalseExpr = falseExpr;
            }

            public override Tuple<QName, Expr> Invoke(QName name)
            {
                return new Tuple<QName, Expr>(name, FalseExpr);
            }
        }

        /// <summary>
        /// Works like QNameWithFalseExpr, pairing each name with the one stored TrueExpr, whatever
        /// expression that field holds.
        /// </summary>
        internal sealed class QNameWithTrueExpr : FSharpFunc<QName, Tuple<QName, Expr>>
        {
            public Expr TrueExpr;

            internal QNameWithTrueExpr(Expr trueExpr)
            {
                this.TrueExpr = trueExpr;
            }

            public override Tuple<QName, Expr> Invoke(QName name)
            {
                return new Tuple<QName, Expr>(name, TrueExpr);
            }
        }

        /// <summary>
        /// Takes the name out of a (name, type) pair and drops the type. It captures nothing, so
        /// the one shared Instance can serve every caller.
        /// </summary>
        internal sealed class TypedPairFirstSelector : FSharpFunc<Tuple<QName, QType>, QName>
        {
            internal TypedPairFirstSelector()
            {
            }

            public override QName Invoke(Tuple<QName, QType> typedName)
            {
                return typedName.Item1;
            }

            internal static readonly TypedPairFirstSelector Instance = new TypedPairFirstSelector();
        }

        /// <summary>
        /// Predicate over triples whose first item, of any type T, is ignored. It is true only when
        /// the int equals State and the SpecExpr equals MuSpec. With State 3, an entry (x, 3, s)
        /// passes when s equals MuSpec, and (x, 4, s) fails.
        /// </summary>
        internal sealed class IndexedSpecMatcher<T> : FSharpFunc<Tuple<T, int, SpecExpr>, bool>
        {
            public int State;
            public SpecExpr MuSpec;

            internal IndexedSpecMatcher(int state, SpecExpr muSpec)
            {
                this.State = state;
                this.MuSpec = muSpec;
            }

            public override bool Invoke(Tuple<T, int, SpecExpr> entry)
            {
                // The int check comes first, so the specification comparison runs only for entries
                // of the right state. The comparison goes through F#'s generic equality comparer
                // rather than reference identity.
                return entry.Item2 == State
                    && entry.Item3.Equals(MuSpec, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Keeps a pair only when its first item equals State. With State 2, (2, 5) passes and (5,
        /// 2) does not.
        /// </summary>
        internal sealed class FirstItemMatcher : FSharpFunc<Tuple<int, int>, bool>
        {
            public int State;

            internal FirstItemMatcher(int state)
            {
                this.State = state;
            }

            public override bool Invoke(Tuple<int, int> transition)
            {
                return transition.Item1 == State;
            }
        }

        /// <summary>
        /// Turns a pair (a, b) into (b, Spec), keeping the second item and dropping the first. For
        /// example, (2, 5) becomes (5, Spec), with the same Spec object in every result.
        /// </summary>
        internal sealed class SecondItemSpecTupler : FSharpFunc<Tuple<int, int>, Tuple<int, SpecExpr>>
        {
            public SpecExpr Spec;

            internal SecondItemSpecTupler(SpecExpr spec)
            {
                this.Spec = spec;
            }

            public override Tuple<int, SpecExpr> Invoke(Tuple<int, int> transition)
            {
                return new Tuple<int, SpecExpr>(transition.Item2, Spec);
            }
        }

        /// <summary>
        /// Runs the same test as FirstItemMatcher: a pair passes only if its first item equals
        /// State.
        /// </summary>
        internal sealed class FirstItemFilter : FSharpFunc<Tuple<int, int>, bool>
        {
            public int State;

            internal FirstItemFilter(int state)
            {
                this.State = state;
            }

            public override bool Invoke(Tuple<int, int> transition)
            {
                return transition.Item1 == State;
            }
        }

        /// <summary>
        /// Does the same mapping as SecondItemSpecTupler: (2, 5) becomes (5, Spec).
        /// </summary>
        internal sealed class SecondItemSpecPairer : FSharpFunc<Tuple<int, int>, Tuple<int, SpecExpr>>
        {
            public SpecExpr Spec;

            internal SecondItemSpecPairer(SpecExpr spec)
            {
                this.Spec = spec;
            }

            public override Tuple<int, SpecExpr> Invoke(Tuple<int, int> transition)
            {
                return new Tuple<int, SpecExpr>(transition.Item2, Spec);
            }
        }

        /// <summary>
        /// Keeps a pair only when its second item equals State. With State 5, (2, 5) passes and (5,
        /// 2) does not.
        /// </summary>
        internal sealed class SecondItemMatcher : FSharpFunc<Tuple<int, int>, bool>
        {
            public int State;

            internal SecondItemMatcher(int state)
            {
                this.State = state;
            }

            public override bool Invoke(Tuple<int, int> transition)
            {
                return transition.Item2 == State;
            }
        }

        /// <summary>
        /// Keeps the first item and attaches Spec, so (2, 5) becomes (2, Spec). This is the item
        /// opposite the one SecondItemMatcher tests.
        /// </summary>
        internal sealed class FirstItemSpecPairer : FSharpFunc<Tuple<int, int>, Tuple<int, SpecExpr>>
        {
            public SpecExpr Spec;

            internal FirstItemSpecPairer(SpecExpr spec)
            {
                this.Spec = spec;
            }

            public override Tuple<int, SpecExpr> Invoke(Tuple<int, int> transition)
            {
                return new Tuple<int, SpecExpr>(transition.Item1, Spec);
            }
        }

        /// <summary>
        /// Runs the same test as SecondItemMatcher: a pair passes only if its second item equals
        /// State.
        /// </summary>
        internal sealed class SecondItemFilter : FSharpFunc<Tuple<int, int>, bool>
        {
            public int State;

            internal SecondItemFilter(int state)
            {
                this.State = state;
            }

            public override bool Invoke(Tuple<int, int> transition)
            {
                return transition.Item2 == State;
            }
        }

        /// <summary>
        /// Does the same mapping as FirstItemSpecPairer: (2, 5) becomes (2, Spec).
        /// </summary>
        internal sealed class FirstItemSpecTupler : FSharpFunc<Tuple<int, int>, Tuple<int, SpecExpr>>
        {
            public SpecExpr Spec;

            internal FirstItemSpecTupler(SpecExpr spec)
            {
                this.Spec = spec;
            }

            public override Tuple<int, SpecExpr> Invoke(Tuple<int, int> transition)
            {
                return new Tuple<int, SpecExpr>(transition.Item1, Spec);
            }
        }

        /// <summary>
        /// Second link of an int-to-int-to-Unit chain. It passes the remaining int to the inner
        /// action and returns its Unit, so only the side effect matters.
        /// </summary>
        internal sealed class IntActionWrapper : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> Inner;

            internal IntActionWrapper(FSharpFunc<int, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(int number)
            {
                return Inner.Invoke(number);
            }
        }

        /// <summary>
        /// First link of the two-int action chain. It applies the first int and wraps the one-int
        /// remainder in IntActionWrapper.
        /// </summary>
        internal sealed class IntCurriedActionBinder : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

            internal IntCurriedActionBinder(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<int, Unit> Invoke(int number)
            {
                FSharpFunc<int, Unit> next = Inner.Invoke(number);
                return new IntActionWrapper(next);
            }
        }

        /// Writes one edge of an expression's parse tree for visualization with GraphViz.
        internal sealed class DotEdgeWriter : FSharpFunc<int, Unit>
        {
            /// <summary>
            /// ostr receives every line written. SourceNode is the first node number of each edge
            /// this instance writes, and the target comes with each call.
            /// </summary>
            public TextWriter ostr;
            public int SourceNode;

            internal DotEdgeWriter(TextWriter ostr, int sourceNode)
            {
                this.ostr = ostr;
                this.SourceNode = sourceNode;
            }

            public override Unit Invoke(int targetNode)
            {
                // The format has two %d holes. PrintFormatToTextWriter therefore returns a curried
                // int-to-int-to-Unit function that writes to ostr once both ints are given. The
                // format is rebuilt on every call.
                var format = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("  node%d -> node%d\n");
                FSharpFunc<int, FSharpFunc<int, Unit>> printer =
                    PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(ostr, format);
                // InvokeFast applies both ints. The binder takes SourceNode and yields an
                // IntActionWrapper, which then takes targetNode. With SourceNode 1 and targetNode
                // 4, this writes "  node1 -> node4" and a newline.
                return FSharpFunc<int, int>.InvokeFast<Unit>(new IntCurriedActionBinder(printer), SourceNode, targetNode);
            }
        }

        /// <summary>
        /// Last link of the int, string, int, string, string chain started by
        /// IntStringIntChainBinder. It applies the final string and returns the result unchanged.
        /// </summary>
        internal sealed class StringChainWrapper : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> Inner;

            internal StringChainWrapper(FSharpFunc<string, string> inner)
            {
                this.Inner = inner;
            }

            public override string Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Applies the fourth argument, a string, and wraps the remainder in StringChainWrapper for
        /// the last string.
        /// </summary>
        internal sealed class StringPairChainWrapper : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> Inner;

            internal StringPairChainWrapper(FSharpFunc<string, FSharpFunc<string, string>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, string> Invoke(string text)
            {
                FSharpFunc<string, string> next = Inner.Invoke(text);
                return new StringChainWrapper(next);
            }
        }

        /// <summary>
        /// Applies the third argument, an int, and leaves a two-string function wrapped in
        /// StringPairChainWrapper.
        /// </summary>
        internal sealed class IntStringChainBinder : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>
        {
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> Inner;

            internal IntStringChainBinder(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(int number)
            {
                FSharpFunc<string, FSharpFunc<string, string>> next = Inner.Invoke(number);
                return new StringPairChainWrapper(next);
            }
        }

        /// <summary>
        /// Applies the second argument, a string, and passes the int-first remainder to
        /// IntStringChainBinder.
        /// </summary>
        internal sealed class StringIntChainBinder : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>
        {
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>> Inner;

            internal StringIntChainBinder(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> Invoke(string text)
            {
                FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> next = Inner.Invoke(text);
                return new IntStringChainBinder(next);
            }
        }

        /// <summary>
        /// Entry of a five-argument chain taking an int, a string, an int and two strings. For f 1
        /// "a" 2 "b" "c", this link takes 1. Each later link takes the next argument in order, and
        /// the inner function returns its string only after "c".
        /// </summary>
        internal sealed class IntStringIntChainBinder : FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>>
        {
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>> Inner;

            internal IntStringIntChainBinder(FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>> Invoke(int number)
            {
                FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>> next = Inner.Invoke(number);
                return new StringIntChainBinder(next);
            }
        }

        /// <summary>
        /// Passes a string to an inner function that returns Unit, so the call matters only for its
        /// side effect.
        /// </summary>
        internal sealed class StringActionWrapper2 : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;

            internal StringActionWrapper2(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        internal sealed partial class StringPairActionBinder : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            /// <summary>
            /// The curried two-string function returning Unit that this binder wraps.
            /// </summary>
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

            internal StringPairActionBinder(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
        }
    }
}
