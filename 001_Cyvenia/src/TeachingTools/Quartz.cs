/*
 * Helpers for working with program terms and their display. One group rewrites lhs expressions and
 * actions under a substitution rho; another rewrites the guards of arguments and delayed
 * assignments through DisableGuard and DisableDelayedGuard. Display text goes from
 * HighlightKeywords through JoinComments for the trailing comment and through WrapKeywords for the
 * code, which SplitRuns and IsIdentifierChar cut into identifier runs before each run is
 * highlighted. simpBool drives ToConjunctiveSets to get a set-based normal form, filters it and
 * rebuilds a disjunction. FrontSOS records get ordering and filtering helpers, and two properties
 * hand out ref cells kept in configuration, which every caller shares.
 */
namespace Cyvenia.TeachingTools
{
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class Quartz
  {
    /// <summary>
    /// Rebuilds an lhs expression with rho applied only inside array index expressions, through
    /// SubstNat. Tuple positions n are kept, and recursion follows item1 down to the root variable.
    /// For example, a[i].2 becomes (a[SubstNat(rho, i)]).2 with a left as written.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1})]
    internal static global::Cyvenia.Core.Expressions.LhsExpr RenameLhs(global::Microsoft.FSharp.Collections.FSharpMap<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.Expr> rho, global::Cyvenia.Core.Expressions.LhsExpr lhs) {
      if (lhs.IsLhsVar) {
        global::Cyvenia.Core.Expressions.LhsExpr.LhsVar lhsVar = (global::Cyvenia.Core.Expressions.LhsExpr.LhsVar)lhs;
        // Copies both fields into a fresh LhsVar; rho is not consulted for the variable itself.
        return global::Cyvenia.Core.Expressions.LhsExpr.NewLhsVar(lhsVar.item1, lhsVar.item2);
      }
      if (lhs.IsLhsArrAcc) {
        global::Cyvenia.Core.Expressions.LhsExpr.LhsArrAcc arrAcc = (global::Cyvenia.Core.Expressions.LhsExpr.LhsArrAcc)lhs;
        {
          global::Cyvenia.Core.Expressions.LhsExpr inner = arrAcc.item1;
          global::Cyvenia.Core.Expressions.NatExpr i = arrAcc.item2;
          {
            return global::Cyvenia.Core.Expressions.LhsExpr.NewLhsArrAcc(global::Cyvenia.TeachingTools.Quartz.RenameLhs(rho, inner), global::Cyvenia.Core.Expressions.SubstNat(rho, i));
          }
        }
      }
      // Any lhs that is neither LhsVar nor LhsArrAcc is taken to be LhsTupAcc; a value of another
      // kind would make this cast throw.
      global::Cyvenia.Core.Expressions.LhsExpr.LhsTupAcc tupAcc = (global::Cyvenia.Core.Expressions.LhsExpr.LhsTupAcc)lhs;
      {
        global::Cyvenia.Core.Expressions.LhsExpr inner = tupAcc.item1;
        int n = tupAcc.item2;
        {
          return global::Cyvenia.Core.Expressions.LhsExpr.NewLhsTupAcc(global::Cyvenia.TeachingTools.Quartz.RenameLhs(rho, inner), n);
        }
      }
    }
    /// <summary>
    /// Applies rho to one action and keeps its kind and type annotation. Assignments substitute
    /// into both lhs and right-hand side, while Assume, Assert, Constrain and Release substitute
    /// into their name and boolean condition. Each branch builds a new action from the rewritten
    /// parts.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1})]
    internal static global::Cyvenia.Core.Actions.Action RenameAct(global::Microsoft.FSharp.Collections.FSharpMap<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.Expr> rho, global::Cyvenia.Core.Actions.Action act) {
      switch (act.Tag)
      {
        // The default branch handles AssignNow; any tag not listed below lands here and is cast to
        // AssignNow, which would throw for another kind.
        default:
          {
            global::Cyvenia.Core.Actions.Action.AssignNow assignNow = (global::Cyvenia.Core.Actions.Action.AssignNow)act;
            global::Cyvenia.Core.Types.QType t = assignNow.item.Item2;
            global::Cyvenia.Core.Expressions.Expr e = assignNow.item.Item3;
            global::Cyvenia.Core.Expressions.LhsExpr lhs = assignNow.item.Item1;
            {
              global::Cyvenia.Core.Expressions.LhsExpr lhs2 = global::Cyvenia.Core.Expressions.SubstLhs(rho, lhs);
              global::Cyvenia.Core.Expressions.Expr e2 = global::Cyvenia.Core.Expressions.SubstExpr(rho, e);
              return global::Cyvenia.Core.Actions.Action.NewAssignNow(new global::System.Tuple<global::Cyvenia.Core.Expressions.LhsExpr, global::Cyvenia.Core.Types.QType, global::Cyvenia.Core.Expressions.Expr>(lhs2, t, e2));
            }
          }

        case global::Cyvenia.Core.Actions.Action.Tags.AssignNxt:
          {
            global::Cyvenia.Core.Actions.Action.AssignNxt assignNxt = (global::Cyvenia.Core.Actions.Action.AssignNxt)act;
            global::Cyvenia.Core.Types.QType t = assignNxt.item.Item2;
            global::Cyvenia.Core.Expressions.Expr e = assignNxt.item.Item3;
            global::Cyvenia.Core.Expressions.LhsExpr lhs = assignNxt.item.Item1;
            {
              // Only this branch rewrites its lhs through RenameLhs instead of SubstLhs, so the
              // root variable of a delayed assignment stays as written and only its index
              // expressions change.
              global::Cyvenia.Core.Expressions.LhsExpr lhs2 = global::Cyvenia.TeachingTools.Quartz.RenameLhs(rho, lhs);
              global::Cyvenia.Core.Expressions.Expr e2 = global::Cyvenia.Core.Expressions.SubstExpr(rho, e);
              return global::Cyvenia.Core.Actions.Action.NewAssignNxt(new global::System.Tuple<global::Cyvenia.Core.Expressions.LhsExpr, global::Cyvenia.Core.Types.QType, global::Cyvenia.Core.Expressions.Expr>(lhs2, t, e2));
            }
          }

        case global::Cyvenia.Core.Actions.Action.Tags.AssignFlw:
          {
            global::Cyvenia.Core.Actions.Action.AssignFlw assignFlw = (global::Cyvenia.Core.Actions.Action.AssignFlw)act;
            global::Cyvenia.Core.Types.QType t = assignFlw.item.Item2;
            global::Cyvenia.Core.Expressions.Expr e = assignFlw.item.Item3;
            global::Cyvenia.Core.Expressions.LhsExpr lhs = assignFlw.item.Item1;
            {
              global::Cyvenia.Core.Expressions.LhsExpr lhs2 = global::Cyvenia.Core.Expressions.SubstLhs(rho, lhs);
              global::Cyvenia.Core.Expressions.Expr e2 = global::Cyvenia.Core.Expressions.SubstExpr(rho, e);
              return global::Cyvenia.Core.Actions.Action.NewAssignFlw(new global::System.Tuple<global::Cyvenia.Core.Expressions.LhsExpr, global::Cyvenia.Core.Types.QType, global::Cyvenia.Core.Expressions.Expr>(lhs2, t, e2));
            }
          }

        case global::Cyvenia.Core.Actions.Action.Tags.AssignDrv:
          {
            global::Cyvenia.Core.Actions.Action.AssignDrv assignDrv = (global::Cyvenia.Core.Actions.Action.AssignDrv)act;
            global::Cyvenia.Core.Types.QType t = assignDrv.item.Item2;
            global::Cyvenia.Core.Expressions.Expr e = assignDrv.item.Item3;
            global::Cyvenia.Core.Expressions.LhsExpr lhs = assignDrv.item.Item1;
            {
              global::Cyvenia.Core.Expressions.LhsExpr lhs2 = global::Cyvenia.Core.Expressions.SubstLhs(rho, lhs);
              global::Cyvenia.Core.Expressions.Expr e2 = global::Cyvenia.Core.Expressions.SubstExpr(rho, e);
              return global::Cyvenia.Core.Actions.Action.NewAssignDrv(new global::System.Tuple<global::Cyvenia.Core.Expressions.LhsExpr, global::Cyvenia.Core.Types.QType, global::Cyvenia.Core.Expressions.Expr>(lhs2, t, e2));
            }
          }

        case global::Cyvenia.Core.Actions.Action.Tags.Assume:
          {
            global::Cyvenia.Core.Actions.Action.Assume assume = (global::Cyvenia.Core.Actions.Action.Assume)act;
            global::Cyvenia.Core.Expressions.BoolExpr e = assume.item.Item2;
            global::Cyvenia.Core.Names.QName q = assume.item.Item1;
            {
              global::Cyvenia.Core.Names.QName q2 = global::Cyvenia.Core.Expressions.SubstQName(rho, q);
              global::Cyvenia.Core.Expressions.BoolExpr e2 = global::Cyvenia.Core.Expressions.SubstBool(rho, e);
              return global::Cyvenia.Core.Actions.Action.NewAssume(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.BoolExpr>(q2, e2));
            }
          }

        case global::Cyvenia.Core.Actions.Action.Tags.Assert:
          {
            global::Cyvenia.Core.Actions.Action.Assert assert = (global::Cyvenia.Core.Actions.Action.Assert)act;
            global::Cyvenia.Core.Expressions.BoolExpr e = assert.item.Item2;
            global::Cyvenia.Core.Names.QName q = assert.item.Item1;
            {
              global::Cyvenia.Core.Names.QName q2 = global::Cyvenia.Core.Expressions.SubstQName(rho, q);
              global::Cyvenia.Core.Expressions.BoolExpr e2 = global::Cyvenia.Core.Expressions.SubstBool(rho, e);
              return global::Cyvenia.Core.Actions.Action.NewAssert(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.BoolExpr>(q2, e2));
            }
          }

        case global::Cyvenia.Core.Actions.Action.Tags.Constrain:
          {
            global::Cyvenia.Core.Actions.Action.Constrain constrain = (global::Cyvenia.Core.Actions.Action.Constrain)act;
            global::Cyvenia.Core.Expressions.BoolExpr e = constrain.item.Item3;
            global::Cyvenia.Core.Names.QName q = constrain.item.Item1;
            // The three flags in Item2 pass through untouched; only the name and the condition are
            // substituted.
            global::System.Tuple<bool, bool, bool> t = constrain.item.Item2;
            {
              global::Cyvenia.Core.Names.QName q2 = global::Cyvenia.Core.Expressions.SubstQName(rho, q);
              global::Cyvenia.Core.Expressions.BoolExpr e2 = global::Cyvenia.Core.Expressions.SubstBool(rho, e);
              return global::Cyvenia.Core.Actions.Action.NewConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Core.Expressions.BoolExpr>(q2, t, e2));
            }
          }

        case global::Cyvenia.Core.Actions.Action.Tags.Release:
          {
            global::Cyvenia.Core.Actions.Action.Release release = (global::Cyvenia.Core.Actions.Action.Release)act;
            global::Cyvenia.Core.Expressions.BoolExpr e = release.item.Item2;
            global::Cyvenia.Core.Names.QName q = release.item.Item1;
            {
              global::Cyvenia.Core.Names.QName q2 = global::Cyvenia.Core.Expressions.SubstQName(rho, q);
              global::Cyvenia.Core.Expressions.BoolExpr e2 = global::Cyvenia.Core.Expressions.SubstBool(rho, e);
              return global::Cyvenia.Core.Actions.Action.NewRelease(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.BoolExpr>(q2, e2));
            }
          }
      }
    }
    /// <summary>
    /// Decides whether the variable at the root of an lhs is among the local declarations. The loop
    /// strips array and tuple accesses (a[i].1 becomes a[i], then a). It then asks
    /// ListModule.Exists whether any pair in locDcl is accepted by a NameMatcher built from that
    /// name. An empty locDcl gives false, and the second component of type a is not looked at here.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1})]
    internal static bool IsLocalLhs<a>(global::Microsoft.FSharp.Collections.FSharpList<System.Tuple<global::Cyvenia.Core.Names.QName, a>> locDcl, global::Cyvenia.Core.Expressions.LhsExpr lhs) {
      while (true) {
        if (lhs.IsLhsVar) {
          global::Cyvenia.Core.Expressions.LhsExpr.LhsVar lhsVar = (global::Cyvenia.Core.Expressions.LhsExpr.LhsVar)lhs;
          global::Cyvenia.Core.Names.QName q = lhsVar.item1;
          return global::Microsoft.FSharp.Collections.ListModule.Exists<global::System.Tuple<global::Cyvenia.Core.Names.QName, a>>(new global::Cyvenia.TeachingTools.Quartz.NameMatcher<a>(q), locDcl);
        }
        if (lhs.IsLhsArrAcc) {
          global::Cyvenia.Core.Expressions.LhsExpr.LhsArrAcc arrAcc = (global::Cyvenia.Core.Expressions.LhsExpr.LhsArrAcc)lhs;
          lhs = arrAcc.item1;
          continue;
        }
        // Anything not LhsVar or LhsArrAcc is cast to LhsTupAcc, and its inner lhs is examined on
        // the next pass of the loop.
        global::Cyvenia.Core.Expressions.LhsExpr.LhsTupAcc tupAcc = (global::Cyvenia.Core.Expressions.LhsExpr.LhsTupAcc)lhs;
        lhs = tupAcc.item1;
      }
    }
    /// <summary>
    /// Maps an optional (expression, guard) argument. None stays None. Otherwise the expression is
    /// kept and its guard phi is replaced by DisableGuard(locDcl, psi, lhs, phi) whenever the
    /// expression can be read as an lhs.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1, 1})]
    internal static global::Microsoft.FSharp.Core.FSharpOption<System.Tuple<global::Cyvenia.Core.Expressions.Expr, global::Cyvenia.Core.Expressions.BoolExpr>> DisableArg<a>(global::Microsoft.FSharp.Collections.FSharpList<System.Tuple<global::Cyvenia.Core.Names.QName, a>> locDcl, global::Cyvenia.Core.Expressions.BoolExpr psi, global::Microsoft.FSharp.Core.FSharpOption<System.Tuple<global::Cyvenia.Core.Expressions.Expr, global::Cyvenia.Core.Expressions.BoolExpr>> arg) {
      // F# represents None as null, so a null arg is the empty option and needs no further work.
      if (arg != null) {
      }
      else {
        return null;
      }
      global::Microsoft.FSharp.Core.FSharpOption<System.Tuple<global::Cyvenia.Core.Expressions.Expr, global::Cyvenia.Core.Expressions.BoolExpr>> pair = arg;
      global::Cyvenia.Core.Expressions.BoolExpr phi = pair.Value.Item2;
      global::Cyvenia.Core.Expressions.Expr e = pair.Value.Item1;
      // Any exception thrown by Rhs2Lhs or by DisableGuard falls to the catch. The catch returns
      // the pair as it was, so an expression that Rhs2Lhs throws on keeps its original guard phi.
      try
      {
        global::Cyvenia.Core.Expressions.LhsExpr lhs = global::Cyvenia.Core.Expressions.Rhs2Lhs(e);
        return global::Microsoft.FSharp.Core.FSharpOption<System.Tuple<global::Cyvenia.Core.Expressions.Expr, global::Cyvenia.Core.Expressions.BoolExpr>>.Some(new System.Tuple<global::Cyvenia.Core.Expressions.Expr, global::Cyvenia.Core.Expressions.BoolExpr>(e, global::Cyvenia.TeachingTools.Quartz.DisableGuard<a>(locDcl, psi, lhs, phi)));
      }
      catch (global::System.Exception)
      {
        return global::Microsoft.FSharp.Core.FSharpOption<System.Tuple<global::Cyvenia.Core.Expressions.Expr, global::Cyvenia.Core.Expressions.BoolExpr>>.Some(new System.Tuple<global::Cyvenia.Core.Expressions.Expr, global::Cyvenia.Core.Expressions.BoolExpr>(e, phi));
      }
    }
    /// <summary>
    /// Returns a (guard, action) pair for a guarded action. Only an AssignNxt gets a new guard,
    /// from DisableDelayedGuard(locDcl, psi, lhs, phi); the action is rebuilt from its own lhs,
    /// type and expression, so it equals the input. Every other action passes through with phi
    /// unchanged.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1, 2})]
    internal static global::System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, global::Cyvenia.Core.Actions.Action> DisableDelayedGrdAct<a>(global::Microsoft.FSharp.Collections.FSharpList<System.Tuple<global::Cyvenia.Core.Names.QName, a>> locDcl, global::Cyvenia.Core.Expressions.BoolExpr psi, global::Cyvenia.Core.Expressions.BoolExpr phi, global::Cyvenia.Core.Actions.Action act) {
      if (act.IsAssignNxt) {
        global::Cyvenia.Core.Actions.Action.AssignNxt assignNxt = (global::Cyvenia.Core.Actions.Action.AssignNxt)act;
        global::Cyvenia.Core.Types.QType t = assignNxt.item.Item2;
        global::Cyvenia.Core.Expressions.Expr e = assignNxt.item.Item3;
        global::Cyvenia.Core.Expressions.LhsExpr lhs = assignNxt.item.Item1;
        {
          return new System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, global::Cyvenia.Core.Actions.Action>(global::Cyvenia.TeachingTools.Quartz.DisableDelayedGuard<a>(locDcl, psi, lhs, phi), global::Cyvenia.Core.Actions.Action.NewAssignNxt(new global::System.Tuple<global::Cyvenia.Core.Expressions.LhsExpr, global::Cyvenia.Core.Types.QType, global::Cyvenia.Core.Expressions.Expr>(lhs, t, e)));
        }
      }
      else {
        return new System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, global::Cyvenia.Core.Actions.Action>(phi, act);
      }
    }
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Microsoft.FSharp.Collections.FSharpList<string> QuartzKeywords {
      get {
        // Reads the list from App.Configuration.Keywords.Keywords2 on each access instead of
        // keeping its own copy.
        return global::App.Configuration.Keywords.Keywords2;
      }
    }
    /// <summary>
    /// True for letters, digits and underscore, the characters that make up an identifier run in
    /// SplitRuns. i must be a valid index into s, so an empty s would throw.
    /// </summary>
    internal static bool IsIdentifierChar(string s, int i) {
      if (char.IsLetterOrDigit(s[i])) {
        return true;
      }
      return s[i] == '_';
    }
    /// <summary>
    /// Cuts s into maximal runs that alternate between identifier and non-identifier characters,
    /// pushing each finished run onto sL, so the list comes back in reverse order. Trace for "x :=
    /// 1;" with alpha true and prefix "": runs "x", " := ", "1" and ";" are pushed in turn, giving
    /// [";", "1", " := ", "x"]. Seeding alpha with the class of s[0] makes the first character
    /// extend the empty prefix, so no empty run appears at the front.
    /// </summary>
    internal static global::Microsoft.FSharp.Collections.FSharpList<string> SplitRuns(string s, string prefix, global::Microsoft.FSharp.Collections.FSharpList<string> sL, bool alpha, int i) {
      while (true) {
        if (i == s.Length) {
          return global::Microsoft.FSharp.Collections.FSharpList<string>.Cons(prefix, sL);
        }
        // alpha holds the class of the current run: a character of the same class extends prefix,
        // and a change of class closes the run and starts a new one of the other class.
        if (global::Cyvenia.TeachingTools.Quartz.IsIdentifierChar(s, i) == alpha) {
          prefix = prefix + s[i].ToString();
        }
        else {
          sL = global::Microsoft.FSharp.Collections.FSharpList<string>.Cons(prefix, sL);
          prefix = s[i].ToString();
          alpha = !alpha;
        }
        // Checked addition raises OverflowException instead of wrapping; the loop ends when i
        // reaches s.Length and the last prefix is pushed.
        i = checked(i + 1);
      }
    }
    /// <summary>
    /// Cuts s into identifier and non-identifier runs, passes each run through KeywordHighlighter,
    /// and concatenates the results in their original order. SplitRuns builds its list back to
    /// front, hence the Reverse before mapping.
    /// </summary>
    internal static string WrapKeywords(string s) {
      {
        global::Microsoft.FSharp.Collections.FSharpList<string> ss;
        // The empty string is handled separately because SplitRuns is seeded with
        // IsIdentifierChar(s, 0), which would index past the end. Here it gives an empty list and
        // so an empty result.
        if (global::System.String.Equals(s, "")) {
          ss = global::Microsoft.FSharp.Collections.FSharpList<string>.Empty;
        }
        else {
          ss = global::Microsoft.FSharp.Collections.ListModule.Reverse<string>(global::Cyvenia.TeachingTools.Quartz.SplitRuns(s, "", global::Microsoft.FSharp.Collections.FSharpList<string>.Empty, global::Cyvenia.TeachingTools.Quartz.IsIdentifierChar(s, 0), 0));
        }
        global::Microsoft.FSharp.Collections.FSharpList<string> words = ss;
        global::Microsoft.FSharp.Core.FSharpFunc<string, string> highlight = global::Cyvenia.TeachingTools.Quartz.KeywordHighlighter.Instance;
        string str = global::Microsoft.FSharp.Core.StringModule.Concat("", global::Microsoft.FSharp.Collections.ListModule.Map<string, string>(highlight, words));
        return str;
      }
    }
    /// <summary>
    /// Rejoins tk[i..] with the "//" separator that Split removed, putting one before each piece.
    /// For tk = ["a", "b", "c"] and i = 1 the result is "//b//c", and an i at or past the end gives
    /// "". The recursion depth equals the number of pieces joined.
    /// </summary>
    internal static string JoinComments(string[] tk, int i) {
      if (i >= tk.Length) {
        return "";
      }
      return "//" + tk[i] + global::Cyvenia.TeachingTools.Quartz.JoinComments(tk, i + 1);
    }
    /// <summary>
    /// Extend a string with HTML tags in order to highlight keywords
    /// </summary>
    public static string HighlightKeywords(string s) {
      // Split with None keeps empty pieces, so "a////b" gives ["a", "", "b"] and JoinComments
      // restores both separators. The array always has at least one element, so tokens[0] exists.
      string[] tokens = s.Split(new string[] {"//"}, (global::System.StringSplitOptions)global::System.StringSplitOptions.None);
      {
        // Text before the first "//" is code. Its < and > are escaped before keyword wrapping, so
        // the wrapper sees the entity text too: "&lt;" splits into the runs "&", "lt" and ";".
        string post = tokens[0].Replace("<", "&lt;").Replace(">", "&gt;");
        string comm;
        if (tokens.Length == 1) {
          comm = "";
        }
        else {
          // Everything from the first "//" on is the comment. It is escaped the same way and
          // wrapped in one italic green span, so "x := 1 // set" yields the highlighted "x := 1 "
          // followed by a span holding "// set".
          string comment = global::Cyvenia.TeachingTools.Quartz.JoinComments(tokens, 1);
          comm = "<span style=\"font-style : italic; color: green\">" + comment.Replace("<", "&lt;").Replace(">", "&gt;") + "</span>";
        }
        return global::Cyvenia.TeachingTools.Quartz.WrapKeywords(post) + comm;
      }
    }
    /// <summary>
    /// Rewrites phi as a set of (positive literals, negative literals) pairs, where each pair
    /// stands for one conjunction and the set for their disjunction. sign is true under an even
    /// number of enclosing negations and false under an odd number. Negations are pushed inward by
    /// flipping sign, so De Morgan decides how two sides combine: a positive disjunction or a
    /// negated conjunction unites the alternatives. The other two cases build a new set from the
    /// elements of PairUnionSequence or PairUnionSequence2 over conf1 and conf2.
    /// </summary>
    internal static global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>> ToConjunctiveSets(bool sign, global::Cyvenia.Core.Expressions.BoolExpr phi) {
      // Strips any stack of negations: ¬¬a leaves sign as it was, and ¬a flips it.
      while (phi.IsBoolNeg) {
        global::Cyvenia.Core.Expressions.BoolExpr.BoolNeg negation = (global::Cyvenia.Core.Expressions.BoolExpr.BoolNeg)phi;
        phi = negation.item;
        sign = !sign;
      }
      if (phi.IsBoolConj) {
        global::Cyvenia.Core.Expressions.BoolExpr.BoolConj conjunction = (global::Cyvenia.Core.Expressions.BoolExpr.BoolConj)phi;
        global::Cyvenia.Core.Expressions.BoolExpr psi1 = conjunction.item1;
        global::Cyvenia.Core.Expressions.BoolExpr psi2 = conjunction.item2;
        {
          global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>> conf1 = global::Cyvenia.TeachingTools.Quartz.ToConjunctiveSets(sign, psi1);
          global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>> conf2 = global::Cyvenia.TeachingTools.Quartz.ToConjunctiveSets(sign, psi2);
          // Under negation a conjunction acts as a disjunction, so the alternatives are simply
          // united. For example, ¬(a ∧ b) with sign true arrives here with sign false and gives
          // {({}, {a}), ({}, {b})}, read as ¬a ∨ ¬b.
          if (!sign) {
            return conf1 + conf2;
          }
          return new global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>>((global::System.Collections.Generic.IEnumerable<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>>)new global::Cyvenia.TeachingTools.Quartz.PairUnionSequence(conf1, conf2, null, null, null, 0, null));
        }
      }
      if (phi.IsBoolDisj) {
        global::Cyvenia.Core.Expressions.BoolExpr.BoolDisj disjunction = (global::Cyvenia.Core.Expressions.BoolExpr.BoolDisj)phi;
        global::Cyvenia.Core.Expressions.BoolExpr psi1 = disjunction.item1;
        global::Cyvenia.Core.Expressions.BoolExpr psi2 = disjunction.item2;
        {
          global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>> conf1 = global::Cyvenia.TeachingTools.Quartz.ToConjunctiveSets(sign, psi1);
          global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>> conf2 = global::Cyvenia.TeachingTools.Quartz.ToConjunctiveSets(sign, psi2);
          // A positive disjunction likewise unites its alternatives: a ∨ b gives {({a}, {}), ({b},
          // {})}.
          if (sign) {
            return conf1 + conf2;
          }
          return new global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>>((global::System.Collections.Generic.IEnumerable<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>>)new global::Cyvenia.TeachingTools.Quartz.PairUnionSequence2(conf1, conf2, null, null, null, 0, null));
        }
      }
      // Every other expression, constants included, is an atom: with a positive sign it goes into
      // the first set of its pair, with a negative sign into the second.
      if (sign) {
        return global::Microsoft.FSharp.Collections.SetModule.Singleton<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>>(new System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>(global::Microsoft.FSharp.Collections.SetModule.Singleton<global::Cyvenia.Core.Expressions.BoolExpr>(phi), global::Microsoft.FSharp.Collections.SetModule.Empty<global::Cyvenia.Core.Expressions.BoolExpr>()));
      }
      return global::Microsoft.FSharp.Collections.SetModule.Singleton<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>>(new System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>(global::Microsoft.FSharp.Collections.SetModule.Empty<global::Cyvenia.Core.Expressions.BoolExpr>(), global::Microsoft.FSharp.Collections.SetModule.Singleton<global::Cyvenia.Core.Expressions.BoolExpr>(phi)));
    }
    internal static bool HasContradiction<a>(global::Microsoft.FSharp.Collections.FSharpSet<a> pos, global::Microsoft.FSharp.Collections.FSharpSet<a> neg) {
      // True when SetModule.Exists finds an element of pos for which the SetExclusionPredicate
      // built over neg holds; an empty pos gives false.
      return global::Microsoft.FSharp.Collections.SetModule.Exists<a>(new global::Cyvenia.TeachingTools.Quartz.SetExclusionPredicate<a>(neg), pos);
    }
    /// <summary>
    /// Simplify a boolean expression by way of its disjunctive normal form
    /// </summary>
    public static global::Cyvenia.Core.Expressions.BoolExpr simpBool(global::Cyvenia.Core.Expressions.BoolExpr phi) {
      // The normal form starts with a positive sign, because phi itself is not under any negation.
      global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>> nf = global::Cyvenia.TeachingTools.Quartz.ToConjunctiveSets(true, phi);
      // Keeps only the pairs that NotSubsumedPairPredicate accepts; a dropped pair disappears from
      // the final disjunction.
      global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>> nnf = global::Microsoft.FSharp.Collections.SetModule.Filter<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>>(global::Cyvenia.TeachingTools.Quartz.NotSubsumedPairPredicate.Instance, nf);
      // Each surviving pair becomes one BoolExpr through PairToConjunction, and MkListDisj joins
      // the list. Because both pairs and results live in F# sets, duplicates merge and the
      // disjuncts come out in set order rather than source order; b ∨ a ∨ b yields at most two
      // disjuncts.
      return global::Cyvenia.Core.Expressions.MkListDisj(global::Microsoft.FSharp.Collections.SetModule.ToList<global::Cyvenia.Core.Expressions.BoolExpr>(global::Microsoft.FSharp.Collections.SetModule.Map<System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>, global::Cyvenia.Core.Expressions.BoolExpr>(global::Cyvenia.TeachingTools.Quartz.PairToConjunction.Instance, nnf)));
    }
    /// <summary>
    /// Orders FrontSOS values lexicographically by actionSet, instantCondition, transferMap,
    /// substitutionMap and labelSet, returning the first nonzero result. Only these five fields
    /// decide the order, so stmtSet plays no part, and two values that differ only there compare as
    /// 0.
    /// </summary>
    internal static int CompareFrontSOS(global::Cyvenia.TeachingTools.Quartz.FrontSOS @this, global::Cyvenia.TeachingTools.Quartz.FrontSOS obj, global::Microsoft.FSharp.Core.Unit unitVar) {
      int compareResult = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, global::Cyvenia.Core.Actions.Action>>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.actionSet, obj.actionSet);
      if (compareResult < 0) {
        return compareResult;
      }
      if (compareResult > 0) {
        return compareResult;
      }
      {
        int compareResult2;
        // instantCondition is compared through its own CompareTo with the generic comparer; the
        // other fields go through GenericComparisonWithComparerIntrinsic.
        compareResult2 = @this.instantCondition.CompareTo((object)obj.instantCondition, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
        if (compareResult2 < 0) {
          return compareResult2;
        }
        if (compareResult2 > 0) {
          return compareResult2;
        }
        {
          int compareResult2B;
          compareResult2B = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpMap<global::Cyvenia.Core.Names.QName, global::Cyvenia.Systems.Aif.Transfer>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.transferMap, obj.transferMap);
          if (compareResult2B < 0) {
            return compareResult2B;
          }
          if (compareResult2B > 0) {
            return compareResult2B;
          }
          {
            int compareResult2C;
            compareResult2C = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpMap<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.Expr>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.substitutionMap, obj.substitutionMap);
            if (compareResult2C < 0) {
              return compareResult2C;
            }
            if (compareResult2C > 0) {
              return compareResult2C;
            }
            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Names.QName>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.labelSet, obj.labelSet);
          }
        }
      }
    }
    /// <summary>
    /// Uses the same field order and early return as CompareFrontSOS, but every step uses the
    /// caller's comp, so a custom comparer reaches the nested sets and maps.
    /// </summary>
    internal static int CompareFrontSOSWith(global::System.Collections.IComparer comp, global::Cyvenia.TeachingTools.Quartz.FrontSOS @this, global::Cyvenia.TeachingTools.Quartz.FrontSOS objTemp, global::Microsoft.FSharp.Core.Unit unitVar) {
      int compareResult = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, global::Cyvenia.Core.Actions.Action>>>(comp, @this.actionSet, objTemp.actionSet);
      if (compareResult < 0) {
        return compareResult;
      }
      if (compareResult > 0) {
        return compareResult;
      }
      {
        int compareResult2;
        compareResult2 = @this.instantCondition.CompareTo((object)objTemp.instantCondition, comp);
        if (compareResult2 < 0) {
          return compareResult2;
        }
        if (compareResult2 > 0) {
          return compareResult2;
        }
        {
          int compareResult2B;
          compareResult2B = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpMap<global::Cyvenia.Core.Names.QName, global::Cyvenia.Systems.Aif.Transfer>>(comp, @this.transferMap, objTemp.transferMap);
          if (compareResult2B < 0) {
            return compareResult2B;
          }
          if (compareResult2B > 0) {
            return compareResult2B;
          }
          {
            int compareResult2C;
            compareResult2C = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpMap<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.Expr>>(comp, @this.substitutionMap, objTemp.substitutionMap);
            if (compareResult2C < 0) {
              return compareResult2C;
            }
            if (compareResult2C > 0) {
              return compareResult2C;
            }
            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Names.QName>>(comp, @this.labelSet, objTemp.labelSet);
          }
        }
      }
    }
    internal static global::Cyvenia.TeachingTools.Quartz.FrontSOS removeFalseFrontSOS(global::Cyvenia.TeachingTools.Quartz.FrontSOS fs) {
      // Builds a copy of fs whose stmtSet and actionSet keep only the entries accepted by
      // IsNotFalseStmtPredicate and IsNotFalseActionPredicate. The other four fields pass through
      // as they are, and fs itself is unchanged because Filter builds new sets.
      return new global::Cyvenia.TeachingTools.Quartz.FrontSOS(global::Microsoft.FSharp.Collections.SetModule.Filter<System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Names.QName>, global::Cyvenia.Quartz.Statements.Stmt>>(global::Cyvenia.TeachingTools.Quartz.IsNotFalseStmtPredicate.Instance, fs.stmtSet), global::Microsoft.FSharp.Collections.SetModule.Filter<System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, global::Cyvenia.Core.Actions.Action>>(global::Cyvenia.TeachingTools.Quartz.IsNotFalseActionPredicate.Instance, fs.actionSet), fs.instantCondition, fs.transferMap, fs.substitutionMap, fs.labelSet);
    }
    /// <summary>
    /// Store the immediate suspension labels of a program
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Collections.FSharpMap<global::Cyvenia.Core.Names.QName, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Names.QName>>> ImmediateSuspLabels {
      get {
        // Hands out the one FSharpRef held in configuration, so a write to its Value by any caller
        // is seen by every reader. The map inside goes from a name to a set of names.
        return global::App.Configuration.Keywords.DependencySets;
      }
    }
    /// <summary>
    /// Store local transition relations of a program
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Collections.FSharpMap<System.Tuple<int, global::Microsoft.FSharp.Collections.FSharpMap<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.Expr>, global::Cyvenia.Core.Expressions.BoolExpr, global::Cyvenia.Core.Expressions.BoolExpr, global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Names.QName>, global::Cyvenia.Quartz.Statements.Stmt>, global::Cyvenia.TeachingTools.Quartz.FrontSOS>> SuspStatementsFrontTrans {
      get {
        // Shared the same way as ImmediateSuspLabels: a single ref cell whose map is keyed by an
        // (int, substitution map, two BoolExprs, label set, statement) tuple and yields FrontSOS
        // values. Replacing its Value affects every user.
        return global::App.Configuration.Keywords.FrontSosCache;
      }
    }
    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpMap<b, global::Cyvenia.Systems.Aif.Transfer>, global::Microsoft.FSharp.Core.FSharpFunc<b, global::Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Systems.Aif.Transfer, global::Microsoft.FSharp.Collections.FSharpMap<b, global::Cyvenia.Systems.Aif.Transfer>>>> MapUpdater<b>() {
      // Returns the shared curried function TransferMapMerger<b>.Instance, applied to a map, then
      // a key, then a Transfer, to give a map; no new closure is made per call.
      return global::Cyvenia.TeachingTools.Quartz.TransferMapMerger<b>.Instance;
    }
    /// <summary>
    /// Joins two statements into a Sequence and drops Nothing on either side: Nothing;s2 gives s2,
    /// s1;Nothing gives s1, and two Nothings give Nothing. The test uses F# structural equality, so
    /// any value equal to Nothing counts.
    /// </summary>
    internal static global::Cyvenia.Quartz.Statements.Stmt SequenceStmts(global::Cyvenia.Quartz.Statements.Stmt s1, global::Cyvenia.Quartz.Statements.Stmt s2) {
      global::Cyvenia.Quartz.Statements.Stmt nothing = global::Cyvenia.Quartz.Statements.Stmt.Nothing;
      if (s1.Equals(nothing, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer)) {
        return s2;
      }
      else {
        global::Cyvenia.Quartz.Statements.Stmt nothing2 = global::Cyvenia.Quartz.Statements.Stmt.Nothing;
        if (s2.Equals(nothing2, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer)) {
          return s1;
        }
        else {
          return global::Cyvenia.Quartz.Statements.Stmt.NewSequence(new System.Tuple<global::Cyvenia.Quartz.Statements.Stmt, global::Cyvenia.Quartz.Statements.Stmt>(s1, s2));
        }
      }
    }
  }
}
