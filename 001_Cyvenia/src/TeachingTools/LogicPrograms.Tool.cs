using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.IO;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

namespace Cyvenia.TeachingTools
{
  public static partial class LogicPrograms
  {
    /// <summary>
    /// Reads LogicProgram (one rule a line or separated by semicolons, "a <- b, !c") and Model (atoms
    /// separated by commas, semicolons or spaces), and writes the dependency graphs of the program
    /// and of its reduct by the model, then the atoms that the absence reactions and the unfounded
    /// reactions of the program make false, starting from no known atoms, to standard output.
    /// </summary>
    public static void LogicProgramTool(NameValueCollection qscoll)
    {
      FSharpMap<string, FSharpSet<rule>> prog = ParseLogicProgram(qscoll.Get("LogicProgram").Trim());
      FSharpSet<string> model = SetModule.OfArray(qscoll.Get("Model").Trim().Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries));
      FSharpMap<string, bool> env = MapModule.Empty<string, bool>();
      Console.Out.Write(Cyvenia.Core.Graphs.getSvgGraph("/usr/bin/dot", new ProgramWriter(prog)) + "\n");
      Console.Out.Write(Cyvenia.Core.Graphs.getSvgGraph("/usr/bin/dot", new ProgramWriter(Reduct(model, prog))) + "\n");
      FSharpSet<string> absent = AbsenceReactionsClosure.Instance.Invoke(env, prog).Item3;
      Console.Out.Write("<p>" + System.Net.WebUtility.HtmlEncode(string.Join(",", SetModule.Map(PrefixBang.Instance, absent))) + "</p>\n");
      FSharpSet<string> unfounded = UnfoundedReactionsClosure.Instance.Invoke(env, prog).Item3;
      Console.Out.Write("<p>" + System.Net.WebUtility.HtmlEncode(string.Join(",", SetModule.Map(PrefixBang.Instance, unfounded))) + "</p>\n");
    }

    /// <summary>Adds an empty rule set for every atom used in a rule body but defined by no rule.</summary>
    internal static FSharpMap<string, FSharpSet<rule>> AddEmptyRules(FSharpMap<string, FSharpSet<rule>> prog)
    {
      FSharpMap<string, FSharpSet<rule>> res = prog;
      foreach (KeyValuePair<string, FSharpSet<rule>> kv in prog)
        foreach (rule r in kv.Value)
          foreach (string a in r.pos.Concat(r.neg))
            if (!res.ContainsKey(a)) res = res.Add(a, SetModule.Empty<rule>());
      return res;
    }

    /// <summary>Writes the dependency graph of a program in dot: an edge from each body atom to the head, dashed where the atom occurs negated.</summary>
    internal static void DependencyGraph2Dot(FSharpMap<string, FSharpSet<rule>> prog, TextWriter outStr)
    {
      FSharpRef<FSharpSet<string>> nodes = new FSharpRef<FSharpSet<string>>(SetModule.Empty<string>());
      FSharpRef<FSharpMap<string, FSharpSet<string>>> graph = new FSharpRef<FSharpMap<string, FSharpSet<string>>>(MapModule.Empty<string, FSharpSet<string>>());
      FSharpRef<FSharpSet<Tuple<string, string>>> posEdges = new FSharpRef<FSharpSet<Tuple<string, string>>>(SetModule.Empty<Tuple<string, string>>());
      FSharpRef<FSharpSet<Tuple<string, string>>> negEdges = new FSharpRef<FSharpSet<Tuple<string, string>>>(SetModule.Empty<Tuple<string, string>>());
      foreach (KeyValuePair<string, FSharpSet<rule>> kv in prog)
      {
        nodes.contents = nodes.contents.Add(kv.Key);
        foreach (rule r in kv.Value)
        {
          foreach (string a in r.pos) AddEdge(nodes, graph, posEdges, negEdges, true, a, kv.Key);
          foreach (string a in r.neg) AddEdge(nodes, graph, posEdges, negEdges, false, a, kv.Key);
        }
      }
      outStr.WriteLine("digraph LogicProgram {");
      foreach (string n in nodes.contents) outStr.WriteLine("  \"{0}\";", n);
      foreach (Tuple<string, string> e in posEdges.contents) outStr.WriteLine("  \"{0}\" -> \"{1}\";", e.Item1, e.Item2);
      foreach (Tuple<string, string> e in negEdges.contents) outStr.WriteLine("  \"{0}\" -> \"{1}\" [style=dashed];", e.Item1, e.Item2);
      outStr.WriteLine("}");
    }

    /// <summary>Whether a rule's body is false under env: a positive atom false or a negated atom true.</summary>
    internal static bool RuleBlocked(FSharpMap<string, bool> env, rule r)
    {
      return r.pos.Any(a => env.TryFind(a) is FSharpOption<bool> v && !v.Value) || r.neg.Any(a => env.TryFind(a) is FSharpOption<bool> v && v.Value);
    }

    /// <summary>
    /// One round of absence reactions: every atom without a value whose rules are all blocked
    /// under env becomes false. Returns the new environment, the program, and the atoms set false.
    /// </summary>
    internal static Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>> AbsenceReactions(FSharpMap<string, bool> env, FSharpMap<string, FSharpSet<rule>> prog)
    {
      FSharpSet<string> absent = SetModule.OfSeq(prog.Where(kv => !env.ContainsKey(kv.Key) && kv.Value.All(r => RuleBlocked(env, r))).Select(kv => kv.Key));
      FSharpMap<string, bool> env2 = absent.Aggregate(env, (e, a) => e.Add(a, false));
      return new Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>>(env2, prog, absent);
    }

    /// <summary>
    /// Unfounded-set reactions: the atoms without a value that no rule can derive (outside the
    /// least fixpoint of atoms with a rule that is not blocked and whose positive atoms are
    /// derivable) become false. Returns the new environment, the program, and the atoms set false.
    /// </summary>
    internal static Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>> UnfoundedReactions(FSharpMap<string, bool> env, FSharpMap<string, FSharpSet<rule>> prog)
    {
      HashSet<string> derivable = new HashSet<string>(env.Where(kv => kv.Value).Select(kv => kv.Key));
      bool changed = true;
      while (changed)
      {
        changed = false;
        foreach (KeyValuePair<string, FSharpSet<rule>> kv in prog)
        {
          if (derivable.Contains(kv.Key) || (env.TryFind(kv.Key) is FSharpOption<bool> v && !v.Value)) continue;
          if (kv.Value.Any(r => !RuleBlocked(env, r) && r.pos.All(derivable.Contains)))
          {
            derivable.Add(kv.Key);
            changed = true;
          }
        }
      }
      FSharpSet<string> unfounded = SetModule.OfSeq(prog.Select(kv => kv.Key).Where(a => !env.ContainsKey(a) && !derivable.Contains(a)));
      FSharpMap<string, bool> env2 = unfounded.Aggregate(env, (e, a) => e.Add(a, false));
      return new Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>>(env2, prog, unfounded);
    }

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
