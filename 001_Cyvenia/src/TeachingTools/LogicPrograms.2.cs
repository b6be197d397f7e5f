using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

namespace Cyvenia.TeachingTools
{
  public static partial class LogicPrograms
  {
    internal sealed partial class RuleReduction
    {
      /// <summary>
      /// The reduct of the rules by model: a rule with a negative atom in the model is dropped,
      /// the others lose their negative atoms.
      /// </summary>
      public override FSharpSet<rule> Invoke(IEnumerable<rule> rules)
      {
        return SetModule.OfSeq(rules.Where(r => SetModule.Intersect(r.neg, model).IsEmpty).Select(r => new rule(r.pos, SetModule.Empty<string>())));
      }
    }

    internal sealed partial class BoolExprToString
    {
      public override string Invoke(BoolExpr e) => e.ToString();
    }
  }
}
