/*
 * Supports symbolic model checking over Kripke structures whose states are assignments to Boolean
 * atoms. KripkeStructureSymbolic holds a model as Boolean expressions, and KripkeStructureBdd
 * holds a model as integer node handles from the BDD module, together with lists of current-state
 * and next-state atoms. PreE and SucE rename a state set between current-state and next-state
 * variables and combine it with the transition handle through BDD.ExistsAnd. The fixpoint loops
 * repeat such steps until the handle stops changing. ComputePath grows layers backward from a
 * target with PreE and turns them into a concrete state sequence. ComputeFairInitialPath and
 * ExtendFairPath chain such sequences through the fairness targets into a prefix and a loop, which
 * Witness2DotFile prints as DOT graph text; the small closure classes are the function objects
 * these methods pass to folds and formatted printing.
 */
using System;

namespace Cyvenia.Analysis
{
    using static Cyvenia.Core.Expressions;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using System.Collections;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.IO;
    using static Microsoft.FSharp.Core.LanguagePrimitives;
    
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class ModelCheckingSymbolic
    {
       /// <summary>
       /// Immutable model record in expression form: an atom set, an initial-state condition, a
       /// transition condition and a list of fairness conditions. Equality and ordering walk these
       /// four fields in declaration order, atoms first. Hashing mixes them in reverse order.
       /// </summary>
       [Serializable]
       [CompilationMapping(SourceConstructFlags.RecordType)]
       public sealed class KripkeStructureSymbolic : IEquatable<KripkeStructureSymbolic>, IStructuralEquatable, System.IComparable<KripkeStructureSymbolic>, IComparable, IStructuralComparable
       {
          /// <summary>
          /// Atom set, the first key in CompareStructures and Equals; it is compared structurally
          /// as an F# set, not by reference.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal FSharpSet<BoolExpr> atomSet;
          
          [CompilationMapping(SourceConstructFlags.Field, 0)]
          public FSharpSet<BoolExpr> atoms
          {
            [DebuggerNonUserCode]
            get
            {
              return atomSet;
            }
          }
          
          /// <summary>
          /// Initial-state condition; comparisons and equality test it only after the atom sets
          /// match.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal BoolExpr initCond;
          
          [CompilationMapping(SourceConstructFlags.Field, 1)]
          public BoolExpr init
          {
            [DebuggerNonUserCode]
            get
            {
              return initCond;
            }
          }
          
          /// <summary>
          /// Transition condition, consulted only once the atoms and the initial conditions tie.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal BoolExpr transCond;
          
          [CompilationMapping(SourceConstructFlags.Field, 2)]
          public BoolExpr trans
          {
            [DebuggerNonUserCode]
            get
            {
              return transCond;
            }
          }
          
          /// <summary>
          /// Fairness conditions kept as an ordered list, so the same conditions in a different
          /// order make two records unequal and order them differently.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal FSharpList<BoolExpr> fairConstraints;
          
          [CompilationMapping(SourceConstructFlags.Field, 3)]
          public FSharpList<BoolExpr> fairC
          {
            [DebuggerNonUserCode]
            get
            {
              return fairConstraints;
            }
          }
          
          /// <summary>
          /// Stores the four values as given, without checks. Equals and GetHashCode later call
          /// methods on these fields directly, so a null expression or list is not rejected here.
          /// </summary>
          [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModelCheckingSymbolic.KripkeStructureSymbolic))]
          public KripkeStructureSymbolic(FSharpSet<BoolExpr> atoms, BoolExpr init, BoolExpr trans, FSharpList<BoolExpr> fairC)
          {
            this.atomSet = atoms;
            this.initCond = init;
            this.transCond = trans;
            this.fairConstraints = fairC;
          }
          
          /// <summary>
          /// Renders the record through F# %+A structured formatting.
          /// </summary>
          public override string ToString()
          {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModelCheckingSymbolic.KripkeStructureSymbolic, string>>(new PrintfFormat<FSharpFunc<ModelCheckingSymbolic.KripkeStructureSymbolic, string>, Unit, string, string, ModelCheckingSymbolic.KripkeStructureSymbolic>("%+A")).Invoke(this);
          }
          
          /// <summary>
          /// Orders this record against another. A null obj gets 1 from CompareStructures, so null
          /// sorts before any record.
          /// </summary>
          public int CompareTo(ModelCheckingSymbolic.KripkeStructureSymbolic obj)
          {
            if (this is null)
            {
              if (!(obj is null))
              {
                return -1;
              }
              else
              {
                return 0;
              }
            }
            else
            {
              return ModelCheckingSymbolic.CompareStructures(this, obj, null);
            }
          }
          
          /// <summary>
          /// Non-generic overload: the cast throws InvalidCastException for a non-null object of
          /// another type instead of returning a result.
          /// </summary>
          public int CompareTo(object obj)
          {
            return this.CompareTo((ModelCheckingSymbolic.KripkeStructureSymbolic)obj);
          }
          
          /// <summary>
          /// Comparer-aware ordering used by structural comparison. The same object is passed both
          /// raw and cast: CompareStructuresWith tests the raw one for null and reads fields
          /// through the cast one.
          /// </summary>
          public int CompareTo(object obj, System.Collections.IComparer comp)
          {
            ModelCheckingSymbolic.KripkeStructureSymbolic objTemp = (ModelCheckingSymbolic.KripkeStructureSymbolic)obj;
            if (this is null)
            {
              if (!((ModelCheckingSymbolic.KripkeStructureSymbolic)obj is null))
              {
                return -1;
              }
              else
              {
                return 0;
              }
            }
            else
            {
              return ModelCheckingSymbolic.CompareStructuresWith(comp, this, obj, objTemp, null);
            }
          }
          
