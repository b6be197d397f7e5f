/*
 * Converts an Expr into an XML printer by dispatching on its union case. Each branch unwraps the
 * case payload, hands it to the printer for that payload's type, and wraps the single result, with
 * an empty attribute list, in a printer object specific to the case. The value returned is a
 * function that takes a string-consuming callback.
 */
namespace Cyvenia.Systems;

using System;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class AifPrinter
{
    /// <summary>
    /// Cases are tested in a fixed order, Ebool through Etup, and whatever remains reaches the last
    /// branch.
    /// </summary>
    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLExpr(Expr expr)
    {
        if (expr.IsEbool)
        {
            var _data = ((Expr.Ebool)expr).Item;
            // No attributes are added at this level; every branch passes the same empty list.
            var attribs = ListModule.Empty<Tuple<string, string>>();
            // The payload is printed first, and that nested printer is the wrapper's only
            // argument.
            var args = ListModule.OfArray(new[]{PrnXMLBoolExpr(_data)});

            return new BoolExprPrinter(attribs, args);
        }
        else if (expr.IsEbtv)
        {
            var _data = ((Expr.Ebtv)expr).Item;
            var attribs = ListModule.Empty<Tuple<string, string>>();
            var args = ListModule.OfArray(new[]{PrnXMLBtvExpr(_data)});

            return new BtvExprXml(attribs, args);
        }
        else if (expr.IsEnat)
        {
            var _data = ((Expr.Enat)expr).Item;
            var attribs = ListModule.Empty<Tuple<string, string>>();
            var args = ListModule.OfArray(new[]{PrnXMLNatExpr(_data)});

            return new NatExprXml(attribs, args);
        }
        else if (expr.IsEint)
        {
            var _data = ((Expr.Eint)expr).Item;
            var attribs = ListModule.Empty<Tuple<string, string>>();
            var args = ListModule.OfArray(new[]{PrnXMLIntExpr(_data)});

            return new IntExprXml(attribs, args);
        }
        else if (expr.IsEreal)
        {
            var _data = ((Expr.Ereal)expr).Item;
            var attribs = ListModule.Empty<Tuple<string, string>>();
            var args = ListModule.OfArray(new[]{PrnXMLRealExpr(_data)});

            return new RealExprXml(attribs, args);
        }
        else if (expr.IsEarr)
        {
            var _data = ((Expr.Earr)expr).Item;
            var attribs = ListModule.Empty<Tuple<string, string>>();
            var args = ListModule.OfArray(new[]{PrnXMLArrExpr(_data)});

            return new ArrExprXml(attribs, args);
        }
        else if (expr.IsEtup)
        {
            var _data = ((Expr.Etup)expr).Item;
            var attribs = ListModule.Empty<Tuple<string, string>>();
            var args = ListModule.OfArray(new[]{PrnXMLTupExpr(_data)});

            return new TupExprXml(attribs, args);
        }
        else
        {
            // This cast is unchecked, so input reaching here must be Elhs or it throws
            // InvalidCastException.
            var _data = ((Expr.Elhs)expr).Item;
            var attribs = ListModule.Empty<Tuple<string, string>>();
            var args = ListModule.OfArray(new[]{PrnXMLLhsExpr(_data)});

            return new LhsExprXml(attribs, args);
        }
    }
}
