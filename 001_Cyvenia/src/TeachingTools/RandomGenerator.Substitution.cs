/*
 * Rewrites propositional formulas of the BoolExpr union and prints a step-by-step elimination of
 * their quantified variables. ConvertOldToNew and ConvertNewToOld move variables between plain and
 * BoolNext-wrapped form by rebuilding the tree node by node, and both throw TeachingToolFailure on
 * a node kind they do not test for. SubstituteExpr replaces each subterm structurally equal to a
 * given expression, and PrintVariableExpansion uses it to expand variables one at a time, writing
 * one text line per step to a StreamWriter. FormatQuantifiedVars and FormatFormulaText build the
 * text of each intermediate formula, still quantified over the variables left.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using QName = Cyvenia.Core.Names.QName;
using TeachingToolFailure = Cyvenia.Core.Global.TeachingToolFailure;

namespace Cyvenia.TeachingTools;

public static partial class RandomGenerator {
    /// <summary>
    /// Wraps each variable in BoolNext and copies every other node, so x ∧ ¬y becomes next(x) ∧
    /// ¬next(y). A BoolNext already present is kept and its contents converted, so next(x) becomes
    /// next(next(x)). Quantifier binder fields are copied unchanged and only the body is converted.
    /// </summary>
    internal static BoolExpr ConvertOldToNew(BoolExpr phi) {
        if (phi.IsBoolVar) {
            QName x = ((BoolExpr.BoolVar) phi).item;
            return BoolExpr.NewBoolNext(BoolExpr.NewBoolVar(x));
        }
        if (phi.IsBoolConst) {
            bool b = ((BoolExpr.BoolConst) phi).item;
            return BoolExpr.NewBoolConst(b);
        }
        if (phi.IsBoolNeg) {
            var psi = ((BoolExpr.BoolNeg) phi).item;
            return BoolExpr.NewBoolNeg(ConvertOldToNew(psi));
        }
        if (phi.IsBoolConj) {
            var tmp = (BoolExpr.BoolConj) phi;
            BoolExpr psi1 = tmp.item1;
            BoolExpr psi2 = tmp.item2;
            return BoolExpr.NewBoolConj(ConvertOldToNew(psi1), ConvertOldToNew(psi2));
        }
        if (phi.IsBoolDisj) {
            var tmp1 = (BoolExpr.BoolDisj) phi;
            BoolExpr psi3 = tmp1.item1;
            BoolExpr psi4 = tmp1.item2;
            return BoolExpr.NewBoolDisj(ConvertOldToNew(psi3), ConvertOldToNew(psi4));
        }
        if (phi.IsBoolImpl) {
            var tmp2 = (BoolExpr.BoolImpl) phi;
            BoolExpr psi5 = tmp2.item1;
            BoolExpr psi6 = tmp2.item2;
            return BoolExpr.NewBoolImpl(ConvertOldToNew(psi5), ConvertOldToNew(psi6));
        }
        if (phi.IsBoolEqu) {
            var tmp3 = (BoolExpr.BoolEqu) phi;
            BoolExpr psi7 = tmp3.item1;
            BoolExpr psi8 = tmp3.item2;
            return BoolExpr.NewBoolEqu(ConvertOldToNew(psi7), ConvertOldToNew(psi8));
        }
        if (phi.IsBoolIte) {
            var tmp4 = (BoolExpr.BoolIte) phi;
            BoolExpr psi9 = tmp4.item1;
            BoolExpr psi10 = tmp4.item2;
            BoolExpr psi11 = tmp4.item3;
            return BoolExpr.NewBoolIte(ConvertOldToNew(psi9), ConvertOldToNew(psi10), ConvertOldToNew(psi11));
        }
        if (phi.IsBoolNext) {
            var psi12 = ((BoolExpr.BoolNext) phi).item;
            return BoolExpr.NewBoolNext(ConvertOldToNew(psi12));
        }
        if (phi.IsBoolExists) {
            var v = (BoolExpr.BoolExists) phi;
            return BoolExpr.NewBoolExists(v.item1, v.item2, ConvertOldToNew(v.item3));
        }
        if (phi.IsBoolForall) {
            var v1 = (BoolExpr.BoolForall) phi;
            return BoolExpr.NewBoolForall(v1.item1, v1.item2, ConvertOldToNew(v1.item3));
        }
        // Reached for any BoolExpr case not tested above.
        throw new TeachingToolFailure("old2new: no propositional logic");
    }

    /// <summary>
    /// Strips one BoolNext from each directly wrapped variable, so next(x) becomes x. A plain
    /// variable also stays x, so the result does not show which variables were wrapped.
    /// </summary>
    internal static BoolExpr ConvertNewToOld(BoolExpr phi) {
        if (phi.IsBoolNext) {
            var tmp = (BoolExpr.BoolNext) phi;
            // Only a BoolNext directly over a variable is removed; any other BoolNext is kept and
            // its contents converted, so next(next(x)) becomes next(x).
            if (tmp.item.IsBoolVar) {
                QName x1 = ((BoolExpr.BoolVar) tmp.item).item;
                return BoolExpr.NewBoolVar(x1);
            }
            return BoolExpr.NewBoolNext(ConvertNewToOld(tmp.item));
        }

        if (phi.IsBoolVar) {
            QName x2 = ((BoolExpr.BoolVar) phi).item;
            return BoolExpr.NewBoolVar(x2);
        }

        if (phi.IsBoolConst) {
            bool b = ((BoolExpr.BoolConst) phi).item;
            return BoolExpr.NewBoolConst(b);
        }

        if (phi.IsBoolNeg) {
            var psi1 = ((BoolExpr.BoolNeg) phi).item;
            return BoolExpr.NewBoolNeg(ConvertNewToOld(psi1));
        }

        if (phi.IsBoolConj) {
            var tmp2 = (BoolExpr.BoolConj) phi;
            BoolExpr psi2 = tmp2.item1;
            BoolExpr psi3 = tmp2.item2;
            return BoolExpr.NewBoolConj(ConvertNewToOld(psi2), ConvertNewToOld(psi3));
        }

        if (phi.IsBoolDisj) {
            var tmp3 = (BoolExpr.BoolDisj) phi;
            BoolExpr psi4 = tmp3.item1;
            BoolExpr psi5 = tmp3.item2;
            return BoolExpr.NewBoolDisj(ConvertNewToOld(psi4), ConvertNewToOld(psi5));
        }

        if (phi.IsBoolImpl) {
            var tmp4 = (BoolExpr.BoolImpl) phi;
            BoolExpr psi6 = tmp4.item1;
            BoolExpr psi7 = tmp4.item2;
            return BoolExpr.NewBoolImpl(ConvertNewToOld(psi6), ConvertNewToOld(psi7));
        }

        if (phi.IsBoolEqu) {
            var tmp5 = (BoolExpr.BoolEqu) phi;
            BoolExpr psi8 = tmp5.item1;
            BoolExpr psi9 = tmp5.item2;
            return BoolExpr.NewBoolEqu(ConvertNewToOld(psi8), ConvertNewToOld(psi9));
        }

        if (phi.IsBoolIte) {
            var tmp6 = (BoolExpr.BoolIte) phi;
            BoolExpr psi10 = tmp6.item1;
            BoolExpr psi11 = tmp6.item2;
            BoolExpr psi12 = tmp6.item3;
            return BoolExpr.NewBoolIte(ConvertNewToOld(psi10), ConvertNewToOld(psi11), ConvertNewToOld(psi12));
        }

        if (phi.IsBoolExists) {
            var v = (BoolExpr.BoolExists) phi;
            return BoolExpr.NewBoolExists(v.item1, v.item2, ConvertNewToOld(v.item3));
        }
        if (phi.IsBoolForall) {
            var v1 = (BoolExpr.BoolForall) phi;
            return BoolExpr.NewBoolForall(v1.item1, v1.item2, ConvertNewToOld(v1.item3));
        }
        throw new TeachingToolFailure("new2old: no propositional logic");
    }

    /// <summary>
    /// Returns phi with each subterm structurally equal to vExpr replaced by vConst. The whole node
    /// is compared first, so a match returns vConst without looking inside it. Connectives are
    /// rebuilt through the Mk constructors rather than the New ones.
    /// </summary>
    internal static BoolExpr SubstituteExpr(BoolExpr vExpr, BoolExpr vConst, BoolExpr phi) {
        // F# generic equality compares union values by structure, so two separately built copies
        // of the same formula match.
        if (phi.Equals(vExpr, LanguagePrimitives.GenericEqualityComparer)) {
            return vConst;
        }

        if (phi.IsBoolNeg) {
            var psi = ((BoolExpr.BoolNeg) phi).item;
            return MkBoolNeg(SubstituteExpr(vExpr, vConst, psi));
        }

        if (phi.IsBoolConj) {
            var tmp = (BoolExpr.BoolConj) phi;
            BoolExpr psi1 = tmp.item1;
            BoolExpr psi2 = tmp.item2;
            return MkBoolConj(SubstituteExpr(vExpr, vConst, psi1), SubstituteExpr(vExpr, vConst, psi2));
        }

        if (phi.IsBoolDisj) {
            var tmp1 = (BoolExpr.BoolDisj) phi;
            BoolExpr psi3 = tmp1.item1;
            BoolExpr psi4 = tmp1.item2;
            return MkBoolDisj(SubstituteExpr(vExpr, vConst, psi3), SubstituteExpr(vExpr, vConst, psi4));
        }

        if (phi.IsBoolImpl) {
            var tmp2 = (BoolExpr.BoolImpl) phi;
            BoolExpr psi5 = tmp2.item1;
            BoolExpr psi6 = tmp2.item2;
            return MkBoolImpl(SubstituteExpr(vExpr, vConst, psi5), SubstituteExpr(vExpr, vConst, psi6));
        }

        if (phi.IsBoolEqu) {
            var tmp3 = (BoolExpr.BoolEqu) phi;
            BoolExpr psi7 = tmp3.item1;
            BoolExpr psi8 = tmp3.item2;
            return MkBoolEqu(SubstituteExpr(vExpr, vConst, psi7), SubstituteExpr(vExpr, vConst, psi8));
        }

        if (phi.IsBoolIte) {
            var tmp4 = (BoolExpr.BoolIte) phi;
            BoolExpr psi9 = tmp4.item1;
            BoolExpr psi10 = tmp4.item2;
            BoolExpr psi11 = tmp4.item3;
            return MkBoolIte(SubstituteExpr(vExpr, vConst, psi9), SubstituteExpr(vExpr, vConst, psi10),
                SubstituteExpr(vExpr, vConst, psi11));
        }

        // The child of BoolNext is not searched: with vExpr = x, next(x) comes back as next(x).
        // Only a vExpr equal to the whole BoolNext node replaces it, through the check above.
        if (phi.IsBoolNext) {
            var v = (BoolExpr.BoolNext) phi;
            return BoolExpr.NewBoolNext(v.item);
        }

        // Binder fields are kept and only the body is searched, whatever variables it binds.
        if (phi.IsBoolExists) {
            var v1 = (BoolExpr.BoolExists) phi;
            return BoolExpr.NewBoolExists(v1.item1, v1.item2, SubstituteExpr(vExpr, vConst, v1.item3));
        }
        if (phi.IsBoolForall) {
            var v2 = (BoolExpr.BoolForall) phi;
            return BoolExpr.NewBoolForall(v2.item1, v2.item2, SubstituteExpr(vExpr, vConst, v2.item3));
        }

        // Variables, constants and any other node that did not equal vExpr are returned as they
        // are.
        return phi;
    }

    /// <summary>
    /// Renders phi prefixed by quantS, the variable and a dot for each list element, nesting to the
    /// right: with quantS "E", varL [x; y] and phi p the text is "Ex.Ey.p". An empty list yields
    /// just phi. Formatting uses the invariant culture.
    /// </summary>
    internal static string FormatQuantifiedVars<a, b>(string quantS, FSharpList<a> varL, b phi) {
        // In an F# list only the empty list has a null tail, so this is the empty-list test.
        if (varL.TailOrNull is null) {
            return FormattableString.Invariant($"{phi}");
        }
        FSharpList<a> b1 = varL;
        FSharpList<a> rest = b1.TailOrNull;
        a var = b1.HeadOrDefault;
        return FormattableString.Invariant($"{quantS}{(object) var}.{FormatQuantifiedVars(quantS, rest, phi)}");
    }

    /// <summary>
    /// Adds a new2old(...) wrapper around the quantified text when printNew2Old is set.
    /// </summary>
    internal static string FormatFormulaText<a, b, c>(bool printNew2Old, string quantS, a boolOp, FSharpList<b> varL, c phi) {
        return printNew2Old
            ? $"new2old({FormatQuantifiedVars(quantS, varL, phi)})"
            : FormatQuantifiedVars(quantS, varL, phi);
    }

    /// <summary>
    /// Expands the variables of varL in list order, replacing phi at each step with boolOp applied
    /// to phi[var:=true] and phi[var:=false], and returns the formula once no variable is left.
    /// With varL [x; y] it writes two lines: the first shows the x-expanded formula still
    /// quantified over y, the second the fully expanded one.
    /// </summary>
    internal static BoolExpr PrintVariableExpansion(
        FSharpList<BoolExpr> nowL,
        FSharpList<BoolExpr> nxtL,
        StreamWriter ostr,
        bool printNew2Old,
        string quantS,
        FSharpFunc<Tuple<BoolExpr, BoolExpr>, BoolExpr> boolOp,
        FSharpList<BoolExpr> varL,
        BoolExpr phi) {
        while (varL.TailOrNull != null) {
            FSharpList<BoolExpr> a1 = varL;
            FSharpList<BoolExpr> rest = a1.TailOrNull;
            BoolExpr var = a1.HeadOrDefault;
            // Both substitutions start from the current phi, which already has earlier variables
            // expanded.
            BoolExpr psi1 = SubstituteExpr(var, BoolExpr.NewBoolConst(true), phi);
            BoolExpr psi2 = SubstituteExpr(var, BoolExpr.NewBoolConst(false), phi);
            BoolExpr varNew = boolOp.Invoke(new Tuple<BoolExpr, BoolExpr>(psi1, psi2));
            // rest, not varL, is passed so the printed formula is quantified only over the
            // variables not yet expanded.
            string psiStr = FormatFormulaText(printNew2Old, quantS, boolOp, rest, varNew);
            // The formula text goes through RenameStateVars with nowL and nxtL before writing;
            // each line starts with "= " and ends with two backslashes and a newline.
            ostr.Write($"= {RenameStateVars(nowL, nxtL, psiStr)} \\\\\n");
            // Updating phi and varL together carries each step's result into the next iteration;
            // an empty varL writes nothing and returns phi unchanged.
            phi = varNew;
            varL = rest;
        }

        return phi;
    }

    /// <summary>
    /// Returns the Instance member of the nested EmptyTupleFormatter type for the given type
    /// arguments.
    /// </summary>
    internal static FSharpFunc<Tuple<a, b>, string> GetPairToStringFunc<a, b>() {
        return RandomGenerator.EmptyTupleFormatter<a, b>.Instance;
    }

    /// <summary>
    /// Returns the Instance member of the nested PrefixedFormatter type for the given type
    /// argument.
    /// </summary>
    internal static FSharpFunc<a, string> GetToStringFunc<a>() {
        return RandomGenerator.PrefixedFormatter<a>.Instance;
    }
}
