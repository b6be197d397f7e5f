/*
 * Rewrites MiniC statements into static single assignment form. Each assignment to a plain
 * variable gets a fresh name, and an environment rho maps original names to their current renamed
 * expression. That environment is threaded through sequences and used to rewrite later reads.
 * ConvertStmt does the recursive walk and shares three reference cells across it: a counter for
 * fresh names, a map of declared names to types that is scoped by local declarations, and the list
 * of fresh declarations. Branches and loops evaluate their condition into a fresh boolean and get
 * merge statements from the declaration-set transformers. SSAofStmt sets up that state for one
 * statement, SSAofMiniCProgram converts every main of a program, and SimplifyAnd folds constant
 * conjunctions.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.MiniC.Types;

namespace Cyvenia.MiniC
{
    public static partial class CodeTransformations
    {
        /// <summary>
        /// Returns a triple: a set of (name, type) pairs for the assignments made, the environment
        /// that the following statement must see, and the rewritten statement. Reads are rewritten
        /// with the incoming rho. The shared refs are mutated as fresh names are drawn, so the
        /// order of recursive calls fixes which name each assignment gets.
        /// </summary>
        internal static Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement> ConvertStmt(FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<ExprC, ExprC>> RenameExpr, FSharpRef<int> abbrvVarIdx, FSharpRef<FSharpMap<string, TypeC>> allDeclarations, FSharpRef<FSharpList<Tuple<string, TypeC>>> newDeclarations, FSharpMap<string, ExprC> rho, Statement stmt) {
            // The loop lets a case replace stmt and re-dispatch with continue instead of
            // recursing; only the while case does so, and every other case returns.
            while (true) switch (stmt.Tag) {
                case Statement.Tags.SglAssign: {
                    var stmt_ = (Statement.SglAssign)stmt;
                    var e = stmt_.item2;
                    var lhse = stmt_.item1;
                    if (lhse is LhsExprC.LhsVar lhsVar) {
                        var x = lhsVar.item;
                        // The new name's type comes from the right-hand side, typed against the
                        // current declarations, and not from x's declared type.
                        var matchValue = Types.TypeOfExprC(allDeclarations.contents, e);
                        var te = matchValue.Item1;
                        var x_ = FreshVariable(abbrvVarIdx, allDeclarations, newDeclarations, te);
                        // The right side is substituted with the old rho before x is rebound. For
                        // x = x + 1, if rho maps x to a and the fresh name is b, the result is b =
                        // a + 1 and rho then maps x to b.
                        var stmt_0 = Statement.NewSglAssign(LhsExprC.NewLhsVar(x_), SubstituteExpr(rho, e));
                        var rho_ = rho.Add(x, ExprC.NewRhsVar(x_));
                        // The set holds the original name x with the type of e; this set is what
                        // the branch merge later receives.
                        return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(x, te), FSharpList<Tuple<string, TypeC>>.Empty)), rho_, stmt_0);
                    }
                    // Targets that are not plain variables, such as element writes, keep their
                    // place and are only substituted; rho is unchanged and the set is empty.
                    var lhsexp = SubstituteLhs(rho, lhse);
                    var exp = SubstituteExpr(rho, e);
                    var stmt_1 = Statement.NewSglAssign(lhsexp, exp);
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(SetModule.Empty<Tuple<string, TypeC>>(), rho, stmt_1);
                }
                case Statement.Tags.DblAssign: {
                    var stmt_ = (Statement.DblAssign)stmt;
                    var e = stmt_.item3;
                    var mle2 = stmt_.item2;
                    var lhse = stmt_.item1;
                    // Both targets are variables, so both get fresh names sharing the type of e.
                    // If x1 and x2 are the same name, the second Add replaces the first and rho
                    // maps it to xt2.
                    if (lhse is LhsExprC.LhsVar lhsVar) {
                        if (mle2 is LhsExprC.LhsVar lhsVar_) {
                            var x2 = lhsVar_.item;
                            var x1 = lhsVar.item;
                            var matchValue = Types.TypeOfExprC(allDeclarations.contents, e);
                            var te = matchValue.Item1;
                            var xt1 = FreshVariable(abbrvVarIdx, allDeclarations, newDeclarations, te);
                            var xt2 = FreshVariable(abbrvVarIdx, allDeclarations, newDeclarations, te);
                            var exp_ = SubstituteExpr(rho, e);
                            var stmta = Statement.NewDblAssign(LhsExprC.NewLhsVar(xt1), LhsExprC.NewLhsVar(xt2), exp_);
                            var rho_ = rho.Add(x1, ExprC.NewRhsVar(xt1));
                            var rho__ = rho_.Add(x2, ExprC.NewRhsVar(xt2));
                            return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(xt1, te), FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(xt2, te), FSharpList<Tuple<string, TypeC>>.Empty))), rho__, stmta);
                        }
                        // Only the first target is a variable: it gets a fresh name while the
                        // second target is substituted in place.
                        var x_ = lhsVar.item;
                        var matchValue_0 = Types.TypeOfExprC(allDeclarations.contents, e);
                        var te_0 = matchValue_0.Item1;
                        var xt_ = FreshVariable(abbrvVarIdx, allDeclarations, newDeclarations, te_0);
                        var lhsexp1_ = LhsExprC.NewLhsVar(xt_);
                        var lhsexp2_ = SubstituteLhs(rho, mle2);
                        var exp_0 = SubstituteExpr(rho, e);
                        var stmta_0 = Statement.NewDblAssign(lhsexp1_, lhsexp2_, exp_0);
                        var rho__0 = rho.Add(x_, ExprC.NewRhsVar(xt_));
                        return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(xt_, te_0), FSharpList<Tuple<string, TypeC>>.Empty)), rho__0, stmta_0);
                    }
                    // Only the second target is a variable, so the roles of the previous case are
                    // swapped.
                    if (mle2 is LhsExprC.LhsVar lhsVar__) {
                        var x = lhsVar__.item;
                        var matchValue_1 = Types.TypeOfExprC(allDeclarations.contents, e);
                        var te_1 = matchValue_1.Item1;
                        var xt_1 = FreshVariable(abbrvVarIdx, allDeclarations, newDeclarations, te_1);
                        var lhsexp1_1 = SubstituteLhs(rho, lhse);
                        var lhsexp2_1 = LhsExprC.NewLhsVar(xt_1);
                        var exp_1 = SubstituteExpr(rho, e);
                        var stmta_1 = Statement.NewDblAssign(lhsexp1_1, lhsexp2_1, exp_1);
                        var rho_1 = rho.Add(x, ExprC.NewRhsVar(xt_1));
                        return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(new FSharpSet<Tuple<string, TypeC>>(FSharpList<Tuple<string, TypeC>>.Cons(new Tuple<string, TypeC>(xt_1, te_1), FSharpList<Tuple<string, TypeC>>.Empty)), rho_1, stmta_1);
                    }
                    // Neither target is a variable, so nothing is renamed and rho passes through
                    // unchanged.
                    var lhsexp1 = SubstituteLhs(rho, lhse);
                    var lhsexp2 = SubstituteLhs(rho, mle2);
                    var exp = SubstituteExpr(rho, e);
                    var stmt_2 = Statement.NewDblAssign(lhsexp1, lhsexp2, exp);
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(SetModule.Empty<Tuple<string, TypeC>>(), rho, stmt_2);
                }
                case Statement.Tags.AssertMC: {
                    // An assertion only reads, so it is substituted and adds no names.
                    var e = ((Statement.AssertMC)stmt).item;
                    var stmt_3 = Statement.NewAssertMC(SubstituteExpr(rho, e));
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(SetModule.Empty<Tuple<string, TypeC>>(), rho, stmt_3);
                }
                case Statement.Tags.FunCall: {
                    var stmt_ = (Statement.FunCall)stmt;
                    var x = stmt_.item1;
                    var apl = stmt_.item2;
                    var x_ = x;
                    // Arguments go through RenameExpr applied to rho, not SubstituteExpr;
                    // SSAofStmt supplies EnvExprRewriterTwo.Instance here. The callee name is kept
                    // and the call rebinds nothing.
                    var apl_ = ArrayModule.Map<ExprC, ExprC>(RenameExpr.Invoke(rho), apl);
                    var stmt_0 = Statement.NewFunCall(x_, apl_);
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(SetModule.Empty<Tuple<string, TypeC>>(), rho, stmt_0);
                }
                case Statement.Tags.Sequence: {
                    var stmt_ = (Statement.Sequence)stmt;
                    var stmt2 = stmt_.item2;
                    var stmt1 = stmt_.item1;
                    // stmt1 is converted first so that its output environment feeds stmt2; the
                    // union of both sets is returned with the environment after stmt2.
                    var decs1 = ConvertStmt(RenameExpr, abbrvVarIdx, allDeclarations, newDeclarations, rho, stmt1);
                    var decs1_ = decs1.Item1;
                    var after1 = decs1.Item3;
                    var rho_ = decs1.Item2;
                    var decs2 = ConvertStmt(RenameExpr, abbrvVarIdx, allDeclarations, newDeclarations, rho_, stmt2);
                    var decs2_ = decs2.Item1;
                    var after2 = decs2.Item3;
                    var rho__ = decs2.Item2;
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(decs1_ + decs2_, rho__, Statement.NewSequence(after1, after2));
                }
                case Statement.Tags.IfThenElse: {
                    var stmt_ = (Statement.IfThenElse)stmt;
                    var stmt2 = stmt_.item3;
                    var stmt1 = stmt_.item2;
                    var e = stmt_.item1;
                    // Both branches start from the same incoming rho, so the else branch never
                    // sees names introduced in the then branch.
                    var decs1 = ConvertStmt(RenameExpr, abbrvVarIdx, allDeclarations, newDeclarations, rho, stmt1);
                    var decs1_ = decs1.Item1;
                    var after1 = decs1.Item3;
                    var rho_ = decs1.Item2;
                    var decs2 = ConvertStmt(RenameExpr, abbrvVarIdx, allDeclarations, newDeclarations, rho, stmt2);
                    var decs2_ = decs2.Item1;
                    var after2 = decs2.Item3;
                    var rho__ = decs2.Item2;
                    // The condition is evaluated once, with the pre-branch rho, into a fresh
                    // boolean that the if then tests. The same variable is handed to the merge
                    // builder.
                    var x = FreshVariable(abbrvVarIdx, allDeclarations, newDeclarations, TypeC.Cbool);
                    var exp_ = ExprC.NewRhsVar(x);
                    var stmt2_ = Statement.NewSglAssign(LhsExprC.NewLhsVar(x), SubstituteExpr(rho, e));
                    var stmt3_ = Statement.NewSequence(stmt2_, Statement.NewIfThenElse(exp_, after1, after2));
                    var decs_ = decs1_ + decs2_;
                    // The merge builder receives the union of assigned pairs, the condition
                    // variable, the then and else environments and the incoming rho. It returns
                    // the merged environment and a statement placed after the if, giving the
                    // order: condition assign; if; merge.
                    var tuple_ = FSharpFunc<FSharpSet<Tuple<string, TypeC>>, ExprC>.InvokeFast(new DeclarationSetTransformer(abbrvVarIdx, allDeclarations, newDeclarations), decs_, exp_, rho_, rho__, rho);
                    var rho___ = tuple_.Item1;
                    var stmt4_ = tuple_.Item2;
                    var stmt5_ = Statement.NewSequence(stmt3_, stmt4_);
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(decs_, rho___, stmt5_);
                }
                case Statement.Tags.WhileDo: {
                    var stmt_ = (Statement.WhileDo)stmt;
                    var stmt_0 = stmt_.item2;
                    var e_ = stmt_.item1;
                    // A while loop becomes if e then (do s while e) else Nothing. Continue
                    // re-enters the switch, so the if case handles it and its then branch reaches
                    // the do-while case.
                    stmt = Statement.NewIfThenElse(e_, Statement.NewDoWhile(stmt_0, e_), Statement.Nothing);
                    continue;
                }
                case Statement.Tags.DoWhile: {
                    var stmt_ = (Statement.DoWhile)stmt;
                    var e = stmt_.item2;
                    var stmt1 = stmt_.item1;
                    // Fresh boolean that holds the loop condition for each pass.
                    var x = FreshVariable(abbrvVarIdx, allDeclarations, newDeclarations, TypeC.Cbool);
                    var exp_ = ExprC.NewRhsVar(x);
                    // The variables the body assigns are collected from the unconverted body,
                    // before any renaming.
                    var decs = AssignedVariables(allDeclarations, stmt1);
                    // The alternate builder gets those variables, the condition variable, an empty
                    // map and rho twice. It returns the environment the body starts from and a
                    // header statement that runs at the top of every pass.
                    var tuple_ = FSharpFunc<FSharpSet<Tuple<string, TypeC>>, ExprC>.InvokeFast(new DeclarationSetTransformerAlt(abbrvVarIdx, allDeclarations, newDeclarations), decs, exp_, MapModule.Empty<string, ExprC>(), rho, rho);
                    var after1 = tuple_.Item2;
                    var rho_ = tuple_.Item1;
                    var decs1 = ConvertStmt(RenameExpr, abbrvVarIdx, allDeclarations, newDeclarations, rho_, stmt1);
                    var decs1_ = decs1.Item1;
                    var after1_ = decs1.Item3;
                    var rho__ = decs1.Item2;
                    // The header is flattened with rho__, the environment at the end of the body,
                    // so it is completed using the names the body last produced.
                    var after1__ = FlattenCndAssign(rho__, after1);
                    // The condition is substituted with rho__ so it reads this pass's values,
                    // giving do { header; body; x = e } while (x).
                    var stmt2_ = Statement.NewSglAssign(LhsExprC.NewLhsVar(x), SubstituteExpr(rho__, e));
                    var stmt3_ = Statement.NewDoWhile(Statement.NewSequence(after1__, Statement.NewSequence(after1_, stmt2_)), exp_);
                    // The returned environment is the one at the end of the body, i.e. the names
                    // written by the last pass.
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(decs1_, rho__, stmt3_);
                }
                case Statement.Tags.ForLoop: {
                    var stmt_ = (Statement.ForLoop)stmt;
                    var x = stmt_.item1;
                    var stmt1 = stmt_.item4;
                    var e1 = stmt_.item2;
                    var e2 = stmt_.item3;
                    // Bounds are substituted once with the pre-loop rho; the loop variable x
                    // itself is never renamed.
                    var e1_ = SubstituteExpr(rho, e1);
                    var e2_ = SubstituteExpr(rho, e2);
                    var y = FreshVariable(abbrvVarIdx, allDeclarations, newDeclarations, TypeC.Cbool);
                    var exp_ = ExprC.NewRhsVar(y);
                    var decs = AssignedVariables(allDeclarations, stmt1);
                    // Same scheme as the do-while case, with the same merge builder for
                    // the counted loop and its bounds stay as they were.
                    var tuple_ = FSharpFunc<FSharpSet<Tuple<string, TypeC>>, ExprC>.InvokeFast(new DeclarationSetTransformerAlt(abbrvVarIdx, allDeclarations, newDeclarations), decs, exp_, MapModule.Empty<string, ExprC>(), rho, rho);
                    var after1 = tuple_.Item2;
                    var rho_ = tuple_.Item1;
                    var decs1 = ConvertStmt(RenameExpr, abbrvVarIdx, allDeclarations, newDeclarations, rho_, stmt1);
                    var decs1_ = decs1.Item1;
                    var after1_ = decs1.Item3;
                    var rho__ = decs1.Item2;
                    var after1__ = FlattenCndAssign(rho__, after1);
                    // The flag is set to true at the end of every pass; the merge after the loop
                    // tests it.
                    var stmt2_ = Statement.NewSglAssign(LhsExprC.NewLhsVar(y), ExprC.NewConstB(true));
                    var stmt3_ = Statement.NewSequence(after1__, Statement.NewSequence(after1_, stmt2_));
                    // The merge after the loop: the names after the body if it ran (the last pass's
                    // values), else those from before the loop.
                    var tuple2_ = FSharpFunc<FSharpSet<Tuple<string, TypeC>>, ExprC>.InvokeFast(new DeclarationSetTransformer(abbrvVarIdx, allDeclarations, newDeclarations), decs, exp_, rho__, rho, rho);
                    // Result: the loop with its new body, followed by the post-loop merge
                    // statement. The merged environment is what later statements see.
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(decs1_, tuple2_.Item1, Statement.NewSequence(Statement.NewForLoop(x, e1_, e2_, stmt3_), tuple2_.Item2));
                }
                case Statement.Tags.LocDec: {
                    var stmt_ = (Statement.LocDec)stmt;
                    var stmt1 = stmt_.item2;
                    var decL = stmt_.item1;
                    // The current type map is saved, then each local declaration is added; a later
                    // entry for the same name replaces an earlier one. The body is converted with
                    // these types and the saved map is restored, so local types do not outlast the
                    // block.
                    var old = allDeclarations.contents;
                    var mutableArray = decL;
                    for (var i = 0; i < mutableArray.Length; i++) {
                        var matchValue = mutableArray[i];
                        var v = matchValue.Item1;
                        var t = matchValue.Item2;
                        allDeclarations.contents = allDeclarations.contents.Add(v, t);
                    }
                    var decs = ConvertStmt(RenameExpr, abbrvVarIdx, allDeclarations, newDeclarations, rho, stmt1);
                    var decs_ = decs.Item1;
                    var after1 = decs.Item3;
                    var rho_ = decs.Item2;
                    allDeclarations.contents = old;
                    // The declaration list is kept as is, while the body's environment is
                    // returned, so renames made inside the block stay visible after it.
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(decs_, rho_, Statement.NewLocDec(decL, after1));
                }
                case Statement.Tags.Return: {
                    var e = ((Statement.Return)stmt).item;
                    // An F# option None appears as null here, so the null check separates a bare
                    // return from one with a value.
                    if (e != null) {
                        var e_ = e.Value;
                        var stmt_ = Statement.NewReturn(FSharpOption<ExprC>.Some(SubstituteExpr(rho, e_)));
                        return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(SetModule.Empty<Tuple<string, TypeC>>(), rho, stmt_);
                    }
                    {
                        var stmt_ = Statement.NewReturn(null);
                        return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(SetModule.Empty<Tuple<string, TypeC>>(), rho, stmt_);
                    }
                }
                // A sync statement reads nothing, so it passes through unchanged.
                case Statement.Tags.CSync: {
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(SetModule.Empty<Tuple<string, TypeC>>(), rho, Statement.CSync);
                }
                default:
                    // Any other statement, Nothing included, turns into Nothing with no
                    // assignments and leaves the environment as it was.
                    return new Tuple<FSharpSet<Tuple<string, TypeC>>, FSharpMap<string, ExprC>, Statement>(SetModule.Empty<Tuple<string, TypeC>>(), rho, Statement.Nothing);
            } //match
        }
        
        /// <summary>
        /// Converts one statement with fresh state: the counter starts at 0, the declaration list
        /// is empty and the environment starts empty. It returns the fresh declarations as an array
        /// plus the converted statement; the assigned set and final environment are discarded.
        /// </summary>
        [CompilationArgumentCounts(new int[]{1, 1})]
        public static Tuple<Tuple<string, TypeC>[], Statement> SSAofStmt(Tuple<string, TypeC>[] decL, Statement stmt) {
            var RenameExpr = EnvExprRewriterTwo.Instance;
            var abbrvVarIdx = new FSharpRef<int>(0);
            var allDeclarations = new FSharpRef<FSharpMap<string, TypeC>>(MapModule.Empty<string, TypeC>());
            var newDeclarations = new FSharpRef<FSharpList<Tuple<string, TypeC>>>(FSharpList<Tuple<string, TypeC>>.Empty);
            var mutableArray = decL;
            // Seeds the type map with the given declarations, which TypeOfExprC needs to type
            // right-hand sides; for duplicate names the later entry wins.
            for (var i = 0; i < mutableArray.Length; i++) {
                var matchValue = mutableArray[i];
                var v = matchValue.Item1;
                var t = matchValue.Item2;
                allDeclarations.contents = allDeclarations.contents.Add(v, t);
            }
            var matchValue_ = ConvertStmt(RenameExpr, abbrvVarIdx, allDeclarations, newDeclarations, MapModule.Empty<string, ExprC>(), stmt);
            var stmt_ = matchValue_.Item3;
            return new Tuple<Tuple<string, TypeC>[], Statement>(ArrayModule.OfList<Tuple<string, TypeC>>(newDeclarations.contents), stmt_);
        }
        
        /// <summary>
        /// Builds a new program whose mains are converted one by one; global variables and
        /// functions are passed through unchanged.
        /// </summary>
        public static MiniCProgram SSAofMiniCProgram(MiniCProgram mcp) {
            var globVars = mcp.GlobalVars;
            var funs = mcp.Functions;
            var Mains = mcp.Mains;
            var MainsArray = Mains;
            var newMains = new Tuple<string, Statement>[MainsArray.Length];
            
            for (var i = 0; i < newMains.Length; i++) {
                var matchValue = MainsArray[i];
                var stmt = matchValue.Item2;
                var f = matchValue.Item1;
                // Each main is converted by SSAofMainStmt, which is given the whole program
                // together with the statement. The name and position of each main are kept, and an
                // empty mains array yields an empty one.
                newMains[i] = new Tuple<string, Statement>(f, SSAofMainStmt(mcp, stmt));
            }
            return new MiniCProgram(globVars, funs, newMains);
        }
        
        /// <summary>
        /// Folds a conjunction when either side is a boolean constant, checking e1 first.
        /// SimplifyAnd(true, y) gives y and SimplifyAnd(false, y) gives false. With e1 not
        /// constant, SimplifyAnd(x, true) gives x and SimplifyAnd(x, false) gives false. Otherwise
        /// it builds an AndB node.
        /// </summary>
        internal static ExprC SimplifyAnd(ExprC e1, ExprC e2) {
            if (e1 is ExprC.ConstB c1) {
                return c1.item ? e2 : e1;
            } else if (e2 is ExprC.ConstB c2) {
                return c2.item ? e1 : e2;
            } else {
                return ExprC.NewApply2(BinaryOp.AndB, e1, e2);
            }
        }
    }
}
