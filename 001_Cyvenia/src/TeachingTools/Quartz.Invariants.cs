/*
 * Rewrites expression trees so that names pass through a supplied curried name function, and turns
 * guarded actions into guard-implies-effect formulas. It also reads a text file of safety
 * properties, each with invariants keyed by an index. The Timed* methods recurse case by case
 * through the expression unions, keeping each case's shape and changing only names and
 * sub-expressions. GuardsAsBoolExprs ties them together by building a name shifter for one step
 * and mapping every guarded action to its formula. Parsing runs ParseInvariantsFromFile,
 * ParseSafetyBlocks, ParseInvariantLines and ReadStatementLine over one shared StreamReader, so
 * the order of reads decides which lines each method sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using QName = Cyvenia.Core.Names.QName;
using QType = Cyvenia.Core.Types.QType;
using Decl = Cyvenia.Core.Declarations.Decl;
using Action = Cyvenia.Core.Actions.Action;
using TeachingToolFailure = Cyvenia.Core.Global.TeachingToolFailure;

namespace Cyvenia.TeachingTools
{
    public static partial class Quartz
    {
        /// <summary>
        /// Rebuilds a tuple expression with the same case structure. Only the TupVar name is
        /// rewritten, by calling qnFun with 0 as its first argument. Nested boolean, array, natural
        /// and general expressions go to their own Timed* rewriters. The type part tps and the
        /// tuple index of TupTupAcc are copied unchanged.
        /// </summary>
        internal static TupExpr TimedTupExpr(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun, TupExpr expr)
        {
            switch (expr.Tag)
            {
                case TupExpr.Tags.TupVar:
                    {
                        var exprTag = (TupExpr.TupVar)expr;
                        var tps = exprTag.Item2;
                        var qn = exprTag.Item1;
                        return TupExpr.NewTupVar(FSharpFunc<int, QName>.InvokeFast(qnFun, 0, qn), tps);
                    }
                case TupExpr.Tags.TupOfExprL:
                    {
                        var exprTag = (TupExpr.TupOfExprL)expr;
                        var ls = exprTag.Item;
                        // Every element of the tuple literal is rewritten through TimedExpr, and
                        // the element order is kept.
                        return TupExpr.NewTupOfExprL(ListModule.Map(FSharpFunc<Expr, Expr>.FromConverter(e => TimedExpr(qnFun, e)), ls));
                    }
                case TupExpr.Tags.TupIte:
                    {
                        var exprTag = (TupExpr.TupIte)expr;
                        var te2 = exprTag.Item3;
                        var te1 = exprTag.Item2;
                        var b = exprTag.Item1;
                        return TupExpr.NewTupIte(TimedBoolExpr(qnFun, b),
                                               TimedTupExpr(qnFun, te1),
                                               TimedTupExpr(qnFun, te2));
                    }
                case TupExpr.Tags.TupCase:
                    {
                        var exprTag = (TupExpr.TupCase)expr;
                        var te = exprTag.Item2;
                        var ls = exprTag.Item1;
                        // Both parts of each (condition, result) pair in the case list are
                        // rewritten; the separate te after the list is rewritten on its own.
                        FSharpFunc<Tuple<BoolExpr, TupExpr>, Tuple<BoolExpr, TupExpr>> nL = FSharpFunc<Tuple<BoolExpr, TupExpr>, Tuple<BoolExpr, TupExpr>>.FromConverter(p =>
                          Tuple.Create(TimedBoolExpr(qnFun, p.Item1), TimedTupExpr(qnFun, p.Item2)));
                        return TupExpr.NewTupCase(ListModule.Map(nL, ls), TimedTupExpr(qnFun, te));
                    }
                case TupExpr.Tags.TupArrAcc:
                    {
                        var exprTag = (TupExpr.TupArrAcc)expr;
                        var ne = exprTag.Item2;
                        var ae = exprTag.Item1;
                        return TupExpr.NewTupArrAcc(TimedArrExpr(qnFun, ae), TimedNatExpr(qnFun, ne));
                    }
                case TupExpr.Tags.TupTupAcc:
                    {
                        var exprTag = (TupExpr.TupTupAcc)expr;
                        var te = exprTag.Item1;
                        var n = exprTag.Item2;
                        return TupExpr.NewTupTupAcc(TimedTupExpr(qnFun, te), n);
                    }
                // Reached only for a TupExpr case not listed above, so adding a case to the union
                // needs a matching branch here.
                default: throw new Exception("Any TupExpr-case must follow the pattern:"
                        + " TupExpr(TeXX((StX1, ... , StXn))) (see Quartz.TimedTupExpr)");
            };
        }

        /// <summary>
        /// Dispatches on the Expr wrapper, hands the payload to the matching typed rewriter, then
        /// rewraps it in the same case, so an Ebool stays an Ebool. TimedTupExpr uses this for the
        /// elements of TupOfExprL.
        /// </summary>
        internal static Expr TimedExpr(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun, Expr expr)
        {
            switch (expr.Tag)
            {
                case Expr.Tags.Ebool:
                    {
                        var exprTag = (Expr.Ebool)expr;
                        var be = exprTag.Item;
                        return Expr.NewEbool(TimedBoolExpr(qnFun, be));
                    }
                case Expr.Tags.Ebtv:
                    {
                        var exprTag = (Expr.Ebtv)expr;
                        var be = exprTag.Item;
                        return Expr.NewEbtv(TimedBtvExpr(qnFun, be));
                    }
                case Expr.Tags.Enat:
                    {
                        var exprTag = (Expr.Enat)expr;
                        var ne = exprTag.Item;
                        return Expr.NewEnat(TimedNatExpr(qnFun, ne));
                    }
                case Expr.Tags.Eint:
                    {
                        var exprTag = (Expr.Eint)expr;
                        var ie = exprTag.Item;
                        return Expr.NewEint(TimedIntExpr(qnFun, ie));
                    }
                case Expr.Tags.Ereal:
                    {
                        var exprTag = (Expr.Ereal)expr;
                        var re = exprTag.Item;
                        return Expr.NewEreal(TimedRealExpr(qnFun, re));
                    }
                case Expr.Tags.Earr:
                    {
                        var exprTag = (Expr.Earr)expr;
                        var ae = exprTag.Item;
                        return Expr.NewEarr(TimedArrExpr(qnFun, ae));
                    }
                case Expr.Tags.Etup:
                    {
                        var exprTag = (Expr.Etup)expr;
                        var te = exprTag.Item;
                        return Expr.NewEtup(TimedTupExpr(qnFun, te));
                    }
                case Expr.Tags.Elhs:
                    {
                        var exprTag = (Expr.Elhs)expr;
                        var le = exprTag.Item;
                        return Expr.NewElhs(TimedLhsExpr(qnFun, le));
                    }
                default: throw new Exception("Any Expr-case must follow the pattern:"
                        + " Expr(EXXX(...)) (see Quartz.TimedExpr)");
            };
        }

        /// <summary>
        /// Turns one guarded action into the formula guard implies effect, with the guard rewritten
        /// by qnFun. AssignNow equates the rewritten left-hand side with the rewritten right-hand
        /// side, and Assert uses its condition as the effect. Any other action yields the constant
        /// true, which makes the whole implication trivially true.
        /// </summary>
        internal static BoolExpr TimedGuardedAction(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun, BoolExpr g, Action act)
        {
            BoolExpr gr = TimedBoolExpr(qnFun, g);
            BoolExpr body;
            switch (act.Tag)
            {
                case Action.Tags.AssignNow:
                    {
                        var exprTag = (Action.AssignNow)act;
                        var ty = exprTag.Item.Item2;
                        var expr = exprTag.Item.Item3;
                        var topLhs = exprTag.Item.Item1;

                        LhsExpr lExpr = TimedLhsExpr(qnFun, topLhs);

                        Expr timedExpr = TimedExpr(qnFun, expr);
                        // Lhs2TypeRhs gives a pair whose second item is the left-hand side as an
                        // ordinary expression, so the equation can be built with the action's
                        // declared type ty.
                        body = Expressions.MkEquExpr(ty, Expressions.Lhs2TypeRhs(lExpr).Item2, timedExpr);

                        break;
                    }
                case Action.Tags.AssignNxt:
                    {
                        var exprTag = (Action.AssignNxt)act;
                        var ty = exprTag.Item.Item2;
                        var expr = exprTag.Item.Item3;
                        var topLhs = exprTag.Item.Item1;

                        // The target goes through TimedNxtLhsExpr instead of TimedLhsExpr, while
                        // the right-hand side uses the same TimedExpr as AssignNow.
                        LhsExpr lExpr = TimedNxtLhsExpr(qnFun, topLhs);

                        Expr timedExpr = TimedExpr(qnFun, expr);
                        body = Expressions.MkEquExpr(ty, Expressions.Lhs2TypeRhs(lExpr).Item2, timedExpr);

                        break;
                    }
                case Action.Tags.Assert:
                    {
                        var exprTag = (Action.Assert)act;
                        var be = exprTag.Item.Item2;
                        body = TimedBoolExpr(qnFun, be);
                        break;
                    }
                default:
                    {
                        // nothing to do, i.e., "true"
                        body = BoolExpr.NewBoolConst(true);
                        break;
                    }
            }
            return Expressions.MkBoolImpl(gr, body);
        }

        /// <summary>
        /// Reads lines until one ends with endS, after dropping everything from // onward and
        /// trimming, and returns them joined with no separator. With endS ";", the lines "invariant
        /// := a &gt; 0" and "  &amp;&amp; b; // note" give "invariant := a &gt; 0&amp;&amp; b;". If
        /// the stream ends first, ReadLine returns null and the Split call throws.
        /// </summary>
        internal static string ReadStatementLine(string endS, StreamReader str)
        {
            string content = (str.ReadLine()).Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim();

            if (content.EndsWith(endS))
            {
                return content;
            }

            return content + ReadStatementLine(endS, str);
        }

        /// <summary>
        /// Parses one block of invariant entries up to a line ending in }. Each entry is a line
        /// sccIndex := n; followed by a statement invariant := expr; that may span lines up to its
        /// ;. Blank or comment-only lines between entries are skipped, and the (n, invariant) pairs
        /// come back in file order.
        /// </summary>
        internal static FSharpList<Tuple<int, BoolExpr>> ParseInvariantLines(FSharpMap<QName, Decl> decls, StreamReader str)
        {
            // Comment text after // is cut before any test, so a line holding only a comment
            // counts as empty.
            var content = (str.ReadLine()).Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim();
            // skip empty lines, as between the blocks
            if (String.Equals(content, ""))
            {
                return ParseInvariantLines(decls, str);
            }
            // end of the block
            if (content.EndsWith("}"))
            {
                return FSharpList<Tuple<int, BoolExpr>>.Empty;
            }

            else
            {
                // The invariant statement is read right after the sccIndex line. Blank lines
                // before it are absorbed, because an empty line never ends with ; and adds nothing
                // to the joined text.
                var content2 = ReadStatementLine(";", str);

                // Splitting on :=, ; and //, with empty entries removed, turns "sccIndex := 3;"
                // into "sccIndex" and "3" after trimming.
                var expr1 = (from x in content.Split(new string[] { ":=", ";", "//" }, StringSplitOptions.RemoveEmptyEntries)
                             select (x.Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim()))
                                   .ToArray(); // only the first part should be used, the rest are comments
                var expr2 = (from x in content2.Split(new string[] { ":=", ";", "//" }, StringSplitOptions.RemoveEmptyEntries)
                             select (x.Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim()))
                                   .ToArray();

                // Only the first two pieces of each statement are used, so an invariant expression
                // that itself contains := or ; is cut at that point.
                if (String.Equals(expr1[0], "sccIndex") && String.Equals(expr2[0], "invariant"))
                {
                    // int.Parse uses the current culture and throws on a non-number; the exception
                    // surfaces from ParseInvariantsFromFile as a TeachingToolFailure.
                    int n = int.Parse(expr1[1]);

                    // ParseExpressionString is given decls and returns a four-part tuple; only its
                    // Expr (Item2) is kept, and GetBool takes its boolean form.
                    var outPar = Quartz.ParseExpressionString(decls, expr2[1]);

                    Expr invExpr = outPar.Item2;

                    // The head pair is built before the recursive call reads further lines, which
                    // keeps file order.
                    return FSharpList<Tuple<int, BoolExpr>>.Cons(
                        new Tuple<int, BoolExpr>(n, Expressions.GetBool(invExpr)),
                        ParseInvariantLines(decls, str));
                }
                else // Error case
                {
                    // A malformed entry ends the block early. The lines left in it, including its
                    // }, are then read by ParseSafetyBlocks, which reports and skips any that do
                    // not start with safety.
                    Console.Out.WriteLine("Syntax Error in Invariant file:\n{0}\n{1}", content, content2);

                    return FSharpList<Tuple<int, BoolExpr>>.Empty;
                }

            }
        }

        /// <summary>
        /// Reads the whole file as a sequence of blocks, each opened by a safety line and followed
        /// by invariant entries. It returns one (property, map from sccIndex to invariant) pair per
        /// block, in file order. Only the end of the stream stops it normally.
        /// </summary>
        internal static FSharpList<Tuple<BoolExpr, FSharpMap<int, BoolExpr>>> ParseSafetyBlocks(FSharpMap<QName, Decl> decls, StreamReader str)
        {

            string content = str.ReadLine();

            // end of file
            if (String.Equals(content, null))
            {
                // ReadLine returns null only at the end of the stream.
                return FSharpList<Tuple<BoolExpr, FSharpMap<int, BoolExpr>>>.Empty;
            }

            else
            {
                // Anything after // is dropped and the rest trimmed before the tests below.
                string content2 = (content.Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim());
                // skip empty lines lines
                if (String.Equals(content2, ""))
                {
                    return ParseSafetyBlocks(decls, str);
                }

                else
                {
                    // Safety property
                    if (content2.StartsWith("safety"))
                    {
                        // Drops the 6-character keyword and the line's last character. For
                        // example, "safety x > 0 {" (length 14) gives Substring(6, 7) = " x > 0 ".
                        // A line of 7 characters or fewer yields an empty expression.
                        string expr = content2.Length > 7 ? content2.Substring(6, content2.Length - 7) : String.Empty;

                        Tuple<QType, Expr, FSharpList<BoolExpr>, FSharpList<Tuple<QName, Decl>>>
                            txBsBzCzL = Quartz.ParseExpressionString(decls, expr);

                        Expr expExpr = txBsBzCzL.Item2;

                        // C# evaluates arguments left to right: the property is parsed first, then
                        // ParseInvariantLines consumes the block's lines up to }, and only then
                        // does the recursive call read the next block. Reordering these would hand
                        // lines to the wrong reader. MapModule.OfList keys the map by sccIndex, so
                        // a repeated index keeps the later invariant.
                        return FSharpList<Tuple<BoolExpr, FSharpMap<int, BoolExpr>>>.Cons(
                            new Tuple<BoolExpr, FSharpMap<int, BoolExpr>>(
                            Expressions.GetBool(expExpr), MapModule.OfList(Quartz.ParseInvariantLines(decls, str))),
                            ParseSafetyBlocks(decls, str));
                    }
                    else // Error case
                    {
                        // Any other non-empty line outside a block is reported on standard output
                        // and ignored.
                        Console.Out.Write("skipping unexpected line: {0}\n", content2);

                        return ParseSafetyBlocks(decls, str);
                    }
                }
            }
        }

        /// <summary>
        /// Opens invFile, parses all safety blocks against decls, then closes the reader. Any
        /// exception while opening or parsing becomes a TeachingToolFailure with a fixed message,
        /// and the original exception is not passed on. Examples are a missing file, a bad number,
        /// or a file that ends inside a block.
        /// </summary>
        public static FSharpList<Tuple<BoolExpr, FSharpMap<int, BoolExpr>>> ParseInvariantsFromFile(FSharpMap<QName, Decl> decls, string invFile)
        {
            try
            {
                StreamReader fileRead = new StreamReader(invFile);
                FSharpList<Tuple<BoolExpr, FSharpMap<int, BoolExpr>>> res = ParseSafetyBlocks(decls, fileRead);
                fileRead.Close();
                return res;
            }
            catch (System.Exception ex)
            {
                throw new TeachingToolFailure("Parsing Error in ParseInvariantsFromFile");
            }
        }

        /// <summary>
        /// Orders verification conditions lexicographically and returns the first nonzero result.
        /// It compares Transitions.Item1 with its own CompareTo, then Transitions.Item2,
        /// Precondition and Postcondition with the F# generic comparer. For example, equal
        /// Transitions and a smaller Precondition give a negative result without looking at
        /// Postcondition.
        /// </summary>
        internal static int CompareVerifCond(VerifCond @this, VerifCond obj, Unit unitVar)
        {
            IComparer comp = LanguagePrimitives.GenericComparer;
            var thisTransitions = @this.Transitions;
            var objTransitions = obj.Transitions;
            int num = thisTransitions.Item1.CompareTo(objTransitions.Item1);
            if (num == 0)
            {
                num = thisTransitions.Item2.CompareTo((object)objTransitions.Item2, comp);
            }
            int result;
            // The nested branches return num as soon as it is nonzero; only a tie moves on to the
            // next field.
            if (num < 0)
            {
                result = num;
            }
            else
            {
                if (num > 0)
                {
                    result = num;
                }
                else
                {
                    num = @this.Precondition.CompareTo((object)obj.Precondition, comp);
                    if (num < 0)
                    {
                        result = num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            result = num;
                        }
                        else
                        {
                            result = @this.Postcondition.CompareTo((object)obj.Postcondition, comp);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same lexicographic order as CompareVerifCond, but the comparer for the structural fields
        /// comes from the caller. A change to the field order must be made in both methods to keep
        /// them consistent.
        /// </summary>
        internal static int CompareVerifCondWith(IComparer comp, VerifCond @this, VerifCond objTemp, Unit unitVar)
        {
            var thisTransitions = @this.Transitions;
            var objTransitions = objTemp.Transitions;
            int num = thisTransitions.Item1.CompareTo(objTransitions.Item1);
            if (num == 0)
            {
                num = thisTransitions.Item2.CompareTo((object)objTransitions.Item2, comp);
            }
            int result;
            if (num < 0)
            {
                result = num;
            }
            else
            {
                if (num > 0)
                {
                    result = num;
                }
                else
                {
                    num = @this.Precondition.CompareTo((object)objTemp.Precondition, comp);
                    if (num < 0)
                    {
                        result = num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            result = num;
                        }
                        else
                        {
                            result = @this.Postcondition.CompareTo((object)objTemp.Postcondition, comp);
                        }
                    }
                }
            }
            return result;
        }

        internal static FSharpFunc<Tuple<T1, T2>, string> GetPairFormatter<T1, T2>()
        {
            // Returns the Instance member of PairFormatter<T1, T2>, typed as an F# function from a
            // pair to its string.
            return Quartz.PairFormatter<T1, T2>.Instance;
        }

        /// <summary>
        /// Renders s followed by each formatted pair, each preceded by " --". When s is
        /// IFormattable it uses the invariant culture, otherwise plain ToString, and a null s
        /// becomes "". Example: s = 5 and pairs formatted as "a" and "b" give "5 --a --b"; an empty
        /// list gives "5 --".
        /// </summary>
        internal static string FormatWithPairs<TValue, T1, T2>(TValue s, FSharpList<Tuple<T1, T2>> pL)
        {
            string text = string.Join(" --", ListModule.Map(Quartz.GetPairFormatter<T1, T2>(), pL));
            object boxed = s;
            string sText = boxed is IFormattable formattable
                ? formattable.ToString(null, CultureInfo.InvariantCulture)
                : boxed?.ToString();
            return string.Concat(sText ?? "", " --" + text);
        }

        /// <summary>
        /// Appends _i to the base name, so BasicName x with i = 2 becomes x_2, stored through
        /// Names.InsertName. PackagedName keeps its package list and suffixes only its own name.
        /// The wrapping cases keep their first item, and the type for TypemapName, and recurse into
        /// the inner QName. The suffix therefore lands on the innermost basic or packaged name.
        /// </summary>
        internal static QName SuffixQName(int i, QName qn)
        {
            switch (qn.Tag)
            {
                case QName.Tags.BasicName:
                    {
                        var qnTag = (QName.BasicName)qn;
                        var n = qnTag.Item;
                        var s = Names.NameOfIndex(n);
                        // Invariant culture keeps the rendering of i independent of the current
                        // locale.
                        return QName.NewBasicName(Names.InsertName(s + "_" + i.ToString(null, CultureInfo.InvariantCulture)));
                    }
                case QName.Tags.PackagedName:
                    {
                        var qnTag = (QName.PackagedName)qn;
                        var nL = qnTag.Item1;
                        var n = qnTag.Item2;
                        var s = Names.NameOfIndex(n);
                        return QName.NewPackagedName(nL, Names.InsertName(s + "_" + i.ToString(null, CultureInfo.InvariantCulture)));
                    }
                case QName.Tags.GenericName:
                    {
                        var qnTag = (QName.GenericName)qn;
                        var qn1 = qnTag.Item.Item2;
                        var n = qnTag.Item.Item1;
                        return QName.NewGenericName(Tuple.Create(n, SuffixQName(i, qn1)));
                    }
                case QName.Tags.InstancedName:
                    {
                        var qnTag = (QName.InstancedName)qn;
                        var qn1 = qnTag.Item.Item2;
                        var n = qnTag.Item.Item1;
                        return QName.NewInstancedName(Tuple.Create(n, SuffixQName(i, qn1)));
                    }
                case QName.Tags.IncarnatedName:
                    {
                        var qnTag = (QName.IncarnatedName)qn;
                        var qn1 = qnTag.Item.Item2;
                        var n = qnTag.Item.Item1;
                        return QName.NewIncarnatedName(Tuple.Create(n, SuffixQName(i, qn1)));
                    }
                case QName.Tags.DerivedName:
                    {
                        var qnTag = (QName.DerivedName)qn;
                        var qn1 = qnTag.Item.Item2;
                        var n = qnTag.Item.Item1;
                        return QName.NewDerivedName(Tuple.Create(n, SuffixQName(i, qn1)));
                    }
                case QName.Tags.TypemapName:
                    {
                        var qnTag = (QName.TypemapName)qn;
                        var ty = qnTag.Item.Item2;
                        var qn1 = qnTag.Item.Item3;
                        var n = qnTag.Item.Item1;
                        return QName.NewTypemapName(Tuple.Create(n, ty, SuffixQName(i, qn1)));
                    }
                // Reached for a QName case with no branch above.
                default: throw new Exception("Any QName-case must follow the pattern:"
                        + " QName.QNXX((n, qn)) (see Quartz.SuffixQName)");
            };
        }

        /// <summary>
        /// Wraps delta in a QNameShifter and returns it as a curried int to QName to QName
        /// function, the form the Timed* methods take as qnFun.
        /// </summary>
        internal static FSharpFunc<int, FSharpFunc<QName, QName>> MakeQNameShifter(int delta)
        {
            return new QNameShifter(delta);
        }

        /// <summary>
        /// Builds the name function for step t and maps every (guard, action) pair in gSet through
        /// GuardedActionTimer into a formula. The result is first an F# set, so identical formulas
        /// collapse into one. The list then comes out in the set's sorted order, not in the order
        /// the pairs were added.
        /// </summary>
        internal static FSharpList<BoolExpr> GuardsAsBoolExprs(int t, FSharpSet<Tuple<BoolExpr, Action>> gSet)
        {
            var qnFun = MakeQNameShifter(t);

            return SetModule.ToList(SetModule.Map<Tuple<BoolExpr, Action>, BoolExpr>(new GuardedActionTimer(qnFun), gSet));
        }
    }
}
