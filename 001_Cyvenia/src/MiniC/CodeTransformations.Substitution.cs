/*
 * Rewrites MiniC expressions and statements held as F# union values, using immutable F# maps from
 * variable names to expressions. SubstituteExpr replaces variable reads by mapped expressions and
 * rebuilds every node it walks. FreshVariable and the declaration writer take the same reference
 * cells: a name counter, the map of all declared variable types and a list of newly added
 * declarations, so one counter and one pair of declaration records can be carried across calls.
 * AssignedVariables reports which plain variables a statement writes. FlattenCndAssign applies a
 * substitution to the then-branches of conditional assignments.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.MiniC.Types;

namespace Cyvenia.MiniC;

public static partial class CodeTransformations
{
    /// <summary>
    /// Returns a new expression in which each variable read whose name is bound in rho is replaced
    /// by its bound expression; unbound names stay as they are. For example, rho {a ↦ b+1} turns
    /// a*a into (b+1)*(b+1). The replacement expressions are inserted as found and are not
    /// substituted again.
    /// </summary>
    internal static ExprC SubstituteExpr(FSharpMap<string, ExprC> rho, ExprC e)
    {
        // Curried converter; applying it to rho gives the per-element rewrite used for the
        // array-valued cases below (function arguments, array literals, tuple literals).
        FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<ExprC, ExprC>> convert = EnvExprRewriterOne.Instance;
        switch (e.Tag)
        {
            case 0:
            {
                var name = ((ExprC.RhsVar)e).Item;
                try
                {
                    // MapModule.Find throws KeyNotFoundException when the name is absent; the
                    // catch turns that into "leave the variable untouched".
                    return MapModule.Find(name, rho);
                }
                catch (Exception)
                {
                    // Any exception from the lookup is caught here, so an unbound variable returns
                    // the original node instead of failing.
                    return e;
                }
            }
            case 1:
                // Constant cases build a fresh node with the same payload rather than returning e.
                return ExprC.NewConstB(((ExprC.ConstB)e).Item);
            case 2:
                return ExprC.NewConstN(((ExprC.ConstN)e).Item);
            case 3:
                return ExprC.NewConstZ(((ExprC.ConstZ)e).Item);
            case 4:
            {
                var apply1 = (ExprC.Apply1)e;
                var op = apply1.Item1;
                var arg = apply1.Item2;
                return ExprC.NewApply1(op, SubstituteExpr(rho, arg));
            }
            case 5:
            {
                var apply2 = (ExprC.Apply2)e;
                var op = apply2.Item1;
                var right = apply2.Item3;
                var left = apply2.Item2;
                return ExprC.NewApply2(op, SubstituteExpr(rho, left), SubstituteExpr(rho, right));
            }
            case 6:
            {
                var cndExpr = (ExprC.CndExpr)e;
                var thenExpr = cndExpr.Item2;
                var elseExpr = cndExpr.Item3;
                var condition = cndExpr.Item1;
                return ExprC.NewCndExpr(SubstituteExpr(rho, condition), SubstituteExpr(rho, thenExpr), SubstituteExpr(rho, elseExpr));
            }
            case 7:
            {
                var funApp = (ExprC.FunApp)e;
                var funId = funApp.Item1;
                var args = funApp.Item2;
                // The function identifier is kept; only the argument expressions are rewritten, in
                // order, into a new array of the same length.
                FSharpFunc<ExprC, ExprC> converter = convert.Invoke(rho);
                if (args == null)
                {
                    // A null argument array is rejected before any element is touched.
                    throw new ArgumentNullException("array");
                }
                ExprC[] array = new ExprC[args.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = converter.Invoke(args[i]);
                }
                return ExprC.NewFunApp(funId, array);
            }
            case 8:
            {
                var arrAcc = (ExprC.RhsArrAcc)e;
                var target = arrAcc.Item1;
                var index = arrAcc.Item2;
                // The array target is an lvalue, so it goes through SubstituteLhs, while the index
                // is an ordinary expression and is substituted here.
                return ExprC.NewRhsArrAcc(SubstituteLhs(rho, target), SubstituteExpr(rho, index));
            }
            case 9:
            {
                var tupAcc = (ExprC.RhsTupAcc)e;
                var target = tupAcc.Item1;
                var index = tupAcc.Item2;
                // Only the target is rewritten; the tuple index is passed through unchanged.
                return ExprC.NewRhsTupAcc(SubstituteLhs(rho, target), index);
            }
            case 10:
            {
                var elements = ((ExprC.ArrNew)e).Item;
                FSharpFunc<ExprC, ExprC> converter2 = convert.Invoke(rho);
                if (elements == null)
                {
                    throw new ArgumentNullException("array");
                }
                ExprC[] array3 = new ExprC[elements.Length];
                for (int j = 0; j < array3.Length; j++)
                {
                    array3[j] = converter2.Invoke(elements[j]);
                }
                return ExprC.NewArrNew(array3);
            }
            // Every tag not matched above is cast to TupNew; a node of any other kind reaching
            // here would throw InvalidCastException.
            default:
            {
                var components = ((ExprC.TupNew)e).Item;
                FSharpFunc<ExprC, ExprC> converter3 = convert.Invoke(rho);
                if (components == null)
                {
                    throw new ArgumentNullException("array");
                }
                ExprC[] array5 = new ExprC[components.Length];
                for (int k = 0; k < array5.Length; k++)
                {
                    array5[k] = converter3.Invoke(components[k]);
                }
                return ExprC.NewTupNew(array5);
            }
        }
    }

    /// <summary>
    /// Creates a new variable name of the form "_x" followed by the counter value, then advances
    /// the counter and records the name with type ty in both declaration cells. With the counter at
    /// 3 the result is "_x3" and the counter becomes 4.
    /// </summary>
    internal static string FreshVariable(FSharpRef<int> abbrvVarIdx, FSharpRef<FSharpMap<string, TypeC>> allDeclarations, FSharpRef<FSharpList<Tuple<string, TypeC>>> newDeclarations, TypeC ty)
    {
        // Invariant culture keeps the digits the same on every machine locale.
        string text = "_x" + abbrvVarIdx.contents.ToString(System.Globalization.CultureInfo.InvariantCulture);
        // Checked arithmetic makes the counter throw OverflowException at int.MaxValue instead of
        // wrapping to a negative number and reusing names.
        abbrvVarIdx.contents = checked(abbrvVarIdx.contents + 1);
        // F# Map.Add replaces any existing binding for the same name, so a clash would overwrite
        // the stored type.
        allDeclarations.contents = allDeclarations.contents.Add(text, ty);
        // Consing puts the newest declaration first, so newDeclarations lists names in reverse
        // order of creation.
        newDeclarations.contents = FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(text, ty), newDeclarations.contents);
        return text;
    }

    /// <summary>
    /// Collects the (name, type) pairs of plain variables that stmt assigns, with each type looked
    /// up through TypeOfLhsExprC in the current declarations. Assignments to array elements or
    /// tuple components add nothing.
    /// </summary>
    internal static FSharpSet<Tuple<string, TypeC>> AssignedVariables(FSharpRef<FSharpMap<string, TypeC>> allDeclarations, Statement stmt)
    {
        // The loop replaces recursion for the statement kinds that just step into one inner
        // statement; the branches that combine two parts still recurse.
        while (true)
        {
            switch (stmt.Tag)
            {
                case 1:
                {
                    var lhs = ((Statement.SglAssign)stmt).Item1;
                    // Only a bare variable target counts; other lvalue kinds yield an empty set.
                    if (lhs is LhsExprC.LhsVar)
                    {
                        var name = ((LhsExprC.LhsVar)lhs).Item;
                        var tuple = Types.TypeOfLhsExprC(allDeclarations.contents, lhs);
                        var type = tuple.Item1;
                        return new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(name, type), FSharpList<Tuple<string, TypeC>>.Empty));
                    }
                    return new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Empty);
                }
                case 2:
                {
                    // A double assignment contributes each of its targets that is a bare variable:
                    // both, one or none. For example, x, a[i] := … gives only x with its type.
                    var dblAssign = (Statement.DblAssign)stmt;
                    var secondLhs = dblAssign.Item2;
                    var firstLhs = dblAssign.Item1;
                    if (firstLhs is LhsExprC.LhsVar)
                    {
                        var firstVar = (LhsExprC.LhsVar)firstLhs;
                        if (secondLhs is LhsExprC.LhsVar)
                        {
                            var secondName = ((LhsExprC.LhsVar)secondLhs).Item;
                            var firstName = firstVar.Item;
                            var tuple2 = Types.TypeOfLhsExprC(allDeclarations.contents, firstLhs);
                            var firstType = tuple2.Item1;
                            var tuple3 = Types.TypeOfLhsExprC(allDeclarations.contents, secondLhs);
                            var secondType = tuple3.Item1;
                            return new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(firstName, firstType), FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(secondName, secondType), FSharpList<Tuple<string, TypeC>>.Empty)));
                        }
                        var onlyName = firstVar.Item;
                        var tuple4 = Types.TypeOfLhsExprC(allDeclarations.contents, firstLhs);
                        var onlyType = tuple4.Item1;
                        return new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(onlyName, onlyType), FSharpList<Tuple<string, TypeC>>.Empty));
                    }
                    if (secondLhs is LhsExprC.LhsVar)
                    {
                        var secondOnlyName = ((LhsExprC.LhsVar)secondLhs).Item;
                        var tuple5 = Types.TypeOfLhsExprC(allDeclarations.contents, secondLhs);
                        var secondOnlyType = tuple5.Item1;
                        return new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(secondOnlyName, secondOnlyType), FSharpList<Tuple<string, TypeC>>.Empty));
                    }
                    return new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Empty);
                }
                // These two statement kinds and the default case add no assigned variables.
                case 3:
                    return new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Empty);
                case 4:
                    return new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Empty);
                // The union of both halves; a pair found in both appears once because the result
                // is a set.
                case 5:
                {
                    var sequence = (Statement.Sequence)stmt;
                    var second = sequence.Item2;
                    var first = sequence.Item1;
                    var s = AssignedVariables(allDeclarations, first);
                    var s2 = AssignedVariables(allDeclarations, second);
                    return s + s2;
                }
                // Both branches are collected and unioned, because a variable may be written on
                // either path; the condition in Item1 is not inspected.
                case 6:
                {
                    var ifThenElse = (Statement.IfThenElse)stmt;
                    var thenStmt = ifThenElse.Item2;
                    var elseStmt = ifThenElse.Item3;
                    var s = AssignedVariables(allDeclarations, thenStmt);
                    var s2 = AssignedVariables(allDeclarations, elseStmt);
                    return s + s2;
                }
                // For the loop kinds and local declarations, only the one inner statement selected
                // here is scanned, by looping again with it.
                case 7:
                {
                    stmt = ((Statement.WhileDo)stmt).Item2;
                    break;
                }
                case 8:
                {
                    stmt = ((Statement.DoWhile)stmt).Item1;
                    break;
                }
                case 9:
                {
                    stmt = ((Statement.ForLoop)stmt).Item4;
                    break;
                }
                case 10:
                {
                    stmt = ((Statement.LocDec)stmt).Item2;
                    break;
                }
                default:
                    return new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Empty);
            }
        }
    }

    /// <summary>
    /// Wraps the shared cells and the write set writeS in a DeclarationRewriteState, returned as a
    /// curried function from an expression and three maps to a pair of map and statement. Because
    /// it holds the same reference cells, changes it makes through them are seen by every other
    /// holder of those cells.
    /// </summary>
    internal static FSharpFunc<ExprC, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>>> CreateDeclarationWriter(FSharpRef<int> abbrvVarIdx, FSharpRef<FSharpMap<string, TypeC>> allDeclarations, FSharpRef<FSharpList<Tuple<string, TypeC>>> newDeclarations, IEnumerable<Tuple<string, TypeC>> writeS)
    {
        return new DeclarationRewriteState(abbrvVarIdx, allDeclarations, newDeclarations, writeS);
    }

    /// <summary>
    /// Substitutes rhoNew into the then-branch of conditional assignments, leaving the condition
    /// and else-branch as they were. With rhoNew {y ↦ 5}, x := c ? y : z becomes x := c ? 5 : z.
    /// </summary>
    internal static Statement FlattenCndAssign(FSharpMap<string, ExprC> rhoNew, Statement stmt)
    {
        switch (stmt.Tag)
        {
            case 5:
            {
                var sequence = (Statement.Sequence)stmt;
                // A sequence is processed only when its first statement is an assignment whose
                // right side is a conditional expression; the rest is then handled by a recursive
                // call.
                if (sequence.Item1 is Statement.SglAssign sglAssign && sglAssign.Item2 is ExprC.CndExpr cndExpr)
                {
                    var thenExpr = cndExpr.Item2;
                    var elseExpr = cndExpr.Item3;
                    var rest = sequence.Item2;
                    var lhs = sglAssign.Item1;
                    var condition = cndExpr.Item1;
                    var stmt2 = FlattenCndAssign(rhoNew, rest);
                    // The then-branch is the only part rewritten; the original condition and
                    // else-expression are reused unchanged in the new node.
                    var e = SubstituteExpr(rhoNew, thenExpr);
                    var head = Statement.NewSglAssign(lhs, ExprC.NewCndExpr(condition, e, elseExpr));
                    return Statement.NewSequence(head, stmt2);
                }
                // If the head is not such an assignment, the whole sequence, including its tail,
                // is returned untouched.
                return stmt;
            }
            // A lone assignment with a conditional right side gets the same then-branch
            // substitution as a sequence head.
            case 1:
            {
                var sglAssign2 = (Statement.SglAssign)stmt;
                if (sglAssign2.Item2 is ExprC.CndExpr cndExpr2)
                {
                    var thenExpr = cndExpr2.Item2;
                    var elseExpr = cndExpr2.Item3;
                    var lhs = sglAssign2.Item1;
                    var condition = cndExpr2.Item1;
                    var exp = SubstituteExpr(rhoNew, thenExpr);
                    return Statement.NewSglAssign(lhs, ExprC.NewCndExpr(condition, exp, elseExpr));
                }
                return stmt;
            }
            // All other statements are returned as the same object, unchanged.
            default:
                return stmt;
        }
    }
}
