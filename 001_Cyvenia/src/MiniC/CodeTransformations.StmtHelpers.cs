/*
 * Supplies small helpers for rewriting MiniC syntax trees. They build negated and conditional
 * expressions with constant Boolean conditions folded away, join statements while dropping the
 * Nothing statement, and allocate numbered temporary assignments from a shared counter. Two
 * walkers look for statements with tag 7, 8 or 9. SplitPhiLhs uses MakeCndExpr to rebuild an
 * assignment target twice over. Every helper leaves its inputs unchanged except CreateTempAssign,
 * which advances the counter it is handed.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using System.Numerics;
using System.Globalization;

using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
  public static partial class CodeTransformations
  {
    /// <summary>
    /// Builds the logical negation of e with light simplification: a Boolean constant is flipped
    /// and a unary application whose operator has tag 0 is unwrapped to its operand, so repeated
    /// negation does not stack wrappers.
    /// </summary>
    internal static global::Cyvenia.MiniC.Types.ExprC NegateCondition(global::Cyvenia.MiniC.Types.ExprC e)
    {
      switch (e.Tag)
      {
        case 1:
          // Swap the Boolean constant: "ConstB true" becomes "ConstB false" and vice versa
          {
            var constB = ((global::Cyvenia.MiniC.Types.ExprC.ConstB)e);
            if (constB.item)
            {
              return global::Cyvenia.MiniC.Types.ExprC.NewConstB(false);
            }
            return global::Cyvenia.MiniC.Types.ExprC.NewConstB(true);
          }
        case 4:
          {
            var apply = ((global::Cyvenia.MiniC.Types.ExprC.Apply1)e);
            if ((apply.item1).Tag == 0)
            {
              // Get rid of the "negation": "Apply1(NotB,e1)"
              global::Cyvenia.MiniC.Types.ExprC e1 = apply.item2;
              return e1;
            }
            // Any other unary operator leaves the switch and is wrapped like every remaining
            // expression.
            break;
          }
      }
      // Transform all other cases in the standard way "Apply1(NotB,e)"
      return global::Cyvenia.MiniC.Types.ExprC.NewApply1(global::Cyvenia.MiniC.Types.UnaryOp.NotB, e);
    }

    /// <summary>
    /// Returns the conditional c ? e1 : e0, but when c is a Boolean constant picks the branch while
    /// building instead of creating a CndExpr node; SplitPhiLhs relies on this, so a constant phi
    /// leaves an index unchanged or turns it into 0.
    /// </summary>
    internal static global::Cyvenia.MiniC.Types.ExprC MakeCndExpr(global::Cyvenia.MiniC.Types.ExprC c, global::Cyvenia.MiniC.Types.ExprC e1, global::Cyvenia.MiniC.Types.ExprC e0)
    {
      if (c.Tag == 1)
      {
        var constB = ((global::Cyvenia.MiniC.Types.ExprC.ConstB)c);
        if (constB.item)
        {
          return e1;//ConstB true
        }
        else
        {
          return e0;//ConstB false
        }
      }
      else
      {
        return global::Cyvenia.MiniC.Types.ExprC.NewCndExpr(c, e1, e0);
      }
    }

    /// <summary>
    /// Joins two statements in order with Nothing as the identity: Nothing then s gives s, s then
    /// Nothing gives s, and two Nothings give Nothing, so no Sequence built here has Nothing as a
    /// direct child. The comparison uses F# structural equality, not reference identity.
    /// </summary>
    internal static global::Cyvenia.MiniC.Types.Statement ConcatStmts(global::Cyvenia.MiniC.Types.Statement s1, global::Cyvenia.MiniC.Types.Statement s2)
    {
      global::Cyvenia.MiniC.Types.Statement nothing = global::Cyvenia.MiniC.Types.Statement.Nothing;
      if (s1.Equals(nothing, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
      {
        return s2;
      }
      nothing = global::Cyvenia.MiniC.Types.Statement.Nothing;
      if (s2.Equals(nothing, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
      {
        return s1;
      }
      return global::Cyvenia.MiniC.Types.Statement.NewSequence(s1, s2);
    }

    /// <summary>
    /// Creates the assignment _bN = c, where N is the counter's current value, then advances the
    /// shared counter so the next call names a different variable; e.g. contents 3 gives "_b3" and
    /// leaves 4.
    /// </summary>
    internal static Tuple<string, global::Cyvenia.MiniC.Types.Statement> CreateTempAssign(FSharpRef<int> abbrvVarIdx, 
          global::Cyvenia.MiniC.Types.ExprC c)
    {

      string varName;
      int abbrvVarIdxCurr = abbrvVarIdx.contents;
      // Invariant culture keeps the digits free of locale formatting, so the generated names do
      // not depend on the machine's settings.
      varName = "_b"+(abbrvVarIdxCurr.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture));

      global::Cyvenia.MiniC.Types.Statement sasgn = global::Cyvenia.MiniC.Types.Statement.NewSglAssign(global::Cyvenia.MiniC.Types.LhsExprC.NewLhsVar(varName), c);

      // checked makes incrementing past int.MaxValue throw OverflowException instead of wrapping
      // to a negative index that could repeat names.
      abbrvVarIdx.contents = checked(abbrvVarIdx.contents + 1);

      return new global::System.Tuple<string, global::Cyvenia.MiniC.Types.Statement>(varName, sasgn);
    }

    /// <summary>
    /// Returns false exactly when a statement with tag 7, 8 or 9 is reachable through Sequence
    /// parts, IfThenElse branches and LocDec bodies; all other tags, including tag 0 and any
    /// unlisted ones, count as true. Checked case by case, it is the exact negation of
    /// ContainsJump.
    /// </summary>
    internal static bool AlwaysReturns(global::Cyvenia.MiniC.Types.Statement stmt)
    {
      while (true)
      {
        {
          switch (stmt.Tag)
          {
            case 0:
              // Tag 0 exits the switch and then the loop, so it reaches the final return true.
              break;
            case 1:
              return true;
            case 2:
              return true;
            case 3:
              return true;
            case 4:
              return true;
            //Types.Statement.Sequence(stmt1,stmt2)
            case 5:
              {
                var sequence = ((global::Cyvenia.MiniC.Types.Statement.Sequence)stmt);
                global::Cyvenia.MiniC.Types.Statement stmt2 = sequence.item2;
                global::Cyvenia.MiniC.Types.Statement stmt1 = sequence.item1;
                // The first part is checked by recursion, while the second replaces stmt and
                // loops, so long right-nested sequences do not deepen the call stack.
                if (global::Cyvenia.MiniC.CodeTransformations.AlwaysReturns(stmt1))
                {
                  stmt = stmt2;
                  continue;
                }
                else
                {
                  return false;
                }
              }

            //Types.Statement.IfThenElse(e,s1,s2)
            case 6:
              {
                // item1 is not inspected; only the statement fields item2 and item3 are walked,
                // and both must pass.
                var ifThenElse = ((global::Cyvenia.MiniC.Types.Statement.IfThenElse)stmt);
                global::Cyvenia.MiniC.Types.Statement stmt2 = ifThenElse.item2;
                global::Cyvenia.MiniC.Types.Statement stmt1 = ifThenElse.item3;
                if (global::Cyvenia.MiniC.CodeTransformations.AlwaysReturns(stmt2))
                {
                  stmt = stmt1;
                  continue;
                }
                else
                {
                  return false;
                }
              }

            case 7:
              return false;
            case 8:
              return false;
            case 9:
              return false;
            //Types.Statement.LocDec
            case 10:
              {
                // Only the body in item2 is walked; item1 is not examined.
                var locDec = ((global::Cyvenia.MiniC.Types.Statement.LocDec)stmt);
                stmt = locDec.item2;
                continue;
              }

            case 11:
              return true;
            case 12:
              return true;
          }
        }
        break;
      }
      return true;
    }

    /// <summary>
    /// Reports whether any statement with tag 7, 8 or 9 appears, searching the same fields as
    /// AlwaysReturns and stopping at the first hit. For example, Sequence(x, y) with x tag 1 and y
    /// tag 7 recurses on x, gets false, then loops to y and returns true.
    /// </summary>
    internal static bool ContainsJump(global::Cyvenia.MiniC.Types.Statement stmt)
    {
      while (true)
      {
        {
          switch (stmt.Tag)
          {
            case 0:
              break;
            case 1:
              return false;
            case 2:
              return false;
            case 3:
              return false;
            case 4:
              return false;
            //Types.Statement.Sequence(stmt1,stmt2)
            case 5:
              {
                var sequence = ((global::Cyvenia.MiniC.Types.Statement.Sequence)stmt);
                global::Cyvenia.MiniC.Types.Statement stmt2 = sequence.item2;
                global::Cyvenia.MiniC.Types.Statement stmt1 = sequence.item1;
                // The left side is recursed and the right side is handled by the loop, so stack
                // depth follows only the left nesting.
                if (global::Cyvenia.MiniC.CodeTransformations.ContainsJump(stmt1))
                {
                  return true;
                }
                else
                {
                  stmt = stmt2;
                  continue;
                }
              }

            //Types.Statement.IfThenElse(e,s1,s2)
            case 6:
              {
                var ifThenElse = ((global::Cyvenia.MiniC.Types.Statement.IfThenElse)stmt);
                global::Cyvenia.MiniC.Types.Statement stmt2 = ifThenElse.item2;
                global::Cyvenia.MiniC.Types.Statement stmt1 = ifThenElse.item3;
                if (global::Cyvenia.MiniC.CodeTransformations.ContainsJump(stmt2))
                {
                  return true;
                }
                else
                {
                  stmt = stmt1;
                  continue;
                }
              }

            case 7:
              return true;
            case 8:
              return true;
            case 9:
              return true;
            //Types.Statement.LocDec
            case 10:
              {
                var locDec = ((global::Cyvenia.MiniC.Types.Statement.LocDec)stmt);
                stmt = locDec.item2;
                continue;
              }

            case 11:
              return false;
            case 12:
              return false;
          }
        }
        break;
      }
      return false;
    }

    /// <summary>
    /// Rebuilds an assignment target as a pair. In the first copy every array index e becomes
    /// MakeCndExpr(phi, e, 0); in the second every array index becomes 0. Tuple field numbers are
    /// kept in both, and any other target, such as a variable, comes back unchanged in both.
    /// Example: a[i].2 with a non-constant phi p gives (a[p ? i : 0].2, a[0].2).
    /// </summary>
    internal static Tuple<global::Cyvenia.MiniC.Types.LhsExprC, global::Cyvenia.MiniC.Types.LhsExprC> SplitPhiLhs(global::Cyvenia.MiniC.Types.ExprC phi, global::Cyvenia.MiniC.Types.LhsExprC lhs)
    {
      if (lhs is global::Cyvenia.MiniC.Types.LhsExprC.LhsArrAcc)
      {
        var arrAcc = ((global::Cyvenia.MiniC.Types.LhsExprC.LhsArrAcc)lhs);
        global::Cyvenia.MiniC.Types.LhsExprC lhsInner = arrAcc.item1;
        global::Cyvenia.MiniC.Types.ExprC e = arrAcc.item2;
        // Recursing on the inner target first means indexes at every nesting level are rewritten,
        // not just the outermost one.
        global::System.Tuple<global::Cyvenia.MiniC.Types.LhsExprC, global::Cyvenia.MiniC.Types.LhsExprC> patternInput = global::Cyvenia.MiniC.CodeTransformations.SplitPhiLhs(phi, lhsInner);
        global::Cyvenia.MiniC.Types.LhsExprC lhsNew = patternInput.Item1;
        global::Cyvenia.MiniC.Types.LhsExprC lhsNewOcc = patternInput.Item2;
        return new global::System.Tuple<global::Cyvenia.MiniC.Types.LhsExprC, global::Cyvenia.MiniC.Types.LhsExprC>(global::Cyvenia.MiniC.Types.LhsExprC.NewLhsArrAcc(lhsNew, global::Cyvenia.MiniC.CodeTransformations.MakeCndExpr(phi, e, global::Cyvenia.MiniC.Types.ExprC.NewConstN(0))), global::Cyvenia.MiniC.Types.LhsExprC.NewLhsArrAcc(lhsNewOcc, global::Cyvenia.MiniC.Types.ExprC.NewConstN(0)));
      }
      if (lhs is global::Cyvenia.MiniC.Types.LhsExprC.LhsTupAcc)
      {
        var tupAcc = ((global::Cyvenia.MiniC.Types.LhsExprC.LhsTupAcc)lhs);
        global::Cyvenia.MiniC.Types.LhsExprC lhsInner = tupAcc.item1;
        int i = tupAcc.item2;
        global::System.Tuple<global::Cyvenia.MiniC.Types.LhsExprC, global::Cyvenia.MiniC.Types.LhsExprC> patternInput = global::Cyvenia.MiniC.CodeTransformations.SplitPhiLhs(phi, lhsInner);
        global::Cyvenia.MiniC.Types.LhsExprC lhsNew = patternInput.Item1;
        global::Cyvenia.MiniC.Types.LhsExprC lhsNewOcc = patternInput.Item2;
        return new global::System.Tuple<global::Cyvenia.MiniC.Types.LhsExprC, global::Cyvenia.MiniC.Types.LhsExprC>(global::Cyvenia.MiniC.Types.LhsExprC.NewLhsTupAcc(lhsNew, i), global::Cyvenia.MiniC.Types.LhsExprC.NewLhsTupAcc(lhsNewOcc, i));
      }
      // Base case: the same object is used for both halves of the pair.
      return new global::System.Tuple<global::Cyvenia.MiniC.Types.LhsExprC, global::Cyvenia.MiniC.Types.LhsExprC>(lhs, lhs);
    }
  }
}
