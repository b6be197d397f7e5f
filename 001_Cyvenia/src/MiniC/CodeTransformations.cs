/*
 * Replaces function calls in MiniC statements and programs with the bodies of the called
 * functions. ExpandStmt, ExpandExpr and ExpandLhs walk the tree together. Each returns its
 * rewritten piece along with the statements that must run before it, and the helpers merge those
 * statements while dropping Nothing. The three share mutable references: a substitution that maps
 * parameters and locals to replacement expressions, a list of result variables declared for calls
 * inside expressions, and a counter that numbers each call so its locals and result get unique
 * names. Each inlined call swaps the substitution for the callee's parameters and restores it
 * afterwards, so expansion must run strictly in the order the code is walked.
 */
using System;

namespace Cyvenia.MiniC
{
    public static partial class CodeTransformations
    {
        // ------------------------------------------------------------------
        // Helpers
        // ------------------------------------------------------------------
        
        internal static Types.ExprC LookupVarSubst(
            Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<string, Types.ExprC>> varSubst,
            string vn)
        {
            // Returns the expression bound to vn. When vn has no binding, the catch yields a plain
            // reference to vn itself, so globals and other unbound names pass through unchanged.
            try { return Microsoft.FSharp.Collections.MapModule.Find(vn, varSubst.Value); }
            catch { return Types.ExprC.NewRhsVar(vn); }
        }

