/*
 * Parses text into normal logic programs, each a map from a head atom to a set of rules, where a
 * rule holds the positive and negative atoms of its body, and computes the reduct of such a
 * program against a model. ParseLogicProgram cuts the text into lines, splits each line into head
 * and body, and hands the body to ParseRuleBody. Reduct maps each head's rule set through a
 * reduction closure built from the model. The nested FSharpFunc classes are closures that let
 * these operations be passed to F# functions: predicates over a shared reference to an
 * atom-to-truth-value environment, builders of boolean expressions from names, DOT writers and
 * adapters around reaction functions. AddEdge builds a dependency graph inside reference cells
 * that the caller owns and reads after its calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Cyvenia.Core.Names;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

using System.IO;
using Cyvenia.Analysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
  public static partial class LogicPrograms
  {
    /// <summary>
    /// Returns a map from each head atom to its rules; for example "p &lt;- q, !r; p." gives p two
    /// rules, ({q},{r}) and the fact ({},{}).
    /// </summary>
    public static FSharpMap<string, FSharpSet<rule>> ParseLogicProgram(string s)
    {
      // Newlines, carriage returns and semicolons all end a rule, so several rules may share one
      // physical line.
      string[] lines = s.Split(new char[] { '\n', '\r', ';' }, StringSplitOptions.RemoveEmptyEntries);
      FSharpMap<string, FSharpSet<rule>> prog = MapModule.Empty<string, FSharpSet<rule>>();
      foreach (string line in lines)
      {
        string trimmed = line.Trim();
        // RemoveEmptyEntries keeps pieces made only of whitespace, so they are dropped here after
        // trimming.
        if (!"".Equals(trimmed))
        {
          // Both "<-" and ":-" are accepted as the arrow, and the text before it, trimmed, is the
          // head atom.
          string[] parts = trimmed.Split(new string[]{ "<-", ":-" }, StringSplitOptions.RemoveEmptyEntries);
          string p = parts[0].Trim();
          FSharpSet<rule> oldrules;
          // Indexing an FSharpMap throws when the key is absent, so the first rule seen for a head
          // starts from an empty set.
          try { oldrules = prog[p]; } catch (Exception) { oldrules = SetModule.Empty<rule>(); }
          rule r;
          // A line with no arrow becomes a fact, that is, a rule whose positive and negative
          // bodies are both empty.
          if (parts.Length == 2) { r = ParseRuleBody(parts[1]); } else { r = new rule(SetModule.Empty<string>(), SetModule.Empty<string>()); }
          // Sets and maps are immutable here, so Add returns new values and prog must be
          // reassigned; identical rules for one head collapse into one because rule equality
          // compares both atom sets.
          FSharpSet<rule> newrules = oldrules.Add(r);
          prog = prog.Add(p, newrules);
        }
      }
      // The map is passed through AddEmptyRules before it is returned, so callers receive its
      // result and not the raw parse.
      return AddEmptyRules(prog);
    }

    /// <summary>
    /// Splits a rule body into atoms and sorts them into the positive set and the negative set,
    /// which together make a new rule.
    /// </summary>
    internal static rule ParseRuleBody(string rs)
    {
      FSharpSet<string> ps = SetModule.Empty<string>(), ns = SetModule.Empty<string>();
      // Ampersands, commas and spaces all separate atoms, so a "not(...)" literal must contain no
      // space or comma if it is to stay a single part.
      string[] parts = rs.Split(new string[] { "&",",", " " }, StringSplitOptions.RemoveEmptyEntries);

      for (int i=0; i<parts.Count(); i++)
      {
        string part = parts[i];
        part = part.Trim();
        string r;
        // For "!r" the length is 2, so end is 1 and num is 1, and Substring(1, 1) gives "r". A
        // lone "!" gives num 0, and an empty string is then added as a negative atom.
        if (part.StartsWith("!")) 
        {
          int length = part.Length;
          int start = 0 + length;
          int end = checked(start - 1);
          int num = checked(end - 1 + 1);
          string item;
          if (num <= 0)
          {
            item = string.Empty;
          } else
          {
            item = part.Substring(1, num);
          }
          r = item;
          ns = ns.Add(r);
        } 
        else 
        {
          // Any part that starts with neither "!" nor "not(" is a positive atom.
          if (!part.StartsWith("not(")) 
          {
            r = part.Trim();
            ps = ps.Add(r);
          }
          else
          {
            // For "not(a)" the length is 6, so length2 is 4, which is less than 6, and end2 is 4.
            // num2 is then 4 - 4 + 1 = 1, and Substring(4, 1) gives "a", so both the prefix and
            // the closing parenthesis are dropped. A bare "not(" gives num2 -1 and an empty atom.
            int length2 = checked(part.Length - 2);
            int length3 = part.Length;
            int end2;
            if (length2 < 0 + length3) 
            {
              end2 = length2;
            }
            else
            {
              end2 = 0 + length3 - 1;
            }
            int start2 = end2;
            int num2 = checked(start2 - 4 + 1);
            string item2;
            if (num2 <= 0)
            {
              item2 = string.Empty;
            }
            else
            {
              item2 = part.Substring(4, num2);
            }
            r = item2;
            ns = ns.Add(r);
          }
          
        }
      }
      // Duplicate atoms within one body merge, because both bodies are sets.
      return new rule(ps, ns);
    }

    /// <summary>
    /// Records the edge x to y. Both endpoints are added to nodes, the pair goes into posEdges or
    /// negEdges according to pos, and y is added to x's successor set in graph. The refs are
    /// updated in place, so the caller sees the accumulated graph once it has made all its calls.
    /// </summary>
    internal static void AddEdge(
      FSharpRef<FSharpSet<string>> nodes, 
      FSharpRef<FSharpMap<string, FSharpSet<string>>> graph, 
      FSharpRef<FSharpSet<Tuple<string, string>>> posEdges, 
      FSharpRef<FSharpSet<Tuple<string, string>>> negEdges, 
      bool pos, 
      string x, 
      string y)
    {
      nodes.contents = nodes.contents.Add(x);
      nodes.contents = nodes.contents.Add(y);
      FSharpSet<string> item;
      if (pos)
      {
        posEdges.contents = posEdges.contents.Add(new Tuple<string, string>(x, y));
      } 
      else
      {
        negEdges.contents = negEdges.contents.Add(new Tuple<string, string>(x, y));
      }
      // A missing key makes the map indexer throw, so a node's first outgoing edge starts a fresh
      // successor set.
      try {item = graph.contents[x];} catch {item = SetModule.Empty<string>();}
      item = item.Add(y);
      graph.contents = graph.contents.Add(x, item);
    }

    /// <summary>
    /// Wraps the model in a RuleReduction closure, which turns a sequence of rules into the reduced
    /// rule set for that model.
    /// </summary>
    internal static FSharpFunc<IEnumerable<rule>, FSharpSet<rule>> ReduceRules<T>(FSharpSet<string> model, T p)
    {
        return new RuleReduction(model);
    }

    /// <summary>
    /// Builds the reduct of prog with respect to model. MapModule.Map hands each head and its rule
    /// set to a ReductMapper, so the keys stay the same and only each head's rules are replaced by
    /// their reduction.
    /// </summary>
    public static FSharpMap<string, FSharpSet<rule>> Reduct(FSharpSet<string> model, FSharpMap<string, FSharpSet<rule>> prog)
    {
        return MapModule.Map<string, FSharpSet<rule>, FSharpSet<rule>>(new ReductMapper(model), prog);
    }

    /// <summary>
    /// Reads the program list from the application configuration on every access; each entry pairs
    /// a string with an already parsed program.
    /// </summary>
    public static FSharpList<Tuple<string, FSharpMap<string, FSharpSet<rule>>>> examplePrograms
    {
      get
      {
        return App.Configuration.LogicProgramData.Programs;
      }
    }

    /// <summary>
    /// A rule body made of positive atoms and negated atoms. Equality, hashing and ordering are
    /// structural over both sets, which lets rules be stored in FSharpSet and compared by content.
    /// </summary>
    [Serializable]
    public sealed class rule : IEquatable<rule>, IStructuralEquatable, IComparable<rule>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Fields are internal and the public pos and neg properties are read-only, so outside this
      /// assembly a rule's sets cannot be replaced after construction.
      /// </summary>
      internal FSharpSet<string> positiveAtoms;
      internal FSharpSet<string> negativeAtoms;

      public FSharpSet<string> pos
      {
        get { return positiveAtoms; }
      }

      public FSharpSet<string> neg
      {
        get { return negativeAtoms; }
      }

      public rule(FSharpSet<string> pos, FSharpSet<string> neg)
      {
        positiveAtoms = pos;
        negativeAtoms = neg;
      }

      /// <summary>
      /// Uses the F# "%+A" structured format, which prints both atom sets.
      /// </summary>
      public override string ToString()
      {
        var format = new PrintfFormat<FSharpFunc<rule, string>, Unit, string, string, rule>("%+A");
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<rule, string>>(format).Invoke(this);
      }

      /// <summary>
      /// Orders rules by their positive atoms first and uses the negative atoms only to break ties;
      /// any rule sorts after null.
      /// </summary>
      public int CompareTo(rule obj)
      {
        if (obj == null) return 1;
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, positiveAtoms, obj.positiveAtoms);
        if (result != 0) return result;
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, negativeAtoms, obj.negativeAtoms);
      }

      /// <summary>
      /// The cast throws InvalidCastException for an object that is not a rule, while null casts to
      /// null and the comparison returns 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((rule)obj);
      }

      /// <summary>
      /// Same ordering as CompareTo(rule), but the sets are compared with the comparer passed in
      /// rather than the generic default.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        rule other = (rule)obj;
        if (other == null) return 1;
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, positiveAtoms, other.positiveAtoms);
        if (result != 0) return result;
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, negativeAtoms, other.negativeAtoms);
      }

      /// <summary>
      /// Folds the hash of the negative set and then of the positive set into one value, shifting
      /// the running hash each time, so both sets count. This keeps the hash consistent with
      /// Equals, which also compares both sets.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, negativeAtoms) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, positiveAtoms) + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      public override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Two rules are equal only when both their positive and their negative sets are equal under
      /// comp.
      /// </summary>
      public bool Equals(rule obj, IEqualityComparer comp)
      {
        if (obj == null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, positiveAtoms, obj.positiveAtoms)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, negativeAtoms, obj.negativeAtoms);
      }

      /// <summary>
      /// The "as" cast makes any object that is not a rule, null included, compare unequal instead
      /// of throwing.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        rule other = obj as rule;
        return other != null && Equals(other, comp);
      }

      public bool Equals(rule obj)
      {
        if (obj == null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(positiveAtoms, obj.positiveAtoms)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(negativeAtoms, obj.negativeAtoms);
      }

      public override bool Equals(object obj)
      {
        rule other = obj as rule;
        return other != null && Equals(other);
      }
    }

    /// <summary>
    /// Puts "!" in front of an atom name, the same negation form that ParseRuleBody reads back.
    /// </summary>
    [Serializable]
    internal sealed class PrefixBang : FSharpFunc<string, string>
    {
      internal PrefixBang() { }

      public override string Invoke(string s)
      {
        return "!" + s;
      }

      internal static readonly PrefixBang Instance = new PrefixBang();
    }

    /// <summary>
    /// Forwards a string to the wrapped action. The curried classes below wrap each partial
    /// application in one of these wrappers.
    /// </summary>
    [Serializable]
    internal sealed class StringAction : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> innerAction;

      internal StringAction(FSharpFunc<string, Unit> innerAction) { this.innerAction = innerAction; }

      public override Unit Invoke(string value)
      {
        return innerAction.Invoke(value);
      }
    }

    /// <summary>
    /// Applies the two-argument curried action to its first string and wraps the resulting
    /// one-argument action in a StringAction.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringAction : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction;

      internal CurriedStringAction(FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction) { this.innerCurriedAction = innerCurriedAction; }

      public override FSharpFunc<string, Unit> Invoke(string value)
      {
        return new StringAction(innerCurriedAction.Invoke(value));
      }
    }

    /// <summary>
    /// Builds a boolean variable expression whose name is a basic QName made from InsertName
    /// applied to the atom.
    /// </summary>
    [Serializable]
    internal sealed class BoolVarFromName : FSharpFunc<string, BoolExpr>
    {
      internal BoolVarFromName() { }

      public override BoolExpr Invoke(string s)
      {
        return BoolExpr.NewBoolVar(QName.NewBasicName(InsertName(s)));
      }

      internal static readonly BoolVarFromName Instance = new BoolVarFromName();
    }

    /// <summary>
    /// Same as BoolVarFromName, but the variable is wrapped in a negation, for atoms that occur
    /// under "not".
    /// </summary>
    [Serializable]
    internal sealed class NegatedBoolVarFromName : FSharpFunc<string, BoolExpr>
    {
      internal NegatedBoolVarFromName() { }

      public override BoolExpr Invoke(string s)
      {
        return BoolExpr.NewBoolNeg(BoolExpr.NewBoolVar(QName.NewBasicName(InsertName(s))));
      }

      internal static readonly NegatedBoolVarFromName Instance = new NegatedBoolVarFromName();
    }

    /// <summary>
    /// The environment holds a reference, so the predicate always reads the current contents and
    /// sees assignments made after it was built.
    /// </summary>
    [Serializable]
    internal sealed class NotTrueInEnv : FSharpFunc<string, bool>
    {
      public FSharpRef<FSharpMap<string, bool>> newEnv;

      internal NotTrueInEnv(FSharpRef<FSharpMap<string, bool>> newEnv) { this.newEnv = newEnv; }

      public override bool Invoke(string x)
      {
        // An atom missing from the environment gives None, which is not Some(true), so unassigned
        // atoms pass this test along with atoms set to false.
        return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(MapModule.TryFind(x, newEnv.contents), FSharpOption<bool>.Some(true));
      }
    }

    [Serializable]
    internal sealed class NotFalseInEnv : FSharpFunc<string, bool>
    {
      public FSharpRef<FSharpMap<string, bool>> newEnv;

      internal NotFalseInEnv(FSharpRef<FSharpMap<string, bool>> newEnv) { this.newEnv = newEnv; }

      public override bool Invoke(string x)
      {
        return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(MapModule.TryFind(x, newEnv.contents), FSharpOption<bool>.Some(false));
      }
    }

    /// <summary>
    /// True only for atoms explicitly mapped to true; unassigned atoms and atoms mapped to false
    /// fail.
    /// </summary>
    [Serializable]
    internal sealed class IsTrueInEnv : FSharpFunc<string, bool>
    {
      public FSharpRef<FSharpMap<string, bool>> newEnv;

      internal IsTrueInEnv(FSharpRef<FSharpMap<string, bool>> newEnv) { this.newEnv = newEnv; }

      public override bool Invoke(string x)
      {
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(MapModule.TryFind(x, newEnv.contents), FSharpOption<bool>.Some(true));
      }
    }

    [Serializable]
    internal sealed class NotTrueInEnvAlt : FSharpFunc<string, bool>
    {
      public FSharpRef<FSharpMap<string, bool>> newEnv;

      internal NotTrueInEnvAlt(FSharpRef<FSharpMap<string, bool>> newEnv) { this.newEnv = newEnv; }

      public override bool Invoke(string x)
      {
        return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(MapModule.TryFind(x, newEnv.contents), FSharpOption<bool>.Some(true));
      }
    }

    [Serializable]
    internal sealed class NotFalseInEnvAlt : FSharpFunc<string, bool>
    {
      public FSharpRef<FSharpMap<string, bool>> newEnv;

      internal NotFalseInEnvAlt(FSharpRef<FSharpMap<string, bool>> newEnv) { this.newEnv = newEnv; }

      public override bool Invoke(string x)
      {
        return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(MapModule.TryFind(x, newEnv.contents), FSharpOption<bool>.Some(false));
      }
    }

    /// <summary>
    /// True only for atoms explicitly mapped to false; an atom absent from the map counts as
    /// neither true nor false.
    /// </summary>
    [Serializable]
    internal sealed class IsFalseInEnv : FSharpFunc<string, bool>
    {
      public FSharpRef<FSharpMap<string, bool>> newEnv;

      internal IsFalseInEnv(FSharpRef<FSharpMap<string, bool>> newEnv) { this.newEnv = newEnv; }

      public override bool Invoke(string x)
      {
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(MapModule.TryFind(x, newEnv.contents), FSharpOption<bool>.Some(false));
      }
    }

    [Serializable]
    internal sealed class NotTrueInEnvB : FSharpFunc<string, bool>
    {
      public FSharpRef<FSharpMap<string, bool>> newEnv;

      internal NotTrueInEnvB(FSharpRef<FSharpMap<string, bool>> newEnv) { this.newEnv = newEnv; }

      public override bool Invoke(string x)
      {
        return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(MapModule.TryFind(x, newEnv.contents), FSharpOption<bool>.Some(true));
      }
    }

    [Serializable]
    internal sealed class NotFalseInEnvB : FSharpFunc<string, bool>
    {
      public FSharpRef<FSharpMap<string, bool>> newEnv;

      internal NotFalseInEnvB(FSharpRef<FSharpMap<string, bool>> newEnv) { this.newEnv = newEnv; }

      public override bool Invoke(string x)
      {
        return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(MapModule.TryFind(x, newEnv.contents), FSharpOption<bool>.Some(false));
      }
    }

    [Serializable]
    internal sealed class IsFalseInEnvAlt : FSharpFunc<string, bool>
    {
      public FSharpRef<FSharpMap<string, bool>> newEnv;

      internal IsFalseInEnvAlt(FSharpRef<FSharpMap<string, bool>> newEnv) { this.newEnv = newEnv; }

      public override bool Invoke(string x)
      {
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(MapModule.TryFind(x, newEnv.contents), FSharpOption<bool>.Some(false));
      }
    }

    [Serializable]
    internal sealed class StringActionAlt : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> innerAction;

      internal StringActionAlt(FSharpFunc<string, Unit> innerAction) { this.innerAction = innerAction; }

      public override Unit Invoke(string value)
      {
        return innerAction.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedStringActionAlt : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction;

      internal CurriedStringActionAlt(FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction) { this.innerCurriedAction = innerCurriedAction; }

      public override FSharpFunc<string, Unit> Invoke(string value)
      {
        return new StringActionAlt(innerCurriedAction.Invoke(value));
      }
    }

    [Serializable]
    internal sealed class StringActionB : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> innerAction;

      internal StringActionB(FSharpFunc<string, Unit> innerAction) { this.innerAction = innerAction; }

      public override Unit Invoke(string value)
      {
        return innerAction.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedStringActionB : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction;

      internal CurriedStringActionB(FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction) { this.innerCurriedAction = innerCurriedAction; }

      public override FSharpFunc<string, Unit> Invoke(string value)
      {
        return new StringActionB(innerCurriedAction.Invoke(value));
      }
    }

    [Serializable]
    internal sealed class StringActionC : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> innerAction;

      internal StringActionC(FSharpFunc<string, Unit> innerAction) { this.innerAction = innerAction; }

      public override Unit Invoke(string value)
      {
        return innerAction.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedStringActionC : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction;

      internal CurriedStringActionC(FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction) { this.innerCurriedAction = innerCurriedAction; }

      public override FSharpFunc<string, Unit> Invoke(string value)
      {
        return new StringActionC(innerCurriedAction.Invoke(value));
      }
    }

    [Serializable]
    internal sealed class StringActionD : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> innerAction;

      internal StringActionD(FSharpFunc<string, Unit> innerAction) { this.innerAction = innerAction; }

      public override Unit Invoke(string value)
      {
        return innerAction.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedStringActionD : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction;

      internal CurriedStringActionD(FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction) { this.innerCurriedAction = innerCurriedAction; }

      public override FSharpFunc<string, Unit> Invoke(string value)
      {
        return new StringActionD(innerCurriedAction.Invoke(value));
      }
    }

    [Serializable]
    internal sealed partial class RuleReduction : FSharpFunc<IEnumerable<rule>, FSharpSet<rule>>
    {
      /// <summary>
      /// The model handed to ReduceRules, kept for the reduction this closure performs.
      /// </summary>
      public FSharpSet<string> model;

      internal RuleReduction(FSharpSet<string> model) { this.model = model; }
    }

    /// <summary>
    /// A generic F# type function; each Specialize call creates a two-argument reduction closure
    /// for type T that refers back to this instance.
    /// </summary>
    [Serializable]
    internal sealed class ReductionTypeFunc : FSharpTypeFunc
    {
      public FSharpSet<string> model;

      internal ReductionTypeFunc(FSharpSet<string> model) { this.model = model; }

      public override object Specialize<T>()
      {
        return new ReductionClosure<T>(model, this);
      }
    }

    [Serializable]
    internal sealed class ReductionClosure<T> : OptimizedClosures.FSharpFunc<T, IEnumerable<rule>, FSharpSet<rule>>
    {
      public FSharpSet<string> model;
      public ReductionTypeFunc owner;

      internal ReductionClosure(FSharpSet<string> model, ReductionTypeFunc owner)
      {
        this.model = model;
        this.owner = owner;
      }

      /// <summary>
      /// Reads the model from owner and delegates to ReduceRules, passing p through and applying
      /// the result to the rule list.
      /// </summary>
      public override FSharpSet<rule> Invoke(T p, IEnumerable<rule> ruleList)
      {
        return ReduceRules<T>(owner.model, p).Invoke(ruleList);
      }
    }

    /// <summary>
    /// Adapts a reducer over any sequence of rules to take an FSharpSet directly, which works
    /// because FSharpSet is enumerable.
    /// </summary>
    [Serializable]
    internal sealed class RuleSetReduction : FSharpFunc<FSharpSet<rule>, FSharpSet<rule>>
    {
      public FSharpFunc<IEnumerable<rule>, FSharpSet<rule>> innerFunc;

      internal RuleSetReduction(FSharpFunc<IEnumerable<rule>, FSharpSet<rule>> innerFunc) { this.innerFunc = innerFunc; }

      public override FSharpSet<rule> Invoke(FSharpSet<rule> rules)
      {
        return innerFunc.Invoke(rules);
      }
    }

    /// <summary>
    /// Builds the per-head mapping function that MapModule.Map needs in Reduct: for each head it
    /// creates a fresh reduction over the captured model.
    /// </summary>
    [Serializable]
    internal sealed class ReductMapper : FSharpFunc<string, FSharpFunc<FSharpSet<rule>, FSharpSet<rule>>>
    {
      public FSharpSet<string> model;

      internal ReductMapper(FSharpSet<string> model) { this.model = model; }

      public override FSharpFunc<FSharpSet<rule>, FSharpSet<rule>> Invoke(string head)
      {
        FSharpFunc<IEnumerable<rule>, FSharpSet<rule>> reduce = ReduceRules<string>(model, head);
        return new RuleSetReduction(reduce);
      }
    }

    /// <summary>
    /// Writes the dependency graph of the captured program in DOT format to the stream it is given.
    /// </summary>
    [Serializable]
    internal sealed class ProgramWriter : FSharpFunc<StreamWriter, Unit>
    {
      public FSharpMap<string, FSharpSet<rule>> program;

      internal ProgramWriter(FSharpMap<string, FSharpSet<rule>> program) { this.program = program; }

      public override Unit Invoke(StreamWriter writer)
      {
        DependencyGraph2Dot(program, writer);
        // A null Unit is F#'s unit value, which is what a unit-returning FSharpFunc is expected to
        // return.
        return null;
      }
    }

    /// <summary>
    /// Writes the captured list of BDD node indices to the stream it is given as a DOT graph.
    /// </summary>
    [Serializable]
    internal sealed class BddDotWriter : FSharpFunc<StreamWriter, Unit>
    {
      public FSharpList<int> bddList;

      internal BddDotWriter(FSharpList<int> bddList) { this.bddList = bddList; }

      public override Unit Invoke(StreamWriter writer)
      {
        BDD.WriteBddList2DotFile(false, false, bddList, writer);
        return null;
      }
    }

    /// <summary>
    /// Maps a boolean expression to its BDD node index through the BDD.BoolExpr2Index lookup.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprToIndex : FSharpFunc<BoolExpr, int>
    {
      internal BoolExprToIndex() { }

      public override int Invoke(BoolExpr x)
      {
        return BDD.BoolExpr2Index[x];
      }

      internal static readonly BoolExprToIndex Instance = new BoolExprToIndex();
    }

    [Serializable]
    internal sealed partial class BoolExprToString : FSharpFunc<BoolExpr, string>
    {
      internal BoolExprToString() { }

      internal static readonly BoolExprToString Instance = new BoolExprToString();
    }

    /// <summary>
    /// Two-argument closure over AbsenceReactions. It takes an environment and a program and
    /// returns a triple of a new environment, a program and a set of atoms; the shared Instance
    /// avoids allocating a new closure for each use.
    /// </summary>
    [Serializable]
    internal sealed class AbsenceReactionsClosure : OptimizedClosures.FSharpFunc<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>>>
    {
      internal AbsenceReactionsClosure() { }

      public override Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>> Invoke(FSharpMap<string, bool> env, FSharpMap<string, FSharpSet<rule>> prog)
      {
        return AbsenceReactions(env, prog);
      }

      internal static readonly AbsenceReactionsClosure Instance = new AbsenceReactionsClosure();
    }

    [Serializable]
    internal sealed class StringActionE : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> innerAction;

      internal StringActionE(FSharpFunc<string, Unit> innerAction) { this.innerAction = innerAction; }

      public override Unit Invoke(string value)
      {
        return innerAction.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedStringActionE : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction;

      internal CurriedStringActionE(FSharpFunc<string, FSharpFunc<string, Unit>> innerCurriedAction) { this.innerCurriedAction = innerCurriedAction; }

      public override FSharpFunc<string, Unit> Invoke(string value)
      {
        return new StringActionE(innerCurriedAction.Invoke(value));
      }
    }

    /// <summary>
    /// Applies a three-argument curried string action one argument at a time, wrapping each stage
    /// in the next smaller curried wrapper.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringAction3 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
    {
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunc;

      internal CurriedStringAction3(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunc) { this.innerFunc = innerFunc; }

      public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string value)
      {
        return new CurriedStringActionE(innerFunc.Invoke(value));
      }
    }

    [Serializable]
    internal sealed class AbsenceReactionsClosureAlt : OptimizedClosures.FSharpFunc<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>>>
    {
      internal AbsenceReactionsClosureAlt() { }

      public override Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>> Invoke(FSharpMap<string, bool> env, FSharpMap<string, FSharpSet<rule>> prog)
      {
        return AbsenceReactions(env, prog);
      }

      internal static readonly AbsenceReactionsClosureAlt Instance = new AbsenceReactionsClosureAlt();
    }

    /// <summary>
    /// Two-argument closure over UnfoundedReactions with the same environment, program and atom-set
    /// triple shape as the absence-reaction closures, so either kind of reaction can be passed
    /// where that signature is expected.
    /// </summary>
    [Serializable]
    internal sealed class UnfoundedReactionsClosure : OptimizedClosures.FSharpFunc<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>>>
    {
      internal UnfoundedReactionsClosure() { }

      public override Tuple<FSharpMap<string, bool>, FSharpMap<string, FSharpSet<rule>>, FSharpSet<string>> Invoke(FSharpMap<string, bool> env, FSharpMap<string, FSharpSet<rule>> prog)
      {
        return UnfoundedReactions(env, prog);
      }

      internal static readonly UnfoundedReactionsClosure Instance = new UnfoundedReactionsClosure();
    }

  }
}