          /// <summary>
          /// Folds the four fields into one int, starting from 0 and taking the fairness list,
          /// transition, initial condition and atom set in that order. Each step adds the field
          /// hash, the running value shifted left 6 and right 2, and a fixed constant. Any field
          /// added to Equals must also be mixed in here so that equal records still hash alike.
          /// </summary>
          public int GetHashCode(System.Collections.IEqualityComparer comp)
          {
            if (this is null)
            {
              return 0;
            }
            else
            {
              int num = 0;
              // Worked step: with num at 0 both shifts give 0, so num becomes the constant plus
              // the fairness list's hash.
              num = -1640531527 + (this.fairConstraints.GetHashCode(comp) + ((num << 6) + (num >> 2)));
              num = -1640531527 + (this.transCond.GetHashCode(comp) + ((num << 6) + (num >> 2)));
              num = -1640531527 + (this.initCond.GetHashCode(comp) + ((num << 6) + (num >> 2)));
              num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<BoolExpr>>(comp, this.atomSet) + ((num << 6) + (num >> 2)));
              return num;
            }
          }
          
          /// <summary>
          /// Delegates to the comparer overload with F#'s generic equality comparer.
          /// </summary>
          public override sealed int GetHashCode()
          {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
          }
          
          /// <summary>
          /// Field-wise equality under a supplied comparer. It tests atoms, initial condition,
          /// transition and fairness list in that order and returns false at the first mismatch;
          /// null equals only null.
          /// </summary>
          public bool Equals(ModelCheckingSymbolic.KripkeStructureSymbolic obj, System.Collections.IEqualityComparer comp)
          {
            if (this is null)
            {
              if (!(obj is null))
              {
                return false;
              }
              else
              {
                return true;
              }
            }
            else
            {
              if (!(obj is null))
              {
                if (HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<BoolExpr>>(comp, this.atomSet, obj.atomSet))
                {
                  if (this.initCond.Equals(obj.initCond, comp))
                  {
                    if (this.transCond.Equals(obj.transCond, comp))
                    {
                      return this.fairConstraints.Equals(obj.fairConstraints, comp);
                    }
                    else
                    {
                      return false;
                    }
                  }
                  else
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
          }
          
          /// <summary>
          /// Returns false for null or for any object that is not a KripkeStructureSymbolic, before
          /// comparing any field.
          /// </summary>
          public bool Equals(object obj, System.Collections.IEqualityComparer comp)
          {
            ModelCheckingSymbolic.KripkeStructureSymbolic self = this;
            ModelCheckingSymbolic.KripkeStructureSymbolic other = obj as ModelCheckingSymbolic.KripkeStructureSymbolic;
            if (other != null)
            {
              return self.Equals(other, comp);
            }
            else
            {
              return false;
            }
          }
          
          /// <summary>
          /// Uses the same field order as the comparer overload, but applies F# generic equality to
          /// the set and list and the expressions' own Equals, so no outside comparer affects the
          /// result.
          /// </summary>
          public bool Equals(ModelCheckingSymbolic.KripkeStructureSymbolic obj)
          {
            if (this is null)
            {
              if (!(obj is null))
              {
                return false;
              }
              else
              {
                return true;
              }
            }
            else
            {
              if (!(obj is null))
              {
                if (HashCompare.GenericEqualityERIntrinsic<FSharpSet<BoolExpr>>(this.atomSet, obj.atomSet))
                {
                  if (this.initCond.Equals(obj.initCond))
                  {
                    if (this.transCond.Equals(obj.transCond))
                    {
                      return HashCompare.GenericEqualityERIntrinsic<FSharpList<BoolExpr>>(this.fairConstraints, obj.fairConstraints);
                    }
                    else
                    {
                      return false;
                    }
                  }
                  else
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
          }
          
          /// <summary>
          /// Object-level equality: null or a different runtime type gives false; otherwise the
          /// typed Equals decides.
          /// </summary>
          public override sealed bool Equals(object obj)
          {
            ModelCheckingSymbolic.KripkeStructureSymbolic other = obj as ModelCheckingSymbolic.KripkeStructureSymbolic;
            if (other != null)
            {
              return this.Equals(other);
            }
            else
            {
              return false;
            }
          }
          
       }
       
       /// <summary>
       /// Model record in BDD form. Every int field and list element is a node handle from the BDD
       /// module, so equality and hashing compare handles numerically and two records match only
       /// when they hold the same handles. nowAtoms and nxtAtoms list the current-state and
       /// next-state variables that PreE and SucE rename between.
       /// </summary>
       [Serializable]
       [CompilationMapping(SourceConstructFlags.RecordType)]
       public sealed class KripkeStructureBdd : IEquatable<KripkeStructureBdd>, IStructuralEquatable, System.IComparable<KripkeStructureBdd>, IComparable, IStructuralComparable
       {
          /// <summary>
          /// Current-state atoms. PreE looks up each atom and its BoolNext wrapper in
          /// BDD.BoolExpr2Index, so both forms must be registered there.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal FSharpList<BoolExpr> nowAtomList;
          
          [CompilationMapping(SourceConstructFlags.Field, 0)]
          public FSharpList<BoolExpr> nowAtoms
          {
            [DebuggerNonUserCode]
            get
            {
              return nowAtomList;
            }
          }
          
          /// <summary>
          /// Next-state atoms. SucE expects each entry to be a BoolNext, because ExtractNext throws
          /// InternalException on anything else.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal FSharpList<BoolExpr> nxtAtomList;
          
          [CompilationMapping(SourceConstructFlags.Field, 1)]
          public FSharpList<BoolExpr> nxtAtoms
          {
            [DebuggerNonUserCode]
            get
            {
              return nxtAtomList;
            }
          }
          
          /// <summary>
          /// Handle that SucE passes to BDD.ExistsAnd together with a state set over current-state
          /// variables.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal int nowIdx;
          
          [CompilationMapping(SourceConstructFlags.Field, 2)]
          public int nowAtomsIdxBdd
          {
            [DebuggerNonUserCode]
            get
            {
              return nowIdx;
            }
          }
          
          /// <summary>
          /// Handle that PreE passes to BDD.ExistsAnd after renaming its input onto next-state
          /// variables.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal int nxtIdx;
          
          [CompilationMapping(SourceConstructFlags.Field, 3)]
          public int nxtAtomsIdxBdd
          {
            [DebuggerNonUserCode]
            get
            {
              return nxtIdx;
            }
          }
          
          /// <summary>
          /// Initial states; ComputeFairInitialPath starts its first path search from this handle.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal int initBdd;
          
          [CompilationMapping(SourceConstructFlags.Field, 4)]
          public int initCondBDD
          {
            [DebuggerNonUserCode]
            get
            {
              return initBdd;
            }
          }
          
          /// <summary>
          /// Transition relation handle, used by both PreE and SucE.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal int transBdd;
          
          [CompilationMapping(SourceConstructFlags.Field, 5)]
          public int transRelBDD
          {
            [DebuggerNonUserCode]
            get
            {
              return transBdd;
            }
          }
          
          /// <summary>
          /// One handle per fairness constraint. FixpointFairPre maps over all of them, and
          /// ComputeFairInitialPath uses the single handle 1 instead when this list is empty.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal FSharpList<int> fairBdds;
          
          [CompilationMapping(SourceConstructFlags.Field, 6)]
          public FSharpList<int> fairCnstBDDs
          {
            [DebuggerNonUserCode]
            get
            {
              return fairBdds;
            }
          }
          
          /// <summary>
          /// Optional handle included in equality and hashing; None and Some make two records
          /// differ even when every other field matches.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal FSharpOption<int> fairStatesOpt;
          
          [CompilationMapping(SourceConstructFlags.Field, 7)]
          public FSharpOption<int> fairStatesBDD
          {
            [DebuggerNonUserCode]
            get
            {
              return fairStatesOpt;
            }
          }
          
          /// <summary>
          /// Stores all eight values as given, with no check that the handles and atom lists agree
          /// with one another.
          /// </summary>
          [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModelCheckingSymbolic.KripkeStructureBdd))]
          public KripkeStructureBdd(FSharpList<BoolExpr> nowAtoms, FSharpList<BoolExpr> nxtAtoms, int nowAtomsIdxBdd, int nxtAtomsIdxBdd, int initCondBDD, int transRelBDD, FSharpList<int> fairCnstBDDs, FSharpOption<int> fairStatesBDD)
          {
            this.nowAtomList = nowAtoms;
            this.nxtAtomList = nxtAtoms;
            this.nowIdx = nowAtomsIdxBdd;
            this.nxtIdx = nxtAtomsIdxBdd;
            this.initBdd = initCondBDD;
            this.transBdd = transRelBDD;
            this.fairBdds = fairCnstBDDs;
            this.fairStatesOpt = fairStatesBDD;
          }
          
          public override string ToString()
          {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModelCheckingSymbolic.KripkeStructureBdd, string>>(new PrintfFormat<FSharpFunc<ModelCheckingSymbolic.KripkeStructureBdd, string>, Unit, string, string, ModelCheckingSymbolic.KripkeStructureBdd>("%+A")).Invoke(this);
          }
          
          /// <summary>
          /// A null obj gives 1 directly here; otherwise the ordering is delegated to
          /// CompareBddStructures.
          /// </summary>
          public int CompareTo(ModelCheckingSymbolic.KripkeStructureBdd obj)
          {
            if (this is null)
            {
              if (!(obj is null))
              {
                return -1;
              }
              else
              {
                return 0;
              }
            }
            else
            {
              if (!(obj is null))
              {
                return ModelCheckingSymbolic.CompareBddStructures(this, obj, null);
              }
              else
              {
                return 1;
              }
            }
          }
          
          public int CompareTo(object obj)
          {
            return this.CompareTo((ModelCheckingSymbolic.KripkeStructureBdd)obj);
          }
          
          /// <summary>
          /// Comparer-aware ordering. The cast throws InvalidCastException for a non-null object of
          /// another type.
          /// </summary>
          public int CompareTo(object obj, System.Collections.IComparer comp)
          {
            ModelCheckingSymbolic.KripkeStructureBdd objTemp = (ModelCheckingSymbolic.KripkeStructureBdd)obj;
            if (this is null)
            {
              if (!((ModelCheckingSymbolic.KripkeStructureBdd)obj is null))
              {
                return -1;
              }
              else
              {
                return 0;
              }
            }
            else
            {
              if (!((ModelCheckingSymbolic.KripkeStructureBdd)obj is null))
              {
                return ModelCheckingSymbolic.CompareBddStructuresWith(comp, this, objTemp, null);
              }
              else
              {
                return 1;
              }
            }
          }
          
          /// <summary>
          /// Delegates to ComputeBddHash, which must stay consistent with the typed Equals below.
          /// </summary>
          public int GetHashCode(System.Collections.IEqualityComparer comp)
          {
            if (this is null)
            {
              return 0;
            }
            else
            {
              return ModelCheckingSymbolic.ComputeBddHash(comp, this, null);
            }
          }
          
          public override sealed int GetHashCode()
          {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
          }
          
          /// <summary>
          /// Null equals only null; two non-null records are compared by EqualsBddStructures under
          /// the supplied comparer.
          /// </summary>
          public bool Equals(ModelCheckingSymbolic.KripkeStructureBdd obj, System.Collections.IEqualityComparer comp)
          {
            if (this is null)
            {
              if (!(obj is null))
              {
                return false;
              }
              else
              {
                return true;
              }
            }
            else
            {
              if (!(obj is null))
              {
                return ModelCheckingSymbolic.EqualsBddStructures(this, obj, comp, null);
              }
              else
              {
                return false;
              }
            }
          }
          
          public bool Equals(object obj, System.Collections.IEqualityComparer comp)
          {
            ModelCheckingSymbolic.KripkeStructureBdd other = obj as ModelCheckingSymbolic.KripkeStructureBdd;
            if (other != null)
            {
              return this.Equals(other, comp);
            }
            else
            {
              return false;
            }
          }
          
          /// <summary>
          /// Checks both atom lists, then the four plain handles by value, then the fairness list
          /// and the optional fair-state handle, returning false at the first mismatch.
          /// </summary>
          public bool Equals(ModelCheckingSymbolic.KripkeStructureBdd obj)
          {
            if (this is null)
            {
              if (!(obj is null))
              {
                return false;
              }
              else
              {
                return true;
              }
            }
            else
            {
              if (!(obj is null))
              {
                if (HashCompare.GenericEqualityERIntrinsic<FSharpList<BoolExpr>>(this.nowAtomList, obj.nowAtomList))
                {
                  if (HashCompare.GenericEqualityERIntrinsic<FSharpList<BoolExpr>>(this.nxtAtomList, obj.nxtAtomList))
                  {
                    if (this.nowIdx == obj.nowIdx)
                    {
                      if (this.nxtIdx == obj.nxtIdx)
                      {
                        if (this.initBdd == obj.initBdd)
                        {
                          if (this.transBdd == obj.transBdd)
                          {
                            if (HashCompare.GenericEqualityERIntrinsic<FSharpList<int>>(this.fairBdds, obj.fairBdds))
                            {
                              return HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.fairStatesOpt, obj.fairStatesOpt);
                            }
                            else
                            {
                              return false;
                            }
                          }
                          else
                          {
                            return false;
                          }
                        }
                        else
                        {
                          return false;
                        }
                      }
                      else
                      {
                        return false;
                      }
                    }
                    else
                    {
                      return false;
                    }
                  }
                  else
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
          }
          
          public override sealed bool Equals(object obj)
          {
            ModelCheckingSymbolic.KripkeStructureBdd other = obj as ModelCheckingSymbolic.KripkeStructureBdd;
            if (other != null)
            {
              return this.Equals(other);
            }
            else
            {
              return false;
            }
          }
          
       }
       
       /// <summary>
       /// Fold step that records one current-state atom: its BDD variable index is the key and the
       /// index of its BoolNext form is the value. PreE folds this over nowAtoms to build its
       /// renaming map.
       /// </summary>
       [Serializable]
       internal sealed class NowToNextMapper : OptimizedClosures.FSharpFunc<FSharpMap<int, int>, BoolExpr, FSharpMap<int, int>>
       {
          [DebuggerNonUserCode]
          internal NowToNextMapper()
          {
          }
          
          public override FSharpMap<int, int> Invoke(FSharpMap<int, int> mp, BoolExpr varNow)
          {
            // MapModule.Find throws KeyNotFoundException when an expression has no index, so every
            // current atom and its next form must already be registered.
            int nowIndex = MapModule.Find<BoolExpr, int>(varNow, BDD.BoolExpr2Index);
            int nextIndex = MapModule.Find<BoolExpr, int>(BoolExpr.NewBoolNext(varNow), BDD.BoolExpr2Index);
            // Map.Add overwrites an existing key, so a repeated atom leaves one entry instead of
            // failing.
            return mp.Add(nowIndex, nextIndex);
          }
          
          internal static readonly ModelCheckingSymbolic.NowToNextMapper Instance = new ModelCheckingSymbolic.NowToNextMapper();
       }
       
       /// <summary>
       /// Reverse of NowToNextMapper: maps a next-state variable index to the index of the atom it
       /// wraps, so SucE can rename its result back onto current-state variables.
       /// </summary>
       [Serializable]
       internal sealed class NextToNowMapper : OptimizedClosures.FSharpFunc<FSharpMap<int, int>, BoolExpr, FSharpMap<int, int>>
       {
          [DebuggerNonUserCode]
          internal NextToNowMapper()
          {
          }
          
          public override FSharpMap<int, int> Invoke(FSharpMap<int, int> mp, BoolExpr varNxt)
          {
            int nextIndex = MapModule.Find<BoolExpr, int>(varNxt, BDD.BoolExpr2Index);
            // ExtractNext throws InternalException unless varNxt is a BoolNext.
            int nowIndex = MapModule.Find<BoolExpr, int>(ModelCheckingSymbolic.ExtractNext(varNxt), BDD.BoolExpr2Index);
            return mp.Add(nextIndex, nowIndex);
          }
          
          internal static readonly ModelCheckingSymbolic.NextToNowMapper Instance = new ModelCheckingSymbolic.NextToNowMapper();
       }
       
       /// <summary>
       /// Function object for CollectAtoms, cached in Instance; CollectAtoms maps it over the three
       /// parts of an if-then-else.
       /// </summary>
       [Serializable]
       internal sealed class AtomsOfFunc : FSharpFunc<BoolExpr, FSharpSet<BoolExpr>>
       {
          [DebuggerNonUserCode]
          internal AtomsOfFunc()
          {
          }
          
          public override FSharpSet<BoolExpr> Invoke(BoolExpr e)
          {
            return ModelCheckingSymbolic.CollectAtoms(e);
          }
          
          internal static readonly ModelCheckingSymbolic.AtomsOfFunc Instance = new ModelCheckingSymbolic.AtomsOfFunc();
       }
       
       /// <summary>
       /// Same body as AtomsOfFunc: a second cached instance that also calls CollectAtoms.
       /// </summary>
       [Serializable]
       internal sealed class AtomsOfFuncAlt : FSharpFunc<BoolExpr, FSharpSet<BoolExpr>>
       {
          [DebuggerNonUserCode]
          internal AtomsOfFuncAlt()
          {
          }
          
          public override FSharpSet<BoolExpr> Invoke(BoolExpr e)
          {
            return ModelCheckingSymbolic.CollectAtoms(e);
          }
          
          internal static readonly ModelCheckingSymbolic.AtomsOfFuncAlt Instance = new ModelCheckingSymbolic.AtomsOfFuncAlt();
       }
       
       /// <summary>
       /// Wraps an expression in BoolNext, which turns a current-state atom into its next-state
       /// form.
       /// </summary>
       [Serializable]
       internal sealed class ToBoolNextFunc : FSharpFunc<BoolExpr, BoolExpr>
       {
          [DebuggerNonUserCode]
          internal ToBoolNextFunc()
          {
          }
          
          public override BoolExpr Invoke(BoolExpr v)
          {
            return BoolExpr.NewBoolNext(v);
          }
          
          internal static readonly ModelCheckingSymbolic.ToBoolNextFunc Instance = new ModelCheckingSymbolic.ToBoolNextFunc();
       }
       
       /// <summary>
       /// Converts an expression to a BDD handle through BDD.BoolExpr2Bdd.
       /// </summary>
       [Serializable]
       internal sealed class ToBddFunc : FSharpFunc<BoolExpr, int>
       {
          [DebuggerNonUserCode]
          internal ToBddFunc()
          {
          }
          
          public override int Invoke(BoolExpr e)
          {
            return BDD.BoolExpr2Bdd(e);
          }
          
          internal static readonly ModelCheckingSymbolic.ToBddFunc Instance = new ModelCheckingSymbolic.ToBddFunc();
       }
       
       /// <summary>
       /// Per-constraint step of FixpointFairPre. It captures the structure and the state set of
       /// the current iteration.
       /// </summary>
       [Serializable]
       internal sealed class PreStepClosure : FSharpFunc<int, int>
       {
          public ModelCheckingSymbolic.KripkeStructureBdd structure;
          
          public int oldStates;
          
          [DebuggerNonUserCode]
          internal PreStepClosure(ModelCheckingSymbolic.KripkeStructureBdd structure, int oldStates)
          {
            this.structure = structure;
            this.oldStates = oldStates;
          }
          
          public override int Invoke(int phi_i)
          {
            // Restricts the constraint to the current iteration's states with a conjunction, then
            // passes both to FixpointFairStep.
            return ModelCheckingSymbolic.FixpointFairStep(this.structure, this.oldStates, BDD.Apply(BDD.BinBoolOps.CONJ, phi_i, this.oldStates));
          }
          
       }
       
       [Serializable]
       internal sealed partial class BinaryOpClosure : FSharpFunc<int, int>
       {
          /// <summary>
          /// Captures a fair-state handle and a binary operator for use elsewhere in this partial
          /// class.
          /// </summary>
          public int fairStatesBDD;
          
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public BDD.BinBoolOps oper;
          
          [DebuggerNonUserCode]
          internal BinaryOpClosure(int fairStatesBDD, BDD.BinBoolOps oper)
          {
            this.fairStatesBDD = fairStatesBDD;
            this.oper = oper;
          }
       }
       
       /// <summary>
       /// Fold step over a satisfying assignment, which maps each variable index to a truth value.
       /// Each pair conjoins the atom, or its negation, onto the running handle, so the fold yields
       /// a conjunction with one literal per assigned variable.
       /// </summary>
       [Serializable]
       internal sealed class LiteralCubeBuilder : OptimizedClosures.FSharpFunc<int, int, bool, int>
       {
          [DebuggerNonUserCode]
          internal LiteralCubeBuilder()
          {
          }
          
          public override int Invoke(int preCube, int idx, bool truthVal)
          {
            // Index2BoolExpr maps a variable index back to its atom; an index it does not hold
            // throws.
            BoolExpr atom = BDD.Index2BoolExpr[idx];
            BoolExpr literal;
            if (truthVal)
            {
              literal = atom;
            }
            else
            {
              literal = BoolExpr.NewBoolNeg(atom);
            }
            // Each literal becomes its own BDD and is conjoined. Example: the assignment {3: true,
            // 5: false} with seed 1 gives 1 and atom3 and not atom5.
            return BDD.Apply(BDD.BinBoolOps.CONJ, preCube, BDD.BoolExpr2Bdd(literal));
          }
          
          internal static readonly ModelCheckingSymbolic.LiteralCubeBuilder Instance = new ModelCheckingSymbolic.LiteralCubeBuilder();
       }
       
       /// <summary>
       /// Fold step of ComputeFairInitialPath. The list is kept newest first, and each call
       /// prepends a path from the last state of the newest segment to the next fairness target.
       /// </summary>
       [Serializable]
       internal sealed class PathExtender : OptimizedClosures.FSharpFunc<FSharpList<Tuple<int, int[]>>, int, FSharpList<Tuple<int, int[]>>>
       {
          public ModelCheckingSymbolic.KripkeStructureBdd structure;
          
          [DebuggerNonUserCode]
          internal PathExtender(ModelCheckingSymbolic.KripkeStructureBdd structure)
          {
            this.structure = structure;
          }
          
          public override FSharpList<Tuple<int, int[]>> Invoke(FSharpList<Tuple<int, int[]>> pathList, int endStates)
          {
            Tuple<int, int[]> last = ListModule.Head<Tuple<int, int[]>>(pathList);
            int[] lastPath = last.Item2;
            // The newest path's final element becomes the start of the next search; an empty path
            // array would throw here.
            int index = lastPath[checked(lastPath.Length - 1)];
            FSharpOption<int[]> nextPath = ModelCheckingSymbolic.ComputePath(false, this.structure, index, endStates);
            // Option.get throws if ComputePath found no path to this target, which ends the whole
            // fold with an exception.
            return FSharpList<Tuple<int, int[]>>.Cons(new Tuple<int, int[]>(endStates, OptionModule.GetValue<int[]>(nextPath)), pathList);
          }
          
       }
       
       /// <summary>
       /// Fold step over a satisfying assignment that keeps only variables set to true and prepends
       /// their literal names; false variables are dropped, not written as negations.
       /// </summary>
       [Serializable]
       internal sealed class SatLiteralCollector : OptimizedClosures.FSharpFunc<FSharpList<string>, int, bool, FSharpList<string>>
       {
          [DebuggerNonUserCode]
          internal SatLiteralCollector()
          {
          }
          
          public override FSharpList<string> Invoke(FSharpList<string> sList, int i, bool tval)
          {
            if (!tval)
            {
              return sList;
            }
            else
            {
              return FSharpList<string>.Cons(ModelCheckingSymbolic.IndexToLiteralName(i), sList);
            }
          }
          
          internal static readonly ModelCheckingSymbolic.SatLiteralCollector Instance = new ModelCheckingSymbolic.SatLiteralCollector();
       }
       
       /// <summary>
       /// Adapter around a one-argument printing function. This class and the adapters after it let
       /// curried printf functions receive several arguments through InvokeFast.
       /// </summary>
       [Serializable]
       internal sealed class StringSinkWrapper : FSharpFunc<string, Unit>
       {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public FSharpFunc<string, Unit> innerFunc;
          
          [DebuggerNonUserCode]
          internal StringSinkWrapper(FSharpFunc<string, Unit> innerFunc)
          {
            this.innerFunc = innerFunc;
          }
          
          public override Unit Invoke(string arg40)
          {
            return this.innerFunc.Invoke(arg40);
          }
       }
       
       /// <summary>
       /// Applies the first string and wraps the remaining function in a StringSinkWrapper.
       /// </summary>
       [Serializable]
       internal sealed class CurriedStringSink : FSharpFunc<string, FSharpFunc<string, Unit>>
       {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc;
          
          [DebuggerNonUserCode]
          internal CurriedStringSink(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
          {
            this.innerFunc = innerFunc;
          }
          
          public override FSharpFunc<string, Unit> Invoke(string arg30)
          {
            FSharpFunc<string, Unit> next = this.innerFunc.Invoke(arg30);
            return new ModelCheckingSymbolic.StringSinkWrapper(next);
          }
       }
       
       /// <summary>
       /// Applies the state number and wraps the two remaining string arguments; StateNodeWriter
       /// uses it.
       /// </summary>
       [Serializable]
       internal sealed class NodeLabelPrinter : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
       {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunc;
          
          [DebuggerNonUserCode]
          internal NodeLabelPrinter(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunc)
          {
            this.innerFunc = innerFunc;
          }
          
          public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int arg20)
          {
            FSharpFunc<string, FSharpFunc<string, Unit>> next = this.innerFunc.Invoke(arg20);
            return new ModelCheckingSymbolic.CurriedStringSink(next);
          }
       }
       
       /// <summary>
       /// Per-element callback for Array.iteri that writes one DOT node line per path state. offset
       /// shifts the local index so that loop states are numbered after the prefix.
       /// </summary>
       [Serializable]
       internal sealed class StateNodeWriter : OptimizedClosures.FSharpFunc<int, int, Unit>
       {
          public TextWriter ostr;
          
          public int offset;
          
          [DebuggerNonUserCode]
          internal StateNodeWriter(TextWriter ostr, int offset)
          {
            this.ostr = ostr;
            this.offset = offset;
          }
          
          public override Unit Invoke(int idx, int bddAdr)
          {
            // Global state number; for example, the second loop element after a 4-state prefix
            // gets 1 + 4 = 5.
            int stateIdx = checked(idx + this.offset);
            // Only state 0 gets the double border. That is the first prefix state, or the first
            // loop state when the prefix is empty.
            bool isInitial = stateIdx == 0;
            // The label lists the true variables of one satisfying assignment of the state's BDD,
            // joined by commas.
            string label = string.Join(",", ModelCheckingSymbolic.SatAssignmentNames(bddAdr));
            string extraAttrs;
            if (isInitial)
            {
              extraAttrs = ",peripheries=2";
            }
            else
            {
              extraAttrs = "";
            }
            // The format takes the number, the label and the extra attributes, producing lines
            // such as State5 [label="p,q"].
            FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>(this.ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<int, string, string>>("  State%d [label=\"%s\"%s]\n"));
            // Supplies all three arguments at once through the curried adapters.
            return FSharpFunc<int, string>.InvokeFast<string, Unit>(new ModelCheckingSymbolic.NodeLabelPrinter(printer), stateIdx, label, extraAttrs);
          }
          
       }
       
       /// <summary>
       /// Adapter chain for the two-string node-defaults line in Witness2DotFile.
       /// </summary>
       [Serializable]
       internal sealed class StringSinkAdapter : FSharpFunc<string, Unit>
       {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public FSharpFunc<string, Unit> innerFunc;
          
          [DebuggerNonUserCode]
          internal StringSinkAdapter(FSharpFunc<string, Unit> innerFunc)
          {
            this.innerFunc = innerFunc;
          }
          
          public override Unit Invoke(string arg30)
          {
            return this.innerFunc.Invoke(arg30);
          }
       }
       
       /// <summary>
       /// Applies the first string and wraps the rest in a StringSinkAdapter.
       /// </summary>
       [Serializable]
       internal sealed class CurriedStringSinkAdapter : FSharpFunc<string, FSharpFunc<string, Unit>>
       {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc;
          
          [DebuggerNonUserCode]
          internal CurriedStringSinkAdapter(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
          {
            this.innerFunc = innerFunc;
          }
          
          public override FSharpFunc<string, Unit> Invoke(string arg20)
          {
            FSharpFunc<string, Unit> next = this.innerFunc.Invoke(arg20);
            return new ModelCheckingSymbolic.StringSinkAdapter(next);
          }
       }
       
       /// <summary>
       /// Adapter that lets the two-int edge format be applied through InvokeFast;
       /// CurriedEdgeWriter uses it for forward edges.
       /// </summary>
       [Serializable]
       internal sealed class IntSinkAdapter : FSharpFunc<int, Unit>
       {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public FSharpFunc<int, Unit> innerFunc;
          
          [DebuggerNonUserCode]
          internal IntSinkAdapter(FSharpFunc<int, Unit> innerFunc)
          {
            this.innerFunc = innerFunc;
          }
          
          public override Unit Invoke(int arg30)
          {
            return this.innerFunc.Invoke(arg30);
          }
       }
       
       /// <summary>
       /// Applies the source state number and wraps the target argument.
       /// </summary>
       [Serializable]
       internal sealed class CurriedEdgeWriter : FSharpFunc<int, FSharpFunc<int, Unit>>
       {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public FSharpFunc<int, FSharpFunc<int, Unit>> innerFunc;
          
          [DebuggerNonUserCode]
          internal CurriedEdgeWriter(FSharpFunc<int, FSharpFunc<int, Unit>> innerFunc)
          {
            this.innerFunc = innerFunc;
          }
          
          public override FSharpFunc<int, Unit> Invoke(int arg20)
          {
            FSharpFunc<int, Unit> next = this.innerFunc.Invoke(arg20);
            return new ModelCheckingSymbolic.IntSinkAdapter(next);
          }
       }
       
       /// <summary>
       /// Same role as IntSinkAdapter, for the closing back edge.
       /// </summary>
       [Serializable]
       internal sealed class IntSinkWrapper : FSharpFunc<int, Unit>
       {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public FSharpFunc<int, Unit> innerFunc;
          
          [DebuggerNonUserCode]
          internal IntSinkWrapper(FSharpFunc<int, Unit> innerFunc)
          {
            this.innerFunc = innerFunc;
          }
          
          public override Unit Invoke(int arg30)
          {
            return this.innerFunc.Invoke(arg30);
          }
       }
       
       /// <summary>
       /// Applies the last state number and wraps the argument for the back edge's target.
       /// </summary>
       [Serializable]
       internal sealed class CurriedBackEdgeWriter : FSharpFunc<int, FSharpFunc<int, Unit>>
       {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public FSharpFunc<int, FSharpFunc<int, Unit>> innerFunc;
          
          [DebuggerNonUserCode]
          internal CurriedBackEdgeWriter(FSharpFunc<int, FSharpFunc<int, Unit>> innerFunc)
          {
            this.innerFunc = innerFunc;
          }
          
          public override FSharpFunc<int, Unit> Invoke(int arg20)
          {
            FSharpFunc<int, Unit> next = this.innerFunc.Invoke(arg20);
            return new ModelCheckingSymbolic.IntSinkWrapper(next);
          }
       }
       
       /// <summary>
       /// Lexicographic ordering for KripkeStructureSymbolic: atom sets first, then initial
       /// conditions, transitions and fairness lists, each compared with F#'s generic comparer. The
       /// first non-zero result is returned, and a null obj gives 1.
       /// </summary>
       internal static int CompareStructures(ModelCheckingSymbolic.KripkeStructureSymbolic @this, ModelCheckingSymbolic.KripkeStructureSymbolic obj, Unit unitVar)
       {
         if (!(obj is null))
         {
           // A non-zero result for the atoms decides the order, and the later fields are not
           // compared.
           int atomsOrder = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<BoolExpr>>(LanguagePrimitives.GenericComparer, @this.atomSet, obj.atomSet);
           if (atomsOrder < 0)
           {
             return atomsOrder;
           }
           else
           {
             if (atomsOrder > 0)
             {
               return atomsOrder;
             }
             else
             {
               int initOrder;
               IComparer comparer = LanguagePrimitives.GenericComparer;
               BoolExpr left = @this.initCond;
               BoolExpr right = obj.initCond;
               initOrder = left.CompareTo(right, comparer);
               if (initOrder < 0)
               {
                 return initOrder;
               }
               else
               {
                 if (initOrder > 0)
                 {
                   return initOrder;
                 }
                 else
                 {
                   comparer = LanguagePrimitives.GenericComparer;
                   left = @this.transCond;
                   right = obj.transCond;
                   int transOrder = left.CompareTo(right, comparer);
                   if (transOrder < 0)
                   {
                     return transOrder;
                   }
                   else
                   {
                     if (transOrder > 0)
                     {
                       return transOrder;
                     }
                     else
                     {
                       comparer = LanguagePrimitives.GenericComparer;
                       FSharpList<BoolExpr> leftFair = @this.fairConstraints;
                       FSharpList<BoolExpr> rightFair = obj.fairConstraints;
                       return leftFair.CompareTo(rightFair, comparer);
                     }
                   }
                 }
               }
             }
           }
         }
         else
         {
           return 1;
         }
       }
       
       /// <summary>
       /// Same lexicographic order as CompareStructures, but with the caller's comparer. obj is
       /// used only for the null test; objTemp, its cast, supplies the fields.
       /// </summary>
       internal static int CompareStructuresWith(IComparer comp, ModelCheckingSymbolic.KripkeStructureSymbolic @this, object obj, ModelCheckingSymbolic.KripkeStructureSymbolic objTemp, Unit unitVar)
       {
         if ((ModelCheckingSymbolic.KripkeStructureSymbolic)obj is null)
         {
           return 1;
         }
         else
         {
           int atomsOrder = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<BoolExpr>>(comp, @this.atomSet, objTemp.atomSet);
           if (atomsOrder < 0)
           {
             return atomsOrder;
           }
           else
           {
             if (atomsOrder > 0)
             {
               return atomsOrder;
             }
             else
             {
               int initOrder;
               BoolExpr left = @this.initCond;
               BoolExpr right = objTemp.initCond;
               initOrder = left.CompareTo(right, comp);
               if (initOrder < 0)
               {
                 return initOrder;
               }
               else
               {
                 if (initOrder > 0)
                 {
                   return initOrder;
                 }
                 else
                 {
                   left = @this.transCond;
                   right = objTemp.transCond;
                   int transOrder = left.CompareTo(right, comp);
                   if (transOrder < 0)
                   {
                     return transOrder;
                   }
                   else
                   {
                     if (transOrder > 0)
                     {
                       return transOrder;
                     }
                     else
                     {
                       FSharpList<BoolExpr> leftFair = @this.fairConstraints;
                       FSharpList<BoolExpr> rightFair = objTemp.fairConstraints;
                       return leftFair.CompareTo(rightFair, comp);
                     }
                   }
                 }
               }
             }
           }
         }
       }
       
       /// <summary>
       /// Hash for KripkeStructureBdd. It mixes the fields from fairStatesOpt back to nowAtomList
       /// with the same shift-and-add step as KripkeStructureSymbolic. Handles enter as their raw
       /// int values, so equal handles always contribute equally.
       /// </summary>
       internal static int ComputeBddHash(IEqualityComparer comp, ModelCheckingSymbolic.KripkeStructureBdd @this, Unit unitVar)
       {
         int hash = 0;
         hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.fairStatesOpt) + ((hash << 6) + (hash >> 2)));
         hash = -1640531527 + (@this.fairBdds.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
         hash = -1640531527 + (@this.transBdd + ((hash << 6) + (hash >> 2)));
         hash = -1640531527 + (@this.initBdd + ((hash << 6) + (hash >> 2)));
         hash = -1640531527 + (@this.nxtIdx + ((hash << 6) + (hash >> 2)));
         hash = -1640531527 + (@this.nowIdx + ((hash << 6) + (hash >> 2)));
         hash = -1640531527 + (@this.nxtAtomList.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
         hash = -1640531527 + (@this.nowAtomList.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
         return hash;
       }
       
       /// <summary>
       /// Used by the fixpoints and by path search. The state set phi, given over current-state
       /// variables, is renamed onto next-state variables and passed to BDD.ExistsAnd with nxtIdx
       /// and the transition handle. ComputePath treats the result as the layer one step before
       /// phi.
       /// </summary>
       [CompilationArgumentCounts(new int[]{1, 1})]
       public static int PreE(ModelCheckingSymbolic.KripkeStructureBdd k, int phi)
       {
         FSharpFunc<FSharpMap<int, int>, FSharpFunc<BoolExpr, FSharpMap<int, int>>> mapper = ModelCheckingSymbolic.NowToNextMapper.Instance;
         // The renaming map is rebuilt from nowAtoms on every call, starting empty. An atom whose
         // now or next index is not registered throws KeyNotFoundException here.
         FSharpMap<int, int> relabeling = ListModule.Fold<BoolExpr, FSharpMap<int, int>>(mapper, MapModule.Empty<int, int>(), k.nowAtomList);
         // phi is renamed before ExistsAnd so that it is expressed over the same next-state
         // variables as the transition relation.
         return BDD.ExistsAnd(k.nxtIdx, k.transBdd, BDD.Relabel(relabeling, phi));
       }
       
       /// <summary>
       /// Works in the other direction from PreE: phi stays on current-state variables and goes
       /// through ExistsAnd with nowIdx and the transition handle. Only then are the result's
       /// next-state variables renamed back to current-state ones.
       /// </summary>
       [CompilationArgumentCounts(new int[]{1, 1})]
       public static int SucE(ModelCheckingSymbolic.KripkeStructureBdd k, int phi)
       {
         FSharpFunc<FSharpMap<int, int>, FSharpFunc<BoolExpr, FSharpMap<int, int>>> mapper = ModelCheckingSymbolic.NextToNowMapper.Instance;
         FSharpMap<int, int> relabeling = ListModule.Fold<BoolExpr, FSharpMap<int, int>>(mapper, MapModule.Empty<int, int>(), k.nxtAtomList);
         // The order is the reverse of PreE: ExistsAnd must see phi on current-state variables, so
         // renaming comes last.
         return BDD.Relabel(relabeling, BDD.ExistsAnd(k.nowIdx, k.transBdd, phi));
       }
       
       /// <summary>
       /// Unwraps a BoolNext to the expression inside; any other expression throws
       /// InternalException.
       /// </summary>
       internal static BoolExpr ExtractNext(BoolExpr e)
       {
         // Tag 24 is the case that the cast on the next line treats as BoolNext.
         if (e.Tag == 24)
         {
           return ((BoolExpr.BoolNext)e).item;
         }
         else
         {
           throw new Cyvenia.Core.Global.InternalException("GetNext applied to no BoolNext");
         }
       }
       
       /// <summary>
       /// Collects the atoms that an expression mentions. Variables, and any tag not listed, count
       /// as atoms. Constants add nothing. Negation and BoolNext are unwrapped, so next-state
       /// references report their inner atom. Binary, if-then-else and case forms union the atoms
       /// of their parts. Single-operand cases continue the loop instead of recursing.
       /// </summary>
       internal static FSharpSet<BoolExpr> CollectAtoms(BoolExpr e)
       {
         while (true)
         {
           // Fetched on every pass but used only by the if-then-else case.
           FSharpFunc<BoolExpr, FSharpSet<BoolExpr>> f = ModelCheckingSymbolic.AtomsOfFunc.Instance;
           switch (e.Tag)
           {
             case BoolExpr.Tags.BoolVar:
               return SetModule.Singleton<BoolExpr>(e);
             case BoolExpr.Tags.BoolConst:
               return SetModule.Empty<BoolExpr>();
             case BoolExpr.Tags.BoolNeg:
               // Negation does not change which atoms occur, so the loop continues on the operand.
               e = ((BoolExpr.BoolNeg)e).item;
               continue;
             case BoolExpr.Tags.BoolConj:
             {
               BoolExpr.BoolConj conj = (BoolExpr.BoolConj)e;
               FSharpSet<BoolExpr> leftAtoms = ModelCheckingSymbolic.CollectAtoms(conj.item1);
               FSharpSet<BoolExpr> rightAtoms = ModelCheckingSymbolic.CollectAtoms(conj.item2);
               return leftAtoms + rightAtoms;
             }
             case BoolExpr.Tags.BoolDisj:
             {
               BoolExpr.BoolDisj disj = (BoolExpr.BoolDisj)e;
               FSharpSet<BoolExpr> leftAtoms = ModelCheckingSymbolic.CollectAtoms(disj.item1);
               FSharpSet<BoolExpr> rightAtoms = ModelCheckingSymbolic.CollectAtoms(disj.item2);
               return leftAtoms + rightAtoms;
             }
             case BoolExpr.Tags.BoolImpl:
             {
               BoolExpr.BoolImpl impl = (BoolExpr.BoolImpl)e;
               FSharpSet<BoolExpr> leftAtoms = ModelCheckingSymbolic.CollectAtoms(impl.item1);
               FSharpSet<BoolExpr> rightAtoms = ModelCheckingSymbolic.CollectAtoms(impl.item2);
               return leftAtoms + rightAtoms;
             }
             case BoolExpr.Tags.BoolEqu:
             {
               BoolExpr.BoolEqu equ = (BoolExpr.BoolEqu)e;
               FSharpSet<BoolExpr> leftAtoms = ModelCheckingSymbolic.CollectAtoms(equ.item1);
               FSharpSet<BoolExpr> rightAtoms = ModelCheckingSymbolic.CollectAtoms(equ.item2);
               return leftAtoms + rightAtoms;
             }
             case BoolExpr.Tags.BoolIte:
             {
               BoolExpr.BoolIte ite = (BoolExpr.BoolIte)e;
               // Maps CollectAtoms over the condition, the then-branch and the else-branch and
               // unions the three sets.
               return SetModule.UnionMany(ListModule.Map<BoolExpr, FSharpSet<BoolExpr>>(f, FSharpList<BoolExpr>.Cons(ite.item1, FSharpList<BoolExpr>.Cons(ite.item2, FSharpList<BoolExpr>.Cons(ite.item3, FSharpList<BoolExpr>.Empty)))));
             }
             case BoolExpr.Tags.BoolCase:
             {
               BoolExpr.BoolCase caseExpr = (BoolExpr.BoolCase)e;
               BoolExpr defaultExpr = caseExpr.item2;
               FSharpList<Tuple<BoolExpr, BoolExpr>> cases = caseExpr.item1;
               // A case expression with no branches left reduces to its default, which the next
               // loop pass handles.
               if (cases.TailOrNull is null)
               {
                 e = defaultExpr;
                 continue;
               }
               BoolExpr guard = cases.HeadOrDefault.Item1;
               BoolExpr value = cases.HeadOrDefault.Item2;
               // The remaining branches are rebuilt as a smaller case expression with the same
               // default, so each recursion level handles one branch; n branches nest n calls.
               BoolExpr remaining = BoolExpr.NewBoolCase(cases.TailOrNull, defaultExpr);
               FSharpSet<BoolExpr> remainingAtoms = ModelCheckingSymbolic.CollectAtoms(remaining);
               FSharpSet<BoolExpr> guardAtoms = ModelCheckingSymbolic.CollectAtoms(guard);
               FSharpSet<BoolExpr> valueAtoms = ModelCheckingSymbolic.CollectAtoms(value);
               FSharpSet<BoolExpr> branchAtoms = guardAtoms + valueAtoms;
               return remainingAtoms + branchAtoms;
             }
             // BoolNext contributes the atom it wraps, not the BoolNext expression itself.
             case BoolExpr.Tags.BoolNext:
               e = ((BoolExpr.BoolNext)e).item;
               continue;
             // Any other tag is treated as an atom and added whole.
             default:
               return SetModule.Singleton<BoolExpr>(e);
           }
         }
       }
       
       /// <summary>
       /// Repeats oldStates := oldStates or (phi and PreE(oldStates)) until the handle stops
       /// changing, then returns it. The caller's starting oldStates is always part of the result,
       /// and each pass can only add states to it.
       /// </summary>
       internal static int FixpointExistsAlways(ModelCheckingSymbolic.KripkeStructureBdd k, int phi, int oldStates)
       {
         while (true)
         {
           // Keeps the states satisfying phi among those that PreE returns for the current set.
           int preStates = BDD.Apply(BDD.BinBoolOps.CONJ, phi, ModelCheckingSymbolic.PreE(k, oldStates));
           int newStates = BDD.Apply(BDD.BinBoolOps.DISJ, preStates, oldStates);
           // Handles are compared with ==, so the loop ends when Apply returns the same handle as
           // in the previous pass.
           if (!(newStates == oldStates))
           {
             oldStates = newStates;
           }
           else
           {
             return newStates;
           }
         }
       }
       
       /// <summary>
       /// Repeats one pass until the handle stops changing. Each fairness constraint is run through
       /// PreStepClosure with the current oldStates, the results are conjoined, and PreE of that
       /// conjunction becomes the next oldStates. The new set replaces oldStates instead of being
       /// joined to it, so it may shrink from one pass to the next.
       /// </summary>
       internal static int FixpointFairPre(ModelCheckingSymbolic.KripkeStructureBdd k, int oldStates)
       {
         while (true)
         {
           FSharpFunc<int, int> stepFunc = new ModelCheckingSymbolic.PreStepClosure(k, oldStates);
           // Map keeps the order of fairCnstBDDs; every element goes through FixpointFairStep with
           // the same oldStates.
           FSharpList<int> restricted = ListModule.Map<int, int>(stepFunc, k.fairCnstBDDs);
           // BDD.MkListConj conjoins the per-constraint results into one handle.
           int conjunction = BDD.MkListConj(restricted);
           // The outcome of PreE is what the next pass restricts against and what the == test
           // checks.
           int newStates = ModelCheckingSymbolic.PreE(k, conjunction);
           if (!(newStates == oldStates))
           {
             oldStates = newStates;
           }
           else
           {
             return newStates;
           }
         }
       }
       
       /// <summary>
       /// Picks one satisfying assignment of phi with BDD.OneSat and rebuilds it as a conjunction
       /// of literals seeded with 1, giving a single-assignment handle to start a witness from.
       /// </summary>
       internal static int OneSatCube(int phi)
       {
         return MapModule.Fold<int, bool, int>(ModelCheckingSymbolic.LiteralCubeBuilder.Instance, 1, BDD.OneSat(phi));
       }
       
       /// <summary>
       /// Searches for a path from startStates to endStates. Layers are built backward from
       /// endStates with PreE until one meets startStates or no new states appear. When withTrans
       /// is true, at least one backward step is forced, so a zero-length path is never accepted;
       /// ExtendFairPath depends on this for loops. Returns None if startStates is never met,
       /// otherwise the states from BuildWitnessStates as an array.
       /// </summary>
       [CompilationArgumentCounts(new int[]{1, 1, 1, 1})]
       public static FSharpOption<int[]> ComputePath(bool withTrans, ModelCheckingSymbolic.KripkeStructureBdd k, int startStates, int endStates)
       {
         // States already expanded; starts at 0 and grows by disjunction with each layer.
         int visited = 0;
         int current = endStates;
         // Layers are added at the front, so the newest layer, the one furthest back from
         // endStates, is always the head.
         FSharpList<int> layers = FSharpList<int>.Cons(endStates, FSharpList<int>.Empty);
         int reached = BDD.Apply(BDD.BinBoolOps.CONJ, startStates, current);
         // withTrans forces the first iteration even when startStates already meets endStates.
         bool firstStep = withTrans;
         // Stops when the current layer adds nothing beyond visited, or when a layer meets
         // startStates and no step is being forced.
         while (!BDD.CheckImplies(current, visited) && (firstStep || reached == 0))
         {
           visited = BDD.Apply(BDD.BinBoolOps.DISJ, current, visited);
           current = ModelCheckingSymbolic.PreE(k, current);
           layers = FSharpList<int>.Cons(current, layers);
           reached = BDD.Apply(BDD.BinBoolOps.CONJ, startStates, current);
           firstStep = false;
         }
         // 0 here means no layer met startStates, which is reported as None (null).
         if (reached == 0)
         {
           return null;
         }
         // Drops the layer that met startStates, leaving the layers from one step after the start
         // through endStates. Example: after one step the layers are [Pre(E), E]; this leaves [E],
         // and the start comes from startStates and Pre(E).
         layers = ListModule.Tail<int>(layers);
         // OneSatCube picks one concrete state from the intersection, and BuildWitnessStates then
         // follows the remaining layers from it.
         FSharpList<int> pathStates = ModelCheckingSymbolic.BuildWitnessStates(k, ModelCheckingSymbolic.OneSatCube(reached), layers);
         return FSharpOption<int[]>.Some(ArrayModule.OfList<int>(pathStates));
       }
       
       /// <summary>
       /// Joins the segments, in list order, into one array, dropping the final element of every
       /// segment except the last. Each later segment is searched from the previous segment's last
       /// state, so the junction element is written once, from the later segment. Example: [1,2,3]
       /// followed by [3,4] gives [1,2,3,4].
       /// </summary>
       internal static int[] FlattenPath(FSharpList<Tuple<int, int[]>> pathList)
       {
         // TailOrNull is null only for the empty list, which flattens to an empty array.
         if (pathList.TailOrNull is null)
         {
           return System.Array.Empty<int>();
         }
         int[] segment = pathList.HeadOrDefault.Item2;
         FSharpList<Tuple<int, int[]>> rest = pathList.TailOrNull;
         // A single remaining segment is returned whole, so the final segment keeps its last
         // element.
         if (rest.TailOrNull is null)
         {
           return segment;
         }
         // A segment of one or zero elements contributes nothing before the next segment.
         int prefixLength = segment.Length - 1;
         int[] prefix;
         if (prefixLength <= 0)
         {
           prefix = System.Array.Empty<int>();
         }
         else
         {
           prefix = new int[prefixLength];
           System.Array.Copy(segment, 0, prefix, 0, prefixLength);
         }
         // The recursion goes one level deeper per segment.
         return ArrayModule.Append<int>(prefix, ModelCheckingSymbolic.FlattenPath(rest));
       }
       
       /// <summary>
       /// Turns an initial path and a list of fairness segments into a prefix and a loop. Each pass
       /// tries to close a loop, with at least one transition, from the end of the last segment
       /// back to the first state of the head segment. If that fails, the head segment moves onto
       /// the prefix, a bridge from the last segment's end to the head's target is appended, and
       /// the search repeats with the next segment as head.
       /// </summary>
       internal static Tuple<int[], int[]> ExtendFairPath(ModelCheckingSymbolic.KripkeStructureBdd k, int[] initPath, FSharpList<Tuple<int, int[]>> pathList)
       {
         int headEnd;
         FSharpOption<int[]> cycle;
         while (true)
         {
           Tuple<int, int[]> head = ListModule.Head<Tuple<int, int[]>>(pathList);
           headEnd = head.Item1;
           int[] headPath = head.Item2;
           int[] lastPath = ListModule.Last<Tuple<int, int[]>>(pathList).Item2;
           // The loop has to return to the first state of the head segment.
           int cycleTarget = headPath[0];
           int cycleSource = lastPath[checked(lastPath.Length - 1)];
           // withTrans is true so that a loop is never the empty path, even when source and target
           // coincide.
           cycle = ModelCheckingSymbolic.ComputePath(true, k, cycleSource, cycleTarget);
           // Some means a loop exists and the search stops; null is the None case.
           if (!HashCompare.GenericEqualityIntrinsic<FSharpOption<int[]>>(cycle, null))
           {
             break;
           }
           // The prefix drops its last state because the head segment was searched from that
           // state, and then the prefix takes in the whole head segment.
           int initPrefixLength = initPath.Length - 1;
           int[] initPrefix;
           if (initPrefixLength <= 0)
           {
             initPrefix = System.Array.Empty<int>();
           }
           else
           {
             initPrefix = new int[initPrefixLength];
             System.Array.Copy(initPath, 0, initPrefix, 0, initPrefixLength);
           }
           int[] extendedInit = ArrayModule.Append<int>(initPrefix, headPath);
           // Bridge from the current end of the segments back to the old head's target; Option.get
           // throws if that target cannot be reached.
           int[] bridge = OptionModule.GetValue<int[]>(ModelCheckingSymbolic.ComputePath(true, k, cycleSource, headEnd));
           Tuple<int, int[]> bridgeSegment = new Tuple<int, int[]>(headEnd, bridge);
           // Rotates the list: the head leaves and the bridge is appended, so the next loop search
           // starts from the bridge's last state.
           pathList = Microsoft.FSharp.Core.Operators.op_Append<Tuple<int, int[]>>(ListModule.Tail<Tuple<int, int[]>>(pathList), FSharpList<Tuple<int, int[]>>.Cons(bridgeSegment, FSharpList<Tuple<int, int[]>>.Empty));
           initPath = extendedInit;
         }
         // Closing path from the last segment's end back to the head's first state.
         int[] cyclePath = OptionModule.GetValue<int[]>(cycle);
         // The closing path's last element is dropped, so the loop array ends one state before its
         // target; Witness2DotFile draws an edge from there back to the loop's first state.
         int cyclePrefixLength = cyclePath.Length - 1;
         int[] cyclePrefix;
         if (cyclePrefixLength <= 0)
         {
           cyclePrefix = System.Array.Empty<int>();
         }
         else
         {
           cyclePrefix = new int[cyclePrefixLength];
           System.Array.Copy(cyclePath, 0, cyclePrefix, 0, cyclePrefixLength);
         }
         Tuple<int, int[]> closingSegment = new Tuple<int, int[]>(headEnd, cyclePrefix);
         FSharpList<Tuple<int, int[]>> closedList = Microsoft.FSharp.Core.Operators.op_Append<Tuple<int, int[]>>(pathList, FSharpList<Tuple<int, int[]>>.Cons(closingSegment, FSharpList<Tuple<int, int[]>>.Empty));
         // The prefix drops its last state because the head segment, the start of the loop, was
         // searched from it.
         int finalInitLength = initPath.Length - 1;
         int[] finalInit;
         if (finalInitLength <= 0)
         {
           finalInit = System.Array.Empty<int>();
         }
         else
         {
           finalInit = new int[finalInitLength];
           System.Array.Copy(initPath, 0, finalInit, 0, finalInitLength);
         }
         // The loop array runs from the head segment through the trimmed closing path, with each
         // junction state written once.
         return new Tuple<int[], int[]>(finalInit, ModelCheckingSymbolic.FlattenPath(closedList));
       }
       
       /// <summary>
       /// Builds a fair witness for the structure. It finds a path from the initial states to the
       /// first fairness target, then one segment per target in order, each starting where the
       /// previous one ended. ExtendFairPath then closes these segments into a prefix and a loop.
       /// Throws if any of the path searches finds nothing.
       /// </summary>
       public static Tuple<int[], int[]> ComputeFairInitialPath(ModelCheckingSymbolic.KripkeStructureBdd k)
       {
         int[] fairTargets;
         FSharpList<int> fairList = k.fairCnstBDDs;
         FSharpList<int> emptyList = FSharpList<int>.Empty;
         FSharpList<int> targetList;
         // With no fairness constraints, the single target 1 is used, so one segment and a loop
         // are still produced.
         if (HashCompare.GenericEqualityIntrinsic<FSharpList<int>>(fairList, emptyList))
         {
           targetList = FSharpList<int>.Cons(1, FSharpList<int>.Empty);
         }
         else
         {
           targetList = k.fairCnstBDDs;
         }
         fairTargets = ArrayModule.OfList<int>(targetList);
         FSharpFunc<FSharpList<Tuple<int, int[]>>, FSharpFunc<int, FSharpList<Tuple<int, int[]>>>> extender = new ModelCheckingSymbolic.PathExtender(k);
         // First segment: from the initial states to the first target, without forcing a step.
         int[] firstPath = OptionModule.GetValue<int[]>(ModelCheckingSymbolic.ComputePath(false, k, k.initBdd, fairTargets[0]));
         // The fold runs over every target, including the first, so the first fold segment starts
         // at the end of firstPath. The list is built newest first and then reversed into path
         // order.
         FSharpList<Tuple<int, int[]>> segments = ListModule.Reverse<Tuple<int, int[]>>(ArrayModule.Fold<int, FSharpList<Tuple<int, int[]>>>(extender, FSharpList<Tuple<int, int[]>>.Cons(new Tuple<int, int[]>(k.initBdd, firstPath), FSharpList<Tuple<int, int[]>>.Empty), fairTargets));
         // The first segment becomes the prefix, and the remaining ones are the segments that
         // ExtendFairPath forms the loop from.
         return ModelCheckingSymbolic.ExtendFairPath(k, ListModule.Head<Tuple<int, int[]>>(segments).Item2, ListModule.Tail<Tuple<int, int[]>>(segments));
       }
       
       /// <summary>
       /// Names of the variables that are true in one satisfying assignment of the BDD. Map.fold
       /// visits indexes in ascending order and each name is prepended, so the list ends in
       /// descending index order.
       /// </summary>
       internal static FSharpList<string> SatAssignmentNames(int bddAdr)
       {
         FSharpMap<int, bool> assignment = BDD.OneSat(bddAdr);
         return MapModule.Fold<int, bool, FSharpList<string>>(ModelCheckingSymbolic.SatLiteralCollector.Instance, FSharpList<string>.Empty, assignment);
       }
       
       /// <summary>
       /// Curried writer for Array.iteri; offset is the global number of the array's first state.
       /// </summary>
       internal static FSharpFunc<int, FSharpFunc<int, Unit>> CreateStateWriter(TextWriter ostr, int offset)
       {
         return new ModelCheckingSymbolic.StateNodeWriter(ostr, offset);
       }
       
       /// <summary>
       /// Writes a prefix-and-loop witness as DOT text: the graph header, default node and edge
       /// attributes, one node per state numbered through the prefix and then the loop, and forward
       /// edges between consecutive numbers. A closing edge runs from the last state back to the
       /// first loop state. Example: a prefix of 2 and a loop of 3 give State0 to State4, edges 0
       /// to 1 through 3 to 4, and a back edge from 4 to 2.
       /// </summary>
       [CompilationArgumentCounts(new int[]{2, 1})]
       public static void Witness2DotFile(int[] initPath, int[] cyclePath, TextWriter outStr)
       {
         PrintfModule.PrintFormatToTextWriter<Unit>(outStr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("digraph G {\n"));
         FSharpFunc<string, FSharpFunc<string, Unit>> nodePrinter = PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(outStr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("  node[%s,%s];\n"));
         FSharpFunc<string, string>.InvokeFast<Unit>(new ModelCheckingSymbolic.CurriedStringSinkAdapter(nodePrinter), "shape=rectangle,color=black,style=\"rounded,filled\",fillcolor=bisque", "fontname=Courier,fontsize=10,fontcolor=blue");
         PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(outStr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("  edge[%s];\n")).Invoke("arrowsize=0.5,color=black");
         // Prefix states are numbered from 0.
         ArrayModule.IterateIndexed<int>(ModelCheckingSymbolic.CreateStateWriter(outStr, 0), initPath);
         // Loop states are numbered after the prefix, so the offset is the prefix length.
         ArrayModule.IterateIndexed<int>(ModelCheckingSymbolic.CreateStateWriter(outStr, initPath.Length), cyclePath);
         int stateCount = checked(initPath.Length + cyclePath.Length);
         long edgeCount;
         // There are stateCount - 1 forward edges; lastSource is the last edge's source, and a
         // negative value means no edges.
         int lastSource = checked(stateCount - 2);
         if (lastSource < 0)
         {
           edgeCount = 0;
         }
         else
         {
           edgeCount = (lastSource - 0) + 1;
         }
         ulong totalEdges = System.Convert.ToUInt64(edgeCount);
         Microsoft.FSharp.Core.CompilerServices.ListCollector<int> collector = new Microsoft.FSharp.Core.CompilerServices.ListCollector<int>();
         ulong counter = System.Convert.ToUInt64(0);
         int source = 0;
         // Collects the sources 0 through lastSource into a list.
         while (counter < totalEdges)
         {
           collector.Add(source);
           counter = counter + System.Convert.ToUInt64(1);
           source = source + 1;
         }
         FSharpList<int> sources = collector.Close();
         FSharpList<int> rest = sources.TailOrNull;
         // Walks the list by tail. The head is printed while the tail is non-null, and the empty
         // list's tail is null, so each source is printed once.
         while (!(rest is null))
         {
           int fromState = sources.HeadOrDefault;
           FSharpFunc<int, FSharpFunc<int, Unit>> edgePrinter = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(outStr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("  State%d -> State%d\n"));
           // Edge from each state to the state numbered one higher.
           FSharpFunc<int, int>.InvokeFast<Unit>(new ModelCheckingSymbolic.CurriedEdgeWriter(edgePrinter), fromState, checked(fromState + 1));
           sources = rest;
           rest = sources.TailOrNull;
         }
         FSharpFunc<int, FSharpFunc<int, Unit>> backEdgePrinter = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(outStr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("  State%d -> State%d\n"));
         int lastState = checked(stateCount - 1);
         // Back edge from the last state to initPath.Length, the number of the loop's first state.
         FSharpFunc<int, int>.InvokeFast<Unit>(new ModelCheckingSymbolic.CurriedBackEdgeWriter(backEdgePrinter), lastState, initPath.Length);
         PrintfModule.PrintFormatToTextWriter<Unit>(outStr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("}\n"));
       }
       
    }
    
}