        /// <summary>
        /// Sequences two statements but drops a Nothing on either side, so lists of hoisted
        /// statements stay free of empty fillers. Both checks use F# structural equality.
        /// </summary>
        internal static Types.Statement ComposeStmts(Types.Statement s1, Types.Statement s2)
        {
            var nothing = Types.Statement.Nothing;
            if (s1.Equals(nothing, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                return s2;
            if (s2.Equals(nothing, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                return s1;
            return Types.Statement.NewSequence(s1, s2);
        }

        internal static Types.Statement SequenceAll(Types.Statement[] sA)
        {
            var result = Types.Statement.Nothing;
            // Folds from the last element backwards, so the result nests to the right. Example:
            // for [a, Nothing, b], i=2 gives b, i=1 keeps b, and i=0 gives Sequence(a, b). An
            // empty array yields Nothing.
            for (int i = sA.Length - 1; i >= 0; i--)
                result = ComposeStmts(sA[i], result);
            return result;
        }

        // ------------------------------------------------------------------
        // ExpandLhs — LhsExprC expansion
        // ------------------------------------------------------------------
        internal static Tuple<Types.Statement, Types.LhsExprC> ExpandLhs(
            Microsoft.FSharp.Collections.FSharpMap<string, Types.MiniCFunction> funHash,
            Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<string, Types.ExprC>> varSubst,
            Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<Tuple<string, Types.TypeC>>> localDecls,
            Microsoft.FSharp.Core.FSharpRef<int> funIdx,
            Types.LhsExprC lhs)
        {
            // Returns the statements that must run before the target is written, paired with the
            // rewritten target.
            switch (lhs)
            {
                case Types.LhsExprC.LhsArrAcc arrAcc:
                    {
                        // The base is expanded before the index, so calls in the base get the
                        // lower numbers and their statements come first.
                        var r1 = ExpandLhs(funHash, varSubst, localDecls, funIdx, arrAcc.item1);
                        var r2 = ExpandExpr(funHash, varSubst, localDecls, funIdx, arrAcc.item2);
                        return Tuple.Create(ComposeStmts(r1.Item1, r2.Item1), Types.LhsExprC.NewLhsArrAcc(r1.Item2, r2.Item2));
                    }
                case Types.LhsExprC.LhsTupAcc tupAcc:
                    {
                        var r1 = ExpandLhs(funHash, varSubst, localDecls, funIdx, tupAcc.item1);
                        // Only the base can hold calls; the second field is kept as given.
                        return Tuple.Create(r1.Item1, Types.LhsExprC.NewLhsTupAcc(r1.Item2, tupAcc.item2));
                    }
                default:
                    {
                        // LhsVar
                        var v = (Types.LhsExprC.LhsVar)lhs;
                        // A variable target produces no statements. Its name goes through the
                        // substitution, so a parameter or renamed local becomes the expression
                        // bound to it, turned back into a target by Rhs2LhsExpr.
                        return Tuple.Create(
                            Types.Statement.Nothing,
                            Types.Rhs2LhsExpr(LookupVarSubst(varSubst, v.item)));
                    }
            }
        }

        // ------------------------------------------------------------------
        // ExpandExpr — ExprC expansion
        // ------------------------------------------------------------------
        internal static Tuple<Types.Statement, Types.ExprC> ExpandExpr(
            Microsoft.FSharp.Collections.FSharpMap<string, Types.MiniCFunction> funHash,
            Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<string, Types.ExprC>> varSubst,
            Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<Tuple<string, Types.TypeC>>> localDecls,
            Microsoft.FSharp.Core.FSharpRef<int> funIdx,
            Types.ExprC e)
        {
            // Each case returns the statements hoisted out of the expression, in evaluation order,
            // paired with the call-free expression that remains.
            switch (e)
            {
                case Types.ExprC.RhsVar rhsVar:
                    // Parameters become their argument expressions and locals become their renamed
                    // variables; other names stay as they are.
                    return Tuple.Create<Types.Statement, Types.ExprC>(Types.Statement.Nothing, LookupVarSubst(varSubst, rhsVar.item));

                // Constants hold no calls and are rebuilt unchanged.
                case Types.ExprC.ConstB constB:
                    return Tuple.Create<Types.Statement, Types.ExprC>(Types.Statement.Nothing, Types.ExprC.NewConstB(constB.item));

                case Types.ExprC.ConstN constN:
                    return Tuple.Create<Types.Statement, Types.ExprC>(Types.Statement.Nothing, Types.ExprC.NewConstN(constN.item));

                case Types.ExprC.ConstZ constZ:
                    return Tuple.Create<Types.Statement, Types.ExprC>(Types.Statement.Nothing, Types.ExprC.NewConstZ(constZ.item));

                case Types.ExprC.Apply1 apply1:
                    {
                        // item1 is carried over untouched; only the operand can hold calls.
                        var r1 = ExpandExpr(funHash, varSubst, localDecls, funIdx, apply1.item2);
                        return Tuple.Create(r1.Item1, Types.ExprC.NewApply1(apply1.item1, r1.Item2));
                    }

                case Types.ExprC.Apply2 apply2:
                    {
                        // The left operand is expanded before the right, so a call on the left
                        // gets the lower number and its statements run first.
                        var r1 = ExpandExpr(funHash, varSubst, localDecls, funIdx, apply2.item2);
                        var r2 = ExpandExpr(funHash, varSubst, localDecls, funIdx, apply2.item3);
                        return Tuple.Create(ComposeStmts(r1.Item1, r2.Item1),
                            Types.ExprC.NewApply2(apply2.item1, r1.Item2, r2.Item2));
                    }

                case Types.ExprC.CndExpr cndExpr:
                    {
                        // The third part is expanded before the second. The hoisted statements
                        // follow the same order: condition, then item3, then item2. Statements
                        // from both branches are placed before the whole expression, not under its
                        // condition.
                        var r1 = ExpandExpr(funHash, varSubst, localDecls, funIdx, cndExpr.item1);
                        var r3 = ExpandExpr(funHash, varSubst, localDecls, funIdx, cndExpr.item3);
                        var r2 = ExpandExpr(funHash, varSubst, localDecls, funIdx, cndExpr.item2);
                        return Tuple.Create(ComposeStmts(r1.Item1, ComposeStmts(r3.Item1, r2.Item1)),
                            Types.ExprC.NewCndExpr(r1.Item2, r2.Item2, r3.Item2));
                    }

                case Types.ExprC.RhsArrAcc rhsArrAcc:
                    {
                        // The base is expanded before the index, as in ExpandLhs.
                        var r1 = ExpandLhs(funHash, varSubst, localDecls, funIdx, rhsArrAcc.item1);
                        var r2 = ExpandExpr(funHash, varSubst, localDecls, funIdx, rhsArrAcc.item2);
                        return Tuple.Create(ComposeStmts(r1.Item1, r2.Item1), Types.ExprC.NewRhsArrAcc(r1.Item2, r2.Item2));
                    }

                case Types.ExprC.RhsTupAcc rhsTupAcc:
                    {
                        var r1 = ExpandLhs(funHash, varSubst, localDecls, funIdx, rhsTupAcc.item1);
                        return Tuple.Create(r1.Item1, Types.ExprC.NewRhsTupAcc(r1.Item2, rhsTupAcc.item2));
                    }

                case Types.ExprC.FunApp funApp:
                    {
                        var fInfo = Microsoft.FSharp.Collections.MapModule.Find(funApp.item1, funHash);
                        // The counter is raised before the arguments are expanded, so this call
                        // takes the lower number and calls nested in its arguments take higher
                        // ones. Example: with the counter at 0, f(g(x)) numbers f as 1 and g as 2.
                        funIdx.Value++;
                        int fIdx = funIdx.Value;
                        var paramTypes = fInfo.Parameters;

                        // Expand actual arguments
                        var argPairs = Microsoft.FSharp.Collections.ArrayModule.Unzip(
                            Array.ConvertAll(funApp.item2,
                                a => ExpandExpr(funHash, varSubst, localDecls, funIdx, a)));
                        // The arguments were expanded under the caller's substitution, before it
                        // is replaced, so names in them refer to the caller's variables.
                        // Array.ConvertAll works left to right, which fixes the numbering order.
                        var stmtArgs = argPairs.Item1;
                        var exprArgs = argPairs.Item2;

                        // Save varSubst, replace with parameter substitution
                        var oldRho = varSubst.Value;
                        // The callee sees only its parameters, each bound to its expanded argument
                        // expression rather than to a copy in a variable. Unbound names fall
                        // through to themselves. Parameters pair with arguments by position, so
                        // there must be at least as many arguments as parameters; extra arguments
                        // are ignored.
                        varSubst.Value = Microsoft.FSharp.Collections.MapModule.Empty<string, Types.ExprC>();
                        for (int i = 0; i < paramTypes.Length; i++)
                            varSubst.Value = varSubst.Value.Add(paramTypes[i].Item1, exprArgs[i]);

                        // The result variable is named after this call's number; call 3 gives
                        // "_y_FC3". Invariant culture keeps the digits plain.
                        string fRes = "_y_FC" + fIdx.ToString(
                            System.Globalization.CultureInfo.InvariantCulture);

                        // The result variable is prepended to the shared list, so the list runs
                        // newest first. GetValue fails if the function has no result type.
                        localDecls.Value = Microsoft.FSharp.Collections.FSharpList<Tuple<string, Types.TypeC>>.Cons(
                            Tuple.Create(fRes, Microsoft.FSharp.Core.OptionModule.GetValue(fInfo.Result)),
                            localDecls.Value);

                        // Passing Some(fRes) turns each Return with a value in the body into an
                        // assignment to fRes. Passing fIdx gives the body's local declarations
                        // names unique to this call.
                        var stmtFunBody = ExpandStmt(funHash, varSubst, localDecls, funIdx,
                            Microsoft.FSharp.Core.FSharpOption<string>.Some(fRes), fIdx, fInfo.Body);

                        // The caller's map is restored only after the body. Without this, later
                        // caller code would resolve names against the callee's parameters.
                        varSubst.Value = oldRho;

                        // Argument statements run first, in argument order, then the inlined body;
                        // the expression left behind is just the result variable.
                        return Tuple.Create(
                            SequenceAll(Microsoft.FSharp.Collections.ArrayModule.Append(stmtArgs, new[] { stmtFunBody })),
                            Types.ExprC.NewRhsVar(fRes));
                    }

                case Types.ExprC.ArrNew arrNew:
                    {
                        // Element statements are sequenced in element order; the elements
                        // themselves stay in place.
                        var argPairs = Microsoft.FSharp.Collections.ArrayModule.Unzip(
                            Array.ConvertAll(arrNew.item,
                                a => ExpandExpr(funHash, varSubst, localDecls, funIdx, a)));
                        return Tuple.Create(SequenceAll(argPairs.Item1),
                            Types.ExprC.NewArrNew(argPairs.Item2));
                    }

                default: // TupNew
                    {
                        // Every expression case not matched above is handled as TupNew, in the
                        // same way as ArrNew.
                        var tup = (Types.ExprC.TupNew)e;
                        var args = tup.item;
                        var argPairs = Microsoft.FSharp.Collections.ArrayModule.Unzip(
                            Array.ConvertAll(args,
                                a => ExpandExpr(funHash, varSubst, localDecls, funIdx, a)));
                        return Tuple.Create(SequenceAll(argPairs.Item1),
                            Types.ExprC.NewTupNew(argPairs.Item2));
                    }
            }
        }

        // ------------------------------------------------------------------
        // Helper – modify local variable name with FunCall suffix
        // ------------------------------------------------------------------
        internal static string MangleLocalName(int fIdx, string s)
        {
            // fIdx 0 means code outside any inlined call, whose names are kept. Otherwise (2, "t")
            // gives "_t_FC2". Call numbers start at 1, so two calls from one expansion never share
            // a mangled name.
            if (fIdx == 0)
                return s;
            return "_" + s + "_FC" + fIdx.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        // ------------------------------------------------------------------
        // ExpandStmt — Statement expansion
        // ------------------------------------------------------------------
        internal static Types.Statement ExpandStmt(
            Microsoft.FSharp.Collections.FSharpMap<string, Types.MiniCFunction> funHash,
            Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<string, Types.ExprC>> varSubst,
            Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<Tuple<string, Types.TypeC>>> localDecls,
            Microsoft.FSharp.Core.FSharpRef<int> funIdx,
            Microsoft.FSharp.Core.FSharpOption<string> yOpt,
            int fIdx,
            Types.Statement stmt)
        {
            // yOpt names the variable that receives returned values; it is null outside a call
            // used as an expression. fIdx is the number of the call whose body this is, used to
            // rename its locals.
            switch (stmt)
            {
                case Types.Statement.SglAssign sglAssign:
                    {
                        // The target is expanded before the value. Both sets of statements run
                        // before the assignment itself.
                        var r1 = ExpandLhs(funHash, varSubst, localDecls, funIdx, sglAssign.item1);
                        var r2 = ExpandExpr(funHash, varSubst, localDecls, funIdx, sglAssign.item2);
                        return SequenceAll(new[]
                        {
                            r1.Item1, r2.Item1, Types.Statement.NewSglAssign(r1.Item2, r2.Item2)
                        });
                    }

                case Types.Statement.DblAssign dblAssign:
                    {
                        var r1 = ExpandLhs(funHash, varSubst, localDecls, funIdx, dblAssign.item1);
                        var r2 = ExpandLhs(funHash, varSubst, localDecls, funIdx, dblAssign.item2);
                        // Both targets are expanded, then the value. All hoisted statements
                        // precede the double assignment.
                        var r3 = ExpandExpr(funHash, varSubst, localDecls, funIdx, dblAssign.item3);
                        return SequenceAll(new[]
                        {
                            r1.Item1, r2.Item1, r3.Item1,
                            Types.Statement.NewDblAssign(r1.Item2, r2.Item2, r3.Item2)
                        });
                    }

                case Types.Statement.AssertMC assertMC:
                    {
                        // Statements from the asserted expression run before the assertion.
                        var r = ExpandExpr(funHash, varSubst, localDecls, funIdx, assertMC.item);
                        return ComposeStmts(r.Item1, Types.Statement.NewAssertMC(r.Item2));
                    }

                case Types.Statement.FunCall funCall:
                    {
                        // A call used as a statement is inlined like FunApp, but no result
                        // variable is created.
                        var fInfo = Microsoft.FSharp.Collections.MapModule.Find(funCall.item1, funHash);
                        funIdx.Value++;
                        int callIdx = funIdx.Value;
                        var paramTypes = fInfo.Parameters;

                        var argPairs = Microsoft.FSharp.Collections.ArrayModule.Unzip(
                            Array.ConvertAll(funCall.item2,
                                a => ExpandExpr(funHash, varSubst, localDecls, funIdx, a)));
                        var stmtArgs = argPairs.Item1;
                        var exprArgs = argPairs.Item2;

                        var oldRho = varSubst.Value;
                        varSubst.Value = Microsoft.FSharp.Collections.MapModule.Empty<string, Types.ExprC>();
                        for (int i = 0; i < paramTypes.Length; i++)
                            varSubst.Value = varSubst.Value.Add(paramTypes[i].Item1, exprArgs[i]);

                        // With a null yOpt, a Return with a value in this body reaches GetValue on
                        // None and fails, so functions called as statements may only use a bare
                        // Return.
                        var stmtFunBody = ExpandStmt(funHash, varSubst, localDecls, funIdx, null, callIdx, fInfo.Body);

                        varSubst.Value = oldRho;

                        // Argument statements come first, then the inlined body.
                        return SequenceAll(Microsoft.FSharp.Collections.ArrayModule.Append(stmtArgs, new[] { stmtFunBody }));
                    }

                case Types.Statement.Sequence sequence:
                    // The first part is expanded before the second, so call numbers follow program
                    // order.
                    return ComposeStmts(ExpandStmt(funHash, varSubst, localDecls, funIdx, yOpt, fIdx, sequence.item1),
                               ExpandStmt(funHash, varSubst, localDecls, funIdx, yOpt, fIdx, sequence.item2));

                case Types.Statement.IfThenElse ifThenElse:
                    {
                        // Statements from the condition run before the if. Calls inside the
                        // branches are expanded within their own branch.
                        var r  = ExpandExpr(funHash, varSubst, localDecls, funIdx, ifThenElse.item1);
                        var t  = ExpandStmt(funHash, varSubst, localDecls, funIdx, yOpt, fIdx, ifThenElse.item2);
                        var el = ExpandStmt(funHash, varSubst, localDecls, funIdx, yOpt, fIdx, ifThenElse.item3);
                        return ComposeStmts(r.Item1, Types.Statement.NewIfThenElse(r.Item2, t, el));
                    }

                case Types.Statement.WhileDo whileDo:
                    {
                        // Statements from the condition are put before the loop and again at the
                        // end of the body, so they run before each test. DoWhile runs them at the
                        // end of its body.
                        var r  = ExpandExpr(funHash, varSubst, localDecls, funIdx, whileDo.item1);
                        // The condition is expanded only once, so both copies of its statements
                        // use the same result variables.
                        var d  = ExpandStmt(funHash, varSubst, localDecls, funIdx, yOpt, fIdx, whileDo.item2);
                        return ComposeStmts(r.Item1, Types.Statement.NewWhileDo(r.Item2, ComposeStmts(d, r.Item1)));
                    }

                case Types.Statement.DoWhile doWhile:
                    {
                        // The condition is expanded before the body, so its calls get the lower
                        // numbers even though they run after the body.
                        var r  = ExpandExpr(funHash, varSubst, localDecls, funIdx, doWhile.item2);
                        var d  = ExpandStmt(funHash, varSubst, localDecls, funIdx, yOpt, fIdx, doWhile.item1);
                        return Types.Statement.NewDoWhile(ComposeStmts(d, r.Item1), r.Item2);
                    }

                case Types.Statement.ForLoop forLoop:
                    {
                        var var_ = forLoop.item1;
                        // If the loop variable is bound to a variable, that name is used; for
                        // example, local i in call 2 becomes "_i_FC2". Unbound names come back as
                        // themselves. A binding to any other expression keeps the original name.
                        var varSubstResult = LookupVarSubst(varSubst, var_);
                        string forLoopVar = varSubstResult is Types.ExprC.RhsVar substVar
                            ? substVar.item
                            : var_;

                        // Statements from both bounds run once, before the loop.
                        var rb = ExpandExpr(funHash, varSubst, localDecls, funIdx, forLoop.item2);
                        var rc = ExpandExpr(funHash, varSubst, localDecls, funIdx, forLoop.item3);
                        var d  = ExpandStmt(funHash, varSubst, localDecls, funIdx, yOpt, fIdx, forLoop.item4);
                        return ComposeStmts(ComposeStmts(rb.Item1, rc.Item1),
                                   Types.Statement.NewForLoop(forLoopVar, rb.Item2, rc.Item2, d));
                    }

                case Types.Statement.LocDec locDec:
                    {
                        var vtA = locDec.item1;
                        var oldRho = varSubst.Value;

                        // The declared names are renamed with this call's number; at top level,
                        // where fIdx is 0, they keep their names.
                        var newLocalDecls = Array.ConvertAll(vtA, vt =>
                            Tuple.Create(MangleLocalName(fIdx, vt.Item1), vt.Item2));

                        // Bindings are added on top of the current map, so inside the block they
                        // shadow parameters or outer locals of the same name.
                        for (int i = 0; i < vtA.Length; i++)
                            varSubst.Value = varSubst.Value.Add(
                                vtA[i].Item1,
                                Types.ExprC.NewRhsVar(MangleLocalName(fIdx, vtA[i].Item1)));

                        var d = ExpandStmt(funHash, varSubst, localDecls, funIdx, yOpt, fIdx, locDec.item2);
                        // Restoring the saved map ends the scope of the renamed names at the end
                        // of the block.
                        varSubst.Value = oldRho;
                        // These declarations stay with their block and are not added to
                        // localDecls.
                        return Types.Statement.NewLocDec(newLocalDecls, d);
                    }

                case Types.Statement.Return ret:
                    {
                        var retOpt = ret.item;
                        // A returned value becomes an assignment to the variable in yOpt, preceded
                        // by the value's hoisted statements.
                        if (retOpt != null)
                        {
                            var r = ExpandExpr(funHash, varSubst, localDecls, funIdx, retOpt.Value);
                            return ComposeStmts(r.Item1,
                                Types.Statement.NewSglAssign(
                                    Types.LhsExprC.NewLhsVar(Microsoft.FSharp.Core.OptionModule.GetValue(yOpt)),
                                    r.Item2));
                        }
                        // A bare Return produces no code.
                        return Types.Statement.Nothing;
                    }

                default:
                    // CSync is kept as it is; any other case becomes Nothing.
                    if (stmt.IsCSync)
                        return Types.Statement.CSync;
                    return Types.Statement.Nothing;
            }
        }

        /// <summary>Removes function calls from a statement by performing inline expansion.</summary>
        public static Types.Statement ExpandFunCallsInStmtC(Types.MiniCFunction[] funcArr, Types.Statement stmt)
        {
            // Each call starts with fresh state: an empty substitution, no result variables, and a
            // counter at 0.
            var varSubst  = new Microsoft.FSharp.Core.FSharpRef<
                                Microsoft.FSharp.Collections.FSharpMap<string, Types.ExprC>>(
                                Microsoft.FSharp.Collections.MapModule.Empty<string, Types.ExprC>());
            var localDecls = new Microsoft.FSharp.Core.FSharpRef<
                                Microsoft.FSharp.Collections.FSharpList<Tuple<string, Types.TypeC>>>(
                                Microsoft.FSharp.Collections.FSharpList<Tuple<string, Types.TypeC>>.Empty);
            var funIdx    = new Microsoft.FSharp.Core.FSharpRef<int>(0);

            // Functions are looked up by Name. If two functions share a name, OfArray keeps the
            // later one, and a call to a missing name throws in Find.
            var funHash = Microsoft.FSharp.Collections.MapModule.OfArray(
                Array.ConvertAll(funcArr, f => Tuple.Create(f.Name, f)));

            // A null yOpt and an fIdx of 0 keep top-level names unchanged. A Return with a value
            // at top level fails in GetValue.
            var sStmt = ExpandStmt(funHash, varSubst, localDecls, funIdx, null, 0, stmt);

            // All result variables are wrapped in one declaration around the whole statement,
            // newest first. When no call appeared inside an expression, the statement is returned
            // as it is.
            if (!localDecls.Value.Equals(Microsoft.FSharp.Collections.FSharpList<Tuple<string, Types.TypeC>>.Empty,
                    Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
            {
                return Types.Statement.NewLocDec(
                    Microsoft.FSharp.Collections.ArrayModule.OfList(localDecls.Value), sStmt);
            }
            return sStmt;
        }

        internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<T, Types.TypeC>, bool> MakeTypedPairPredicate<T>()
        {
            // Returns the shared predicate instance over (name, type) pairs that is used to filter
            // global variables.
            return NotFunctionFilter<T>.Instance;
        }

        /// <summary>
        /// Removes function calls from a MiniC-program by performing inline expansion,
        /// array expressions and tuple expressions remain in the resulting code.
        /// </summary>
        public static Types.MiniCProgram ExpandFunCallsInMiniC(Types.MiniCProgram mcp)
        {
            // Only the globals for which the predicate holds are kept.
            var newGlobalVars = Microsoft.FSharp.Collections.ArrayModule.Filter(MakeTypedPairPredicate<string>(), mcp.GlobalVars);
            // No function definitions remain, because each main has its calls inlined.
            var newFunDefs    = Array.Empty<Types.MiniCFunction>();

            // Each main is expanded separately against the full function list, so call numbering
            // restarts at 1 for each one. Item1 is carried over.
            var newProcDecls = Array.ConvertAll(mcp.Mains, proc =>
                Tuple.Create(proc.Item1,
                    ExpandFunCallsInStmtC(mcp.Functions, proc.Item2)));

            return new Types.MiniCProgram(newGlobalVars, newFunDefs, newProcDecls);
        }

        internal static Types.LhsExprC SubstituteLhs(
            Microsoft.FSharp.Collections.FSharpMap<string, Types.ExprC> rho,
            Types.LhsExprC lhs)
        {
            // Replaces bound variables in a target using a plain map. Unlike ExpandLhs, it hoists
            // no statements and touches no shared state.
            switch (lhs)
            {
                case Types.LhsExprC.LhsArrAcc arrAcc:
                    // The index is handled by SubstituteExpr with the same map.
                    return Types.LhsExprC.NewLhsArrAcc(SubstituteLhs(rho, arrAcc.item1), SubstituteExpr(rho, arrAcc.item2));

                case Types.LhsExprC.LhsTupAcc tupAcc:
                    return Types.LhsExprC.NewLhsTupAcc(SubstituteLhs(rho, tupAcc.item1), tupAcc.item2);

                default:
                    {
                        // LhsVar
                        var v = (Types.LhsExprC.LhsVar)lhs;
                        // A bound name is replaced by its expression turned into a target; an
                        // unbound name leaves the original target.
                        try { return Types.Rhs2LhsExpr(Microsoft.FSharp.Collections.MapModule.Find(v.item, rho)); }
                        catch { return lhs; }
                    }
            }
        }
    }
}
