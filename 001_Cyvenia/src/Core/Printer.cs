using System;
using System.Collections.Generic;
using System.Text;
using App.Configuration;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using PrnFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using PrecPrn = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Cyvenia.Core
{
    /// <summary>
    /// Pretty-printing combinators. A printer (PrnFn) writes its text piece by piece to a string
    /// sink (StrFn); a precedence printer (PrecPrn) first takes the precedence level of its
    /// context (precOut). Smaller levels bind tighter; an operator of level prec is put in
    /// parentheses when prec exceeds precOut, and 1000 is the level of a context that needs no
    /// parentheses. Operators and separators are written verbatim: spaces belong to them.
    /// Line-oriented printers (PrnIndent, the blocks and XML blocks) indent by the nesting depth
    /// kept in App.Configuration.WriterState.Depth.
    /// </summary>
    public static partial class Printer
    {
        internal static void Prn(PrecPrn p, int prec, StrFn strFn)
        {
            FSharpFunc<int, StrFn>.InvokeFast(p, prec, strFn);
        }

        /// <summary>
        /// l op r; both operands are printed at the level just below prec, so that operands of
        /// the same level get parentheses (nested operators are never ambiguous).
        /// </summary>
        public static Unit prnInfix(int prec, string op, PrecPrn l, PrecPrn r, int precOut, StrFn strFn)
        {
            bool par = prec > precOut;
            if (par) strFn.Invoke("(");
            Prn(l, prec - 1, strFn);
            strFn.Invoke(op);
            Prn(r, prec - 1, strFn);
            if (par) strFn.Invoke(")");
            return null;
        }

        /// <summary>
        /// op arg; the operand is printed at prec, so prefix operators of one level nest freely.
        /// </summary>
        public static Unit prnPrefix(int prec, string op, PrecPrn arg, int precOut, StrFn strFn)
        {
            bool par = prec > precOut;
            if (par) strFn.Invoke("(");
            strFn.Invoke(op);
            Prn(arg, prec, strFn);
            if (par) strFn.Invoke(")");
            return null;
        }

        /// <summary>
        /// arg op; the operand is printed at prec, so postfix operators of one level nest freely.
        /// </summary>
        public static Unit prnPostfix(int prec, string op, PrecPrn arg, int precOut, StrFn strFn)
        {
            bool par = prec > precOut;
            if (par) strFn.Invoke("(");
            Prn(arg, prec, strFn);
            strFn.Invoke(op);
            if (par) strFn.Invoke(")");
            return null;
        }

        /// <summary>
        /// a op1 b op2 c (as in c ? x : y); the last operand may be another ternary of the same level.
        /// </summary>
        public static Unit prnTernary(int prec, string op1, string op2, PrecPrn a, PrecPrn b, PrecPrn c, int precOut, StrFn strFn)
        {
            bool par = prec > precOut;
            if (par) strFn.Invoke("(");
            Prn(a, prec - 1, strFn);
            strFn.Invoke(op1);
            Prn(b, prec - 1, strFn);
            strFn.Invoke(op2);
            Prn(c, prec, strFn);
            if (par) strFn.Invoke(")");
            return null;
        }

        /// <summary>
        /// q x:t.body, for binders such as exists, forall, mu and nu. A space follows the
        /// quantifier word unless the word carries it.
        /// </summary>
        public static Unit prnQuant(int prec, string q, PrecPrn var, PrecPrn ty, PrecPrn body, int precOut, StrFn strFn)
        {
            bool par = prec > precOut;
            if (par) strFn.Invoke("(");
            strFn.Invoke(q.EndsWith(" ") ? q : q + " ");
            Prn(var, 1000, strFn);
            strFn.Invoke(":");
            Prn(ty, 1000, strFn);
            strFn.Invoke(".");
            Prn(body, prec, strFn);
            if (par) strFn.Invoke(")");
            return null;
        }

        internal static void PrnSeparated(string sep, IEnumerable<PrecPrn> args, StrFn strFn)
        {
            bool first = true;
            foreach (PrecPrn a in args)
            {
                if (!first) strFn.Invoke(sep);
                first = false;
                Prn(a, 1000, strFn);
            }
        }

        /// <summary>
        /// f(a1,...,an); the arguments are delimited by the parentheses and need none themselves.
        /// </summary>
        public static Unit prnFun(string f, FSharpList<PrecPrn> args, int precOut, StrFn strFn)
        {
            strFn.Invoke(f);
            strFn.Invoke("(");
            PrnSeparated(",", args, strFn);
            strFn.Invoke(")");
            return null;
        }

        /// <summary>
        /// The items one after the other with nothing between them, each at the caller's level.
        /// </summary>
        public static Unit prnSeq(IEnumerable<PrecPrn> items, int precOut, StrFn strFn)
        {
            foreach (PrecPrn a in items)
            {
                Prn(a, precOut, strFn);
            }
            return null;
        }

        /// <summary>
        /// An array literal [a1,...,an].
        /// </summary>
        public static Unit prnArr(FSharpList<PrecPrn> items, int precOut, StrFn strFn)
        {
            strFn.Invoke("[");
            PrnSeparated(",", items, strFn);
            strFn.Invoke("]");
            return null;
        }

        /// <summary>
        /// The elements of a list, each printed with prn, separated by ",".
        /// </summary>
        public static Unit prnList<T>(FSharpFunc<T, PrecPrn> prn, FSharpList<T> xs, int precOut, StrFn strFn)
        {
            PrnSeparated(",", ListModule.Map(prn, xs), strFn);
            return null;
        }

        public static FSharpList<R> prnMap<T, R>(FSharpFunc<T, R> prn, FSharpList<T> xs)
        {
            return ListModule.Map(prn, xs);
        }

        public static FSharpList<R> PrnMap<T, R>(FSharpFunc<T, R> prn, FSharpList<T> xs) => prnMap(prn, xs);

        /// <summary>
        /// The text a printer writes.
        /// </summary>
        public static string Prn2Str(PrnFn p)
        {
            StringBuilder sb = new StringBuilder();
            p.Invoke(FuncConvert.FromAction((string s) => { sb.Append(s); }));
            return sb.ToString();
        }

        /// <summary>
        /// The indentation of the current nesting depth (two spaces per level).
        /// </summary>
        public static Unit PrnIndent(StrFn strFn)
        {
            return strFn.Invoke(new string(' ', 2 * WriterState.Depth));
        }

        /// <summary>
        /// The printers one after the other, with nothing between them.
        /// </summary>
        public static Unit PrnList<T>(FSharpList<T> ps, StrFn strFn)
        {
            foreach (T p in ps)
            {
                ((PrnFn)(object)p).Invoke(strFn);
            }
            return null;
        }

        /// <summary>
        /// Each element printed by prn, one after the other.
        /// </summary>
        public static Unit PrnApp<T>(FSharpFunc<T, PrnFn> prn, FSharpList<T> xs, StrFn strFn)
        {
            foreach (T x in xs)
            {
                prn.Invoke(x).Invoke(strFn);
            }
            return null;
        }

        /// <summary>
        /// The children one nesting level deeper than the current one; each child writes its own
        /// lines.
        /// </summary>
        public static Unit PrnBlock<T>(FSharpList<T> children, StrFn strFn)
        {
            WriterState.Depth = WriterState.Depth + 1;
            try
            {
                PrnList(children, strFn);
            }
            finally
            {
                WriterState.Depth = WriterState.Depth - 1;
            }
            return null;
        }

        /// <summary>
        /// A line with the head printer, then the children as a block below it.
        /// </summary>
        public static Unit PrnParamBlock(PrnFn head, FSharpList<PrnFn> children, StrFn strFn)
        {
            PrnIndent(strFn);
            head.Invoke(strFn);
            strFn.Invoke("\n");
            return PrnBlock(children, strFn);
        }

        /// <summary>
        /// A line "label:", then the children as a block below it.
        /// </summary>
        public static Unit PrnLabelledBlock(string label, FSharpList<PrnFn> children, StrFn strFn)
        {
            PrnIndent(strFn);
            strFn.Invoke(label + ":\n");
            return PrnBlock(children, strFn);
        }

        /// <summary>
        /// XML text with the characters &amp;, &lt;, &gt; and &quot; escaped.
        /// </summary>
        internal static string XMLEscape(string s)
        {
            return (s ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        internal static void PrnXMLTag(string tag, FSharpList<Tuple<string, string>> attrs, StrFn strFn)
        {
            strFn.Invoke("<" + tag);
            foreach (Tuple<string, string> a in attrs)
            {
                strFn.Invoke(" " + a.Item1 + "=\"" + XMLEscape(a.Item2) + "\"");
            }
        }

        /// <summary>
        /// An XML element on the current line: &lt;tag a="v"&gt;children&lt;/tag&gt;, or
        /// &lt;tag a="v"/&gt; without children.
        /// </summary>
        public static Unit PrnXMLElem(string tag, FSharpList<Tuple<string, string>> attrs, FSharpList<PrnFn> children, StrFn strFn)
        {
            PrnXMLTag(tag, attrs, strFn);
            if (children.IsEmpty)
            {
                return strFn.Invoke("/>");
            }
            strFn.Invoke(">");
            PrnList(children, strFn);
            return strFn.Invoke("</" + tag + ">");
        }

        /// <summary>
        /// The printer of PrnXMLElem(tag, attrs, children).
        /// </summary>
        public static PrnFn PrnXMLElem(string tag, FSharpList<Tuple<string, string>> attrs, FSharpList<PrnFn> children)
        {
            return FuncConvert.FromFunc((StrFn strFn) => PrnXMLElem(tag, attrs, children, strFn));
        }

        /// <summary>
        /// An XML element over several lines: the opening tag on a line of its own, the children
        /// one level deeper (each writes its own lines), then the closing tag on its own line.
        /// </summary>
        public static Unit PrnXMLElemBlock(string tag, FSharpList<Tuple<string, string>> attrs, FSharpList<PrnFn> children, StrFn strFn)
        {
            PrnIndent(strFn);
            PrnXMLTag(tag, attrs, strFn);
            if (children.IsEmpty)
            {
                return strFn.Invoke("/>\n");
            }
            strFn.Invoke(">\n");
            PrnBlock(children, strFn);
            PrnIndent(strFn);
            return strFn.Invoke("</" + tag + ">\n");
        }

        /// <summary>
        /// The printer of PrnXMLElemBlock(tag, attrs, children).
        /// </summary>
        public static PrnFn PrnXMLElemBlock(string tag, FSharpList<Tuple<string, string>> attrs, FSharpList<PrnFn> children)
        {
            return FuncConvert.FromFunc((StrFn strFn) => PrnXMLElemBlock(tag, attrs, children, strFn));
        }
    }
}
