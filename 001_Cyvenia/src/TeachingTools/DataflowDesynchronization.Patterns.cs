// More of DataflowDesynchronization: ParseAtom (one value of
// a rule), the pp texts of patterns (the form ParseNode reads) and the Invoke of the two printing
// closures of overlapping rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Cyvenia.Core;
using Expr = Cyvenia.Core.Expressions.Expr;
using QType = Cyvenia.Core.Types.QType;

namespace Cyvenia.TeachingTools
{
    public static partial class DataflowDesynchronization
    {
        /// <summary>
        /// A value of type qty in a rule: true/false, a decimal number (signed for int), a real
        /// number, or else the name of a variable of type qty.
        /// </summary>
        internal static Expr ParseAtom(QType qty, string v)
        {
            string s = v.Trim();
            if (qty.IsQbool && (s == "true" || s == "false"))
                return Expr.NewEbool(Expressions.BoolExpr.NewBoolConst(s == "true"));
            if (qty.IsQnat && s.Length > 0 && s.All(char.IsDigit))
                return Expr.NewEnat(Expressions.NatExpr.NewNatConst(StaticEvaluation.NatDecStr2BL(s)));
            if (qty.IsQint && s.Length > 0 && s.TrimStart('+', '-').Length > 0 && s.TrimStart('+', '-').All(char.IsDigit) && s.LastIndexOfAny(new[] { '+', '-' }) <= 0)
                return Expr.NewEint(Expressions.IntExpr.NewIntConst(StaticEvaluation.IntDecStr2BL(s[0] == '+' || s[0] == '-' ? s : "+" + s)));
            if (qty.IsQreal && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double r))
                return Expr.NewEreal(Expressions.RealExpr.NewRealConst(r));
            if (s.Length == 0 || !(char.IsLetter(s[0]) || s[0] == '_') || !s.All(c => char.IsLetterOrDigit(c) || c == '_'))
                throw new Global.TeachingToolFailure("ParseAtom: no value of type " + qty.ToString() + ": " + s);
            return Expressions.MkVarExpr(Names.QName.NewBasicName(Names.InsertName(s)), qty);
        }

        public abstract partial class InputPatValue
        {
            // ⊡, or the expression
            public string pp => this is PatVar patVar ? patVar.Item.ToString() : this is PatConst patConst ? patConst.Item.ToString() : "⊡";
        }

        public abstract partial class InputPattern
        {
            // the values joined by "::", a prefix ending in "::_"
            public string pp
            {
                get
                {
                    string s = string.Join("::", Values.Select(x => x.pp));
                    if (this is FixedS)
                        return s;
                    return s.Length == 0 ? "_" : s + "::_";
                }
            }
        }

        // Prints rule i: its input patterns and the unified values of its ports.
        internal sealed partial class OverlapHandler<TPattern, TValue>
        {
            public override Unit Invoke(Tuple<IEnumerable<TPattern>, IEnumerable<TValue[]>> tupledArg)
            {
                Console.Out.Write("rule " + i.ToString(CultureInfo.InvariantCulture) + ": "
                    + string.Join(" ", tupledArg.Item1.Select(AsString)) + " : "
                    + string.Join(" ", tupledArg.Item2.Select(FormatArray)) + "\n");
                return null;
            }
        }

        // Prints the pairs of rules (i, j) of the node whose input patterns overlap, with the values
        // both accept.
        internal sealed partial class OverlapsClosure<TMap, TValues>
        {
            public override Unit Invoke(IEnumerable<Tuple<int, int, Tuple<TMap, TValues>>> overlaps)
            {
                foreach (Tuple<int, int, Tuple<TMap, TValues>> o in overlaps)
                    Console.Out.Write("node " + node.nodeName + ": rules " + o.Item1.ToString(CultureInfo.InvariantCulture) + " and "
                        + o.Item2.ToString(CultureInfo.InvariantCulture) + " overlap on "
                        + string.Join(" ", o.Item3.Item2.Select(FormatArray)) + "\n");
                return null;
            }
        }
    }
}
