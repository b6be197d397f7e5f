/*
 * Gives two automaton record shapes structural ordering, hashing and equality, and adds helpers
 * that classify, parse, reshape and print automata. The explicit shape holds concrete input,
 * output and state sets, with transitions written as (source, input, optional output, target). The
 * semi-symbolic shape holds boolean-expression alphabets, with transitions written as (source,
 * guard, target). Transition parsing writes each symbol it reads into two reference cells the
 * caller passes in, so repeated calls with the same cells build up the input and output alphabets.
 * Acceptance parsing chooses the kind from a text prefix and passes the rest to the
 * propositional-logic parser, while DOT output for a symbolic automaton goes through the
 * semi-symbolic conversion and reuses that printer.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Analysis
{
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class Automata
  {
    /// <summary>
    /// Orders automata by init states, transitions, GF constraint sets, accept states, then
    /// acceptance kind, using the first difference. AutomatonExpl.CompareTo compares the input,
    /// output and state sets first and calls this only when all three are equal.
    /// </summary>
    internal static int CompareExpl<input, output, state>(Automata.AutomatonExpl<input, output, state> @this, Automata.AutomatonExpl<input, output, state> obj, Unit unitVar) {
      // Uses the library's default generic comparer for every field, so element ordering follows
      // each element type's own structural comparison.
      int num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.InitStates, obj.InitStates);
      // Any nonzero result is returned unchanged, so only a tie (0) moves on to the next field;
      // both branches of this test do the same thing.
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      // Transitions are compared as whole sets of four-element tuples, so two automata with equal
      // init states are ordered by their transition sets before anything else is looked at.
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<state, input, global::Microsoft.FSharp.Core.FSharpOption<output>, state>>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.TransitionSet, obj.TransitionSet);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      // GF constraint sets are compared as sets of state sets, so the nested sets' own ordering
      // decides here.
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Microsoft.FSharp.Collections.FSharpSet<state>>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.GfConstraintSets, obj.GfConstraintSets);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.AcceptStates, obj.AcceptStates);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      // When every earlier field ties, the acceptance kind alone decides; a result of 0 means only
      // that these five fields are equal.
      return @this.AcceptanceKind.CompareTo((object)obj.AcceptanceKind, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
    }
    /// <summary>
    /// Same field order and early exit as CompareExpl, but every comparison, the acceptance kind
    /// included, uses the caller's comparer instead of the default one, so a custom ordering
    /// reaches all nested sets and tuples.
    /// </summary>
    internal static int CompareExplWithComparer<input, output, state>(global::System.Collections.IComparer comp, Automata.AutomatonExpl<input, output, state> @this, Automata.AutomatonExpl<input, output, state> objTemp, Unit unitVar) {
      int num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.InitStates, objTemp.InitStates);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<state, input, global::Microsoft.FSharp.Core.FSharpOption<output>, state>>>(comp, @this.TransitionSet, objTemp.TransitionSet);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Microsoft.FSharp.Collections.FSharpSet<state>>>(comp, @this.GfConstraintSets, objTemp.GfConstraintSets);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.AcceptStates, objTemp.AcceptStates);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      return @this.AcceptanceKind.CompareTo((object)objTemp.AcceptanceKind, comp);
    }
    /// <summary>
    /// Combines the field hashes with the golden-ratio constant and shifts. Changing the field
    /// order changes every hash value.
    /// </summary>
    internal static int HashExpl<input, output, state>(global::System.Collections.IEqualityComparer comp, Automata.AutomatonExpl<input, output, state> @this, Unit unitVar) {
      // Starts from 0, so the first step reduces to the constant plus the acceptance kind hash,
      // because both shift terms are 0.
      int num = 0;
      // Each step adds the field hash to the running value shifted left by 6 plus the running
      // value shifted right by 2, then adds the constant; for example, a running value of 4 gives
      // a shift part of 256 + 1 = 257.
      num = -1640531527 + (@this.AcceptanceKind.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.AcceptStates) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Microsoft.FSharp.Collections.FSharpSet<state>>>(comp, @this.GfConstraintSets) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<state, input, global::Microsoft.FSharp.Core.FSharpOption<output>, state>>>(comp, @this.TransitionSet) + ((num << 6) + (num >> 2)));
      // Unlike the ordering, the hash covers all eight fields, and EqualsExpl checks the same
      // eight; any field mixed in here must also be tested by EqualsExpl, or two equal automata
      // could get different hashes.
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.InitStates) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.StateSet) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<output>>(comp, @this.OutputSet) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<input>>(comp, @this.InputSet) + ((num << 6) + (num >> 2)));
      return num;
    }
    /// <summary>
    /// Tests InputSet, OutputSet, StateSet, InitStates, TransitionSet, GfConstraintSets and
    /// AcceptStates in that order, returning false at the first mismatch, and compares
    /// AcceptanceKind only when all seven sets match; each test uses the caller's equality
    /// comparer.
    /// </summary>
    internal static bool EqualsExpl<input, output, state>(Automata.AutomatonExpl<input, output, state> @this, Automata.AutomatonExpl<input, output, state> obj, global::System.Collections.IEqualityComparer comp, Unit unitVar) {
      if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<input>>(comp, @this.InputSet, obj.InputSet)) {
        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<output>>(comp, @this.OutputSet, obj.OutputSet)) {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.StateSet, obj.StateSet)) {
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.InitStates, obj.InitStates)) {
              if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<state, input, global::Microsoft.FSharp.Core.FSharpOption<output>, state>>>(comp, @this.TransitionSet, obj.TransitionSet)) {
                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<FSharpSet<state>>>(comp, @this.GfConstraintSets, obj.GfConstraintSets)) {
                  if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.AcceptStates, obj.AcceptStates)) {
                    return @this.AcceptanceKind.Equals(obj.AcceptanceKind, comp);
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return false;
      }
    }
    /// <summary>
    /// Orders semi-symbolic automata with the same field sequence as CompareExpl.
    /// AutomatonSemi.CompareTo compares the input and output expressions and the state set first.
    /// </summary>
    internal static int CompareSemi<state>(Automata.AutomatonSemi<state> @this, Automata.AutomatonSemi<state> obj, Unit unitVar) {
      // Uses the default generic comparer for each field and returns the first nonzero result, in
      // the same way as CompareExpl.
      int num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.InitStates, obj.InitStates);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      // Transitions are (source, guard, target) triples, so two transitions with the same source
      // are ordered by how their BoolExpr guards compare.
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<state, global::Cyvenia.Core.Expressions.BoolExpr, state>>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.TransitionSet, obj.TransitionSet);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Microsoft.FSharp.Collections.FSharpSet<state>>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.GfConstraintSets, obj.GfConstraintSets);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.AcceptStates, obj.AcceptStates);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      // The acceptance kind breaks the last tie, as in CompareExpl.
      return @this.AcceptanceKind.CompareTo((object)obj.AcceptanceKind, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
    }
    /// <summary>
    /// Same field order as CompareSemi, with the caller's comparer passed to every field
    /// comparison, the acceptance kind included.
    /// </summary>
    internal static int CompareSemiWithComparer<state>(global::System.Collections.IComparer comp, Automata.AutomatonSemi<state> @this, Automata.AutomatonSemi<state> objTemp, Unit unitVar) {
      int num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.InitStates, objTemp.InitStates);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<state, global::Cyvenia.Core.Expressions.BoolExpr, state>>>(comp, @this.TransitionSet, objTemp.TransitionSet);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Microsoft.FSharp.Collections.FSharpSet<state>>>(comp, @this.GfConstraintSets, objTemp.GfConstraintSets);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.AcceptStates, objTemp.AcceptStates);
      if (num < 0) {
        return num;
      } else {
        if (num > 0) {
          return num;
        }
      }
      return @this.AcceptanceKind.CompareTo((object)objTemp.AcceptanceKind, comp);
    }
    /// <summary>
    /// Mixes fields with the same step and constant as HashExpl: acceptance kind, accept states, GF
    /// sets, transitions, init states, state set, output expressions, then input expressions. The
    /// two expression sets take the places of HashExpl's output and input sets.
    /// </summary>
    internal static int HashSemi<state>(global::System.Collections.IEqualityComparer comp, Automata.AutomatonSemi<state> @this, Unit unitVar) {
      int num = 0;
      num = -1640531527 + (@this.AcceptanceKind.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.AcceptStates) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Microsoft.FSharp.Collections.FSharpSet<state>>>(comp, @this.GfConstraintSets) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<state, global::Cyvenia.Core.Expressions.BoolExpr, state>>>(comp, @this.TransitionSet) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.InitStates) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.StateSet) + ((num << 6) + (num >> 2)));
      // Both expression alphabets are hashed, and EqualsSemi checks both, so the hashed fields
      // stay within the fields that equality tests.
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>(comp, @this.OutputExprs) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>(comp, @this.InputExprs) + ((num << 6) + (num >> 2)));
      return num;
    }
    /// <summary>
    /// Same short-circuit shape as EqualsExpl, starting with the input and output expression sets
    /// and ending with the acceptance kind.
    /// </summary>
    internal static bool EqualsSemi<state>(Automata.AutomatonSemi<state> @this, Automata.AutomatonSemi<state> obj, global::System.Collections.IEqualityComparer comp, Unit unitVar) {
      if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>(comp, @this.InputExprs, obj.InputExprs)) {
        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>>(comp, @this.OutputExprs, obj.OutputExprs)) {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.StateSet, obj.StateSet)) {
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.InitStates, obj.InitStates)) {
              if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<state, global::Cyvenia.Core.Expressions.BoolExpr, state>>>(comp, @this.TransitionSet, obj.TransitionSet)) {
                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<FSharpSet<state>>>(comp, @this.GfConstraintSets, obj.GfConstraintSets)) {
                  if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpSet<state>>(comp, @this.AcceptStates, obj.AcceptStates)) {
                    return @this.AcceptanceKind.Equals(obj.AcceptanceKind, comp);
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return false;
      }
    }
    /// <summary>
    /// True only when the output set is empty, there are no GF constraint sets and the acceptance
    /// kind is FIN; an automaton with any outputs is never a finite-word acceptor here.
    /// </summary>
    public static bool isFiniteWordsAcceptorExpl<input, output, state>(AutomatonExpl<input, output, state> auto)
    {
      if (auto.OutputSet.IsEmpty)
      {
        return auto.GfConstraintSets.IsEmpty && auto.AcceptanceKind.Equals(global::Cyvenia.Core.Specifications.AcceptanceType.FIN, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      return false;
    }
    /// <summary>
    /// True when there are no outputs and the acceptance kind is anything but FIN. GF constraint
    /// sets are not checked, so an output-free FIN automaton that has GF sets passes neither this
    /// test nor isFiniteWordsAcceptorExpl.
    /// </summary>
    public static bool isOmegaAutoExpl<input, output, state>(AutomatonExpl<input, output, state> auto)
    {
      if (!auto.OutputSet.IsEmpty)
        return false;
      return !auto.AcceptanceKind.Equals(global::Cyvenia.Core.Specifications.AcceptanceType.FIN, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Splits on "(", "," and ")" and drops empty pieces, so "(3,a,b,5)" gives ["3","a","b","5"]
    /// and returns (3, "a", Some "b", 5), while adding "a" to inputs and "b" to outputs.
    /// </summary>
    internal static Tuple<int, string, FSharpOption<string>, int> ParseTransition(FSharpRef<FSharpSet<string>> inputs, FSharpRef<FSharpSet<string>> outputs, string s) {
      string[] parts = s.Trim().Split(new string[] { "(", ",", ")" }, StringSplitOptions.RemoveEmptyEntries);
      int source = int.Parse(parts[0]);
      string input = parts[1].Trim();
      string output = parts[2].Trim();
      // Only a four-piece split counts as having an output. "(3,a,5)" gives three pieces, so
      // output holds "5" but becomes None, and 5 is still read as the target.
      FSharpOption<string> outputOpt = parts.Length == 4 ? FSharpOption<string>.Some(output) : (FSharpOption<string>) null;
      // The target is always the last piece, whatever the count; fewer than three pieces throw at
      // parts[2] above, and a non-numeric source or target makes int.Parse throw.
      int target = int.Parse(parts[checked (parts.Length - 1)]);
      // The cell contents are replaced by the enlarged set, so symbols gathered from earlier calls
      // remain; adding a symbol that is already present leaves the set unchanged.
      inputs.contents = SetModule.Add<string>(input, inputs.contents);
      if (parts.Length == 4)
      {
        outputs.contents = SetModule.Add<string>(output, outputs.contents);
      }
      return Tuple.Create<int, string, FSharpOption<string>, int>(source, input, outputOpt, target);
    }
    /// <summary>
    /// Chooses the kind from a prefix and parses the rest after prepending "("; the unit argument
    /// is unused. The "G F" test must stay before the plain "G" test, or "G F p)" would be read as
    /// G with " F p)" as its formula.
    /// </summary>
    internal static Tuple<global::Cyvenia.Core.Specifications.AcceptanceType, global::Cyvenia.Core.Expressions.BoolExpr> ParseAcceptance(string acptS, Unit unitVar) {
      if (acptS.StartsWith("G F"))
      {
        // Length - 1 - 3 + 1 equals Length - 3, so everything after the three-character prefix is
        // kept; "G Fp)" becomes "(p)".
        return Tuple.Create<global::Cyvenia.Core.Specifications.AcceptanceType, global::Cyvenia.Core.Expressions.BoolExpr>(global::Cyvenia.Core.Specifications.AcceptanceType.GF, global::Cyvenia.Quartz.Compiler.ParsePropLogicExpr("(" + acptS.Substring(3, checked (acptS.Length - 1 - 3 + 1))));
      }
      if (acptS.StartsWith("F"))
      {
        // Drops the one-character prefix; "F p)" keeps " p)" and parses "( p)".
        return Tuple.Create<global::Cyvenia.Core.Specifications.AcceptanceType, global::Cyvenia.Core.Expressions.BoolExpr>(global::Cyvenia.Core.Specifications.AcceptanceType.F, global::Cyvenia.Quartz.Compiler.ParsePropLogicExpr("(" + acptS.Substring(1, checked (acptS.Length - 1 - 1 + 1))));
      }
      if (acptS.StartsWith("G"))
      {
        return Tuple.Create<global::Cyvenia.Core.Specifications.AcceptanceType, global::Cyvenia.Core.Expressions.BoolExpr>(global::Cyvenia.Core.Specifications.AcceptanceType.G, global::Cyvenia.Quartz.Compiler.ParsePropLogicExpr("(" + acptS.Substring(1, checked (acptS.Length - 1 - 1 + 1))));
      }
      // A string with no recognised prefix is FIN, and the whole string is parsed after the added
      // "(".
      return Tuple.Create<global::Cyvenia.Core.Specifications.AcceptanceType, global::Cyvenia.Core.Expressions.BoolExpr>(global::Cyvenia.Core.Specifications.AcceptanceType.FIN, global::Cyvenia.Quartz.Compiler.ParsePropLogicExpr("(" + acptS));
    }
    internal static Tuple<global::Cyvenia.Core.Specifications.AcceptanceType, global::Cyvenia.Core.Expressions.BoolExpr> ParseAcceptanceSafe(string acptS) {
      Tuple<global::Cyvenia.Core.Specifications.AcceptanceType, global::Cyvenia.Core.Expressions.BoolExpr> tuple;
      try
      {
        // "F G" must be tested before delegating, because ParseAcceptance would match its plain
        // "F" case first and yield F with " G ..." as the formula.
        if (acptS.StartsWith("F G"))
        {
          return Tuple.Create<global::Cyvenia.Core.Specifications.AcceptanceType, global::Cyvenia.Core.Expressions.BoolExpr>(global::Cyvenia.Core.Specifications.AcceptanceType.FG, global::Cyvenia.Quartz.Compiler.ParsePropLogicExpr("(" + acptS.Substring(3, checked (acptS.Length - 1 - 3 + 1))));
        }
        else
        {
          // Every other prefix is delegated, and the result is held in tuple so it can be returned
          // after the try block.
          tuple = Automata.ParseAcceptance(acptS, (Unit) null);
        }
      }
      catch (global::System.Exception)
      {
        // Any exception from either path, including parser errors and a null string, is replaced
        // by an InternalException with a fixed message, so the original cause is not passed on.
        throw new global::Cyvenia.Core.Global.InternalException("Automaton with unexpected acceptance");
      }
      return tuple;
    }
    /// <summary>
    /// Splits nested conjunctions of any shape into their leaves from left to right; And(And(a, b),
    /// c) gives [a; b; c]. Any other node, including a disjunction, comes back as a one-element
    /// list, so the result is never empty.
    /// </summary>
    internal static FSharpList<global::Cyvenia.Core.Expressions.BoolExpr> FlattenConjuncts(global::Cyvenia.Core.Expressions.BoolExpr phi) {
      switch (phi.Tag)
      {
        case global::Cyvenia.Core.Expressions.BoolExpr.Tags.BoolConj:
          global::Cyvenia.Core.Expressions.BoolExpr.BoolConj boolConj = (global::Cyvenia.Core.Expressions.BoolExpr.BoolConj) phi;
          global::Cyvenia.Core.Expressions.BoolExpr right = boolConj.item2;
          global::Cyvenia.Core.Expressions.BoolExpr left = boolConj.item1;
          return ListModule.Append<global::Cyvenia.Core.Expressions.BoolExpr>(Automata.FlattenConjuncts(left), Automata.FlattenConjuncts(right));
        default:
          return FSharpList<global::Cyvenia.Core.Expressions.BoolExpr>.Cons(phi, FSharpList<global::Cyvenia.Core.Expressions.BoolExpr>.Empty);
      }
    }
    /// <summary>
    /// Mirror of FlattenConjuncts for disjunctions; a conjunction inside a disjunction stays whole
    /// as one element.
    /// </summary>
    internal static FSharpList<global::Cyvenia.Core.Expressions.BoolExpr> FlattenDisjuncts(global::Cyvenia.Core.Expressions.BoolExpr phi) {
      switch (phi.Tag)
      {
        case global::Cyvenia.Core.Expressions.BoolExpr.Tags.BoolDisj:
          global::Cyvenia.Core.Expressions.BoolExpr.BoolDisj boolDisj = (global::Cyvenia.Core.Expressions.BoolExpr.BoolDisj) phi;
          global::Cyvenia.Core.Expressions.BoolExpr right = boolDisj.item2;
          global::Cyvenia.Core.Expressions.BoolExpr left = boolDisj.item1;
          return ListModule.Append<global::Cyvenia.Core.Expressions.BoolExpr>(Automata.FlattenDisjuncts(left), Automata.FlattenDisjuncts(right));
        default:
          return FSharpList<global::Cyvenia.Core.Expressions.BoolExpr>.Cons(phi, FSharpList<global::Cyvenia.Core.Expressions.BoolExpr>.Empty);
      }
    }
    /// <summary>
    /// Floor of the base-2 logarithm by repeated halving: Log2(5) goes 5, 2, 1 and returns 2. The
    /// only base case is n == 1, so n must be at least 1.
    /// </summary>
    internal static int Log2(int n) {
      if (n == 1)
        return 0;
      return checked (1 + Automata.Log2(n / 2));
    }
    /// <summary>
    /// Number of bits needed to give n values distinct codes: 0 for n of 0 or 1, otherwise 1 +
    /// Log2(n - 1). For n = 5 that is 1 + Log2(4) = 3, and for n = 4 it is 1 + Log2(3) = 2.
    /// </summary>
    internal static int CeilLog2(int n) {
      if (n == 0)
        return 0;
      if (n == 1)
        return 0;
      return checked (1 + Automata.Log2(n - 1));
    }
    /// <summary>
    /// Makes one literal for each i from 0 to numBits - 1 on the variable named varNames followed
    /// by i, optionally wrapped in next. A literal is negated when entry i of the list from
    /// IntToBits is false, and all the literals are joined into one conjunction.
    /// </summary>
    internal static global::Cyvenia.Core.Expressions.BoolExpr EncodeStateBits(bool addNext, string varNames, int numBits, int idx) {
      FSharpList<bool> bits = Automata.IntToBits(numBits, idx);
      var literals = new global::Microsoft.FSharp.Core.CompilerServices.ListCollector<global::Cyvenia.Core.Expressions.BoolExpr>();
      for (int i = 0; i < numBits; i++)
      {
        // Invariant-culture formatting keeps the digit suffix the same on every locale, so a given
        // index always maps to the same variable names.
        string name = varNames + i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        global::Cyvenia.Core.Expressions.BoolExpr boolVar = global::Cyvenia.Core.Expressions.BoolExpr.NewBoolVar(global::Cyvenia.Core.Names.QName.NewBasicName(global::Cyvenia.Core.Names.InsertName(name)));
        global::Cyvenia.Core.Expressions.BoolExpr expr;
        if (addNext)
        {
          expr = global::Cyvenia.Core.Expressions.BoolExpr.NewBoolNext(boolVar);
        }
        else
        {
          expr = boolVar;
        }
        global::Cyvenia.Core.Expressions.BoolExpr literal;
        if (bits[i])
        {
          literal = expr;
        }
        else
        {
          // Negation wraps the next operator, giving not(next(v)) rather than next(not(v)).
          literal = global::Cyvenia.Core.Expressions.BoolExpr.NewBoolNeg(expr);
        }
        literals.Add(literal);
      }
      // The literals keep index order, from bit 0 upward, when they are joined.
      return global::Cyvenia.Core.Expressions.MkListConj(literals.Close());
    }
    /// <summary>
    /// Returns (int held by the BasicName, polarity) pairs: a plain variable gives true, a negated
    /// variable gives false, and a conjunction joins its left results and then its right results.
    /// Every other shape adds nothing, including disjunctions, next-wrapped variables and names
    /// that are not basic, so literals built by EncodeStateBits with addNext set are not collected.
    /// </summary>
    internal static FSharpList<Tuple<int, bool>> CollectLiterals(global::Cyvenia.Core.Expressions.BoolExpr mt) {
      switch (mt.Tag)
      {
        case global::Cyvenia.Core.Expressions.BoolExpr.Tags.BoolVar:
          global::Cyvenia.Core.Expressions.BoolExpr.BoolVar boolVar = (global::Cyvenia.Core.Expressions.BoolExpr.BoolVar) mt;
          // Tag 0 on the name is the BasicName case, which the cast below relies on.
          if (boolVar.item.Tag == 0)
          {
            return FSharpList<Tuple<int, bool>>.Cons(Tuple.Create<int, bool>(((global::Cyvenia.Core.Names.QName.BasicName) boolVar.item).item, true), FSharpList<Tuple<int, bool>>.Empty);
          }
          return FSharpList<Tuple<int, bool>>.Empty;
        case global::Cyvenia.Core.Expressions.BoolExpr.Tags.BoolNeg:
          global::Cyvenia.Core.Expressions.BoolExpr.BoolNeg boolNeg = (global::Cyvenia.Core.Expressions.BoolExpr.BoolNeg) mt;
          // Tag 0 here is the BoolVar case, so only a negation directly over a variable counts as
          // a literal.
          if (boolNeg.item.Tag == 0)
          {
            boolVar = (global::Cyvenia.Core.Expressions.BoolExpr.BoolVar) boolNeg.item;
            if (boolVar.item.Tag == 0)
            {
              return FSharpList<Tuple<int, bool>>.Cons(Tuple.Create<int, bool>(((global::Cyvenia.Core.Names.QName.BasicName) boolVar.item).item, false), FSharpList<Tuple<int, bool>>.Empty);
            }
          }
          return FSharpList<Tuple<int, bool>>.Empty;
        case global::Cyvenia.Core.Expressions.BoolExpr.Tags.BoolConj:
          global::Cyvenia.Core.Expressions.BoolExpr.BoolConj boolConj = (global::Cyvenia.Core.Expressions.BoolExpr.BoolConj) mt;
          global::Cyvenia.Core.Expressions.BoolExpr right = boolConj.item2;
          global::Cyvenia.Core.Expressions.BoolExpr left = boolConj.item1;
          return ListModule.Append<Tuple<int, bool>>(Automata.CollectLiterals(left), Automata.CollectLiterals(right));
        default:
          return FSharpList<Tuple<int, bool>>.Empty;
      }
    }
    /// <summary>
    /// Converts the symbolic automaton with AutoSymb2AutoSemi, passing true. It then gives the
    /// guard maps, wrapped in GuardMapList, and the int-state semi-symbolic automaton to
    /// AutoSemi2Dot, which writes to ostr.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    public static void AutoSymb2Dot(global::System.IO.TextWriter ostr, global::Cyvenia.Core.Specifications.AutomatonSymb auto)
    {
      // Item1 holds the guard maps and Item2 the converted automaton, and the printer receives
      // both together.
      Tuple<FSharpList<FSharpMap<global::Cyvenia.Core.Expressions.BoolExpr, bool>>, AutomatonSemi<int>> tuple = Automata.AutoSymb2AutoSemi(true, auto);
      FSharpList<FSharpMap<global::Cyvenia.Core.Expressions.BoolExpr, bool>> guardMaps = tuple.Item1;
      Automata.AutoSemi2Dot<int>(ostr, new Automata.GuardMapList(guardMaps), tuple.Item2);
    }
  }
}
