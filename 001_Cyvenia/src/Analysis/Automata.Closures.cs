/*
 * Holds the function objects used inside the static Automata class, each wrapping a one-argument
 * lambda so it can be passed to F# collection functions or called repeatedly. The string chains
 * peel one argument per Invoke: each link applies a string to its inner curried function and wraps
 * the partial result in the next link, ending in a forwarder that returns Unit. Other objects turn
 * state numbers into BoolVar names, wrap expressions in BoolNext, convert expressions to BDD
 * addresses or indices through the shared BDD tables, and pre-bind operands for BDD.Apply or
 * Automata.ComputePreImage. Objects that capture nothing expose one static Instance for reuse,
 * while capturing ones keep their values in public fields set once by the constructor.
 * InOutVarRelationStep and SafeTrRelationStep share their now2nxt reference cell with whoever
 * built them.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using QName = Cyvenia.Core.Names.QName;
using AutomatonSymb = Cyvenia.Core.Specifications.AutomatonSymb;

namespace Cyvenia.Analysis
{
    public static partial class Automata
    {
        internal sealed partial class StringUnitCurriedK : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            /// <summary>
            /// Gives the first string to Inner and wraps the resulting two-string function in a
            /// StringActionBinder. The second string then goes through StringActionBinder and the
            /// third through StringActionForwarderTwo.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string arg20)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> a = Inner.Invoke(arg20);
                return new Automata.StringActionBinder(a);
            }
        }

        /// <summary>
        /// Passes one string to the wrapped function and returns its Unit result unchanged. Its
        /// only job is to hold that function in a serializable field.
        /// </summary>
        [Serializable]
        internal sealed class StringPairActionWrapper : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// Kept out of debugger variable views. It is set only by the constructor and never
            /// reassigned here.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> innerFunction;

            [DebuggerNonUserCode]
            internal StringPairActionWrapper(FSharpFunc<string, Unit> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override Unit Invoke(string arg30)
            {
                return innerFunction.Invoke(arg30);
            }
        }

        /// <summary>
        /// Link for a two-string function. After innerFunction has taken the first string, the
        /// partial function is wrapped in a StringPairActionWrapper, which takes the second.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringSetBinder : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> innerFunction;

            [DebuggerNonUserCode]
            internal CurriedStringSetBinder(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            /// <summary>
            /// Example: Invoke("a") returns a wrapper, and calling that wrapper with "b" runs
            /// innerFunction("a")("b").
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(string arg20)
            {
                FSharpFunc<string, Unit> a = innerFunction.Invoke(arg20);
                return new Automata.StringPairActionWrapper(a);
            }
        }

        /// <summary>
        /// Final link after CurriedStringTripleBinder. It hands the last string to the captured
        /// function and returns that function's Unit.
        /// </summary>
        [Serializable]
        internal sealed class StringActionForwarder : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> innerFunction;

            [DebuggerNonUserCode]
            internal StringActionForwarder(FSharpFunc<string, Unit> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override Unit Invoke(string arg40)
            {
                return innerFunction.Invoke(arg40);
            }
        }

        /// <summary>
        /// Middle link of the chain that CurriedStringQuadBinder starts. It applies one string and
        /// wraps the rest in a StringActionForwarder.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringTripleBinder : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> innerFunction;

            [DebuggerNonUserCode]
            internal CurriedStringTripleBinder(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg30)
            {
                FSharpFunc<string, Unit> a = innerFunction.Invoke(arg30);
                return new Automata.StringActionForwarder(a);
            }
        }

        /// <summary>
        /// Outermost link for a three-string function. This link takes the first string,
        /// CurriedStringTripleBinder the second and StringActionForwarder the third. Trace:
        /// Invoke("x").Invoke("y").Invoke("z") evaluates innerFunction("x")("y")("z") and returns
        /// its Unit.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringQuadBinder : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunction;

            [DebuggerNonUserCode]
            internal CurriedStringQuadBinder(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string arg20)
            {
                // Nothing runs to completion here. Only the first argument is applied, and the
                // partial function is carried forward inside the next link.
                FSharpFunc<string, FSharpFunc<string, Unit>> a = innerFunction.Invoke(arg20);
                return new Automata.CurriedStringTripleBinder(a);
            }
        }

        /// <summary>
        /// Final link of chains that pass through StringActionBinder. It forwards the last string
        /// and returns the Unit it gets back.
        /// </summary>
        [Serializable]
        internal sealed class StringActionForwarderTwo : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> innerFunction;

            [DebuggerNonUserCode]
            internal StringActionForwarderTwo(FSharpFunc<string, Unit> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override Unit Invoke(string arg40)
            {
                return innerFunction.Invoke(arg40);
            }
        }

        /// <summary>
        /// Middle link shared by StringUnitCurriedK and CurriedStringTailBinder. It applies the
        /// second string and leaves the third to StringActionForwarderTwo.
        /// </summary>
        [Serializable]
        internal sealed class StringActionBinder : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> innerFunction;

            [DebuggerNonUserCode]
            internal StringActionBinder(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg30)
            {
                FSharpFunc<string, Unit> a = innerFunction.Invoke(arg30);
                return new Automata.StringActionForwarderTwo(a);
            }
        }

        /// <summary>
        /// Builds the same three-link chain as StringUnitCurriedK, but the three-string function is
        /// supplied through the constructor.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringTailBinder : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunction;

            [DebuggerNonUserCode]
            internal CurriedStringTailBinder(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string arg20)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> a = innerFunction.Invoke(arg20);
                return new Automata.StringActionBinder(a);
            }
        }

        [Serializable]
        internal sealed partial class GuardMapList : FSharpFunc<int, string>
        {
            /// <summary>
            /// List of maps from expression to truth value, captured when the object is built. The
            /// object maps an int to a string.
            /// </summary>
            public FSharpList<FSharpMap<BoolExpr, bool>> stateE;

            [DebuggerNonUserCode]
            internal GuardMapList(FSharpList<FSharpMap<BoolExpr, bool>> stateE)
            {
                this.stateE = stateE;
            }
        }

        /// <summary>
        /// Turns a state number into a boolean variable whose name is a basic name built from that
        /// integer: 3 becomes BoolVar(BasicName 3). It captures nothing, so the one shared Instance
        /// is reused.
        /// </summary>
        [Serializable]
        internal sealed class StateToBoolVarMapper : FSharpFunc<int, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal StateToBoolVarMapper()
            {
            }

            public override BoolExpr Invoke(int x)
            {
                return BoolExpr.NewBoolVar(QName.NewBasicName(x));
            }

            internal static readonly Automata.StateToBoolVarMapper Instance = new Automata.StateToBoolVarMapper();
        }

        /// <summary>
        /// Wraps an expression in BoolNext: BoolVar q becomes BoolNext(BoolVar q). Mapping this
        /// over a set of variables gives their next-step forms.
        /// </summary>
        [Serializable]
        internal sealed class BoolNextMapper : FSharpFunc<BoolExpr, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal BoolNextMapper()
            {
            }

            public override BoolExpr Invoke(BoolExpr Item)
            {
                return BoolExpr.NewBoolNext(Item);
            }

            internal static readonly Automata.BoolNextMapper Instance = new Automata.BoolNextMapper();
        }

        /// <summary>
        /// Returns the index stored for e in the shared BDD.BoolExpr2Index table, so the result
        /// depends on what was registered there before the call. IndexToBoolExprMapper reads the
        /// opposite table, BDD.Index2BoolExpr.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprToBddIndex : FSharpFunc<BoolExpr, int>
        {
            [DebuggerNonUserCode]
            internal BoolExprToBddIndex()
            {
            }

            public override int Invoke(BoolExpr e)
            {
                return BDD.BoolExpr2Index[e];
            }

            internal static readonly Automata.BoolExprToBddIndex Instance = new Automata.BoolExprToBddIndex();
        }

        /// <summary>
        /// Converts e to a BDD address with BDD.BoolExpr2Bdd. BoolExprToBddAdrB, BoolExprToBddAdrC
        /// and BoolExprToBddMapper have the same body, each with its own Instance.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprToBddAdrA : FSharpFunc<BoolExpr, int>
        {
            [DebuggerNonUserCode]
            internal BoolExprToBddAdrA()
            {
            }

            public override int Invoke(BoolExpr e)
            {
                return BDD.BoolExpr2Bdd(e);
            }

            internal static readonly Automata.BoolExprToBddAdrA Instance = new Automata.BoolExprToBddAdrA();
        }

        [Serializable]
        internal sealed class BoolExprToBddAdrB : FSharpFunc<BoolExpr, int>
        {
            [DebuggerNonUserCode]
            internal BoolExprToBddAdrB()
            {
            }

            public override int Invoke(BoolExpr e)
            {
                return BDD.BoolExpr2Bdd(e);
            }

            internal static readonly Automata.BoolExprToBddAdrB Instance = new Automata.BoolExprToBddAdrB();
        }

        [Serializable]
        internal sealed class BoolExprToBddAdrC : FSharpFunc<BoolExpr, int>
        {
            [DebuggerNonUserCode]
            internal BoolExprToBddAdrC()
            {
            }

            public override int Invoke(BoolExpr e)
            {
                return BDD.BoolExpr2Bdd(e);
            }

            internal static readonly Automata.BoolExprToBddAdrC Instance = new Automata.BoolExprToBddAdrC();
        }

        /// <summary>
        /// Returns the immutable set with the captured qIdx added, leaving the input set as it was.
        /// Example: {1,2} with qIdx 5 gives {1,2,5}. If qIdx is already present, the result has the
        /// same elements as the input.
        /// </summary>
        [Serializable]
        internal sealed class SetAddQueueIndex : FSharpFunc<FSharpSet<int>, FSharpSet<int>>
        {
            public int qIdx;

            [DebuggerNonUserCode]
            internal SetAddQueueIndex(int qIdx)
            {
                this.qIdx = qIdx;
            }

            public override FSharpSet<int> Invoke(FSharpSet<int> set)
            {
                return set.Add(qIdx);
            }
        }

        /// <summary>
        /// Looks up the expression stored at index i in the shared BDD.Index2BoolExpr table.
        /// </summary>
        [Serializable]
        internal sealed class IndexToBoolExprMapper : FSharpFunc<int, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal IndexToBoolExprMapper()
            {
            }

            public override BoolExpr Invoke(int i)
            {
                return BDD.Index2BoolExpr[i];
            }

            internal static readonly Automata.IndexToBoolExprMapper Instance = new Automata.IndexToBoolExprMapper();
        }

        /// <summary>
        /// Maps each index in mt through IndexToBoolExprMapper. The result is a set, so indices
        /// that map to equal expressions merge into one element and the result can be smaller than
        /// mt.
        /// </summary>
        [Serializable]
        internal sealed class IndexSetToBoolExprSet : FSharpFunc<FSharpSet<int>, FSharpSet<BoolExpr>>
        {
            [DebuggerNonUserCode]
            internal IndexSetToBoolExprSet()
            {
            }

            public override FSharpSet<BoolExpr> Invoke(FSharpSet<int> mt)
            {
                return SetModule.Map<int, BoolExpr>(Automata.IndexToBoolExprMapper.Instance, mt);
            }

            internal static readonly Automata.IndexSetToBoolExprSet Instance = new Automata.IndexSetToBoolExprSet();
        }

        [Serializable]
        internal sealed partial class IdxSetBddFilter : FSharpFunc<FSharpMap<int, bool>, FSharpSet<FSharpSet<BoolExpr>>>
        {
            /// <summary>
            /// Set of indices captured for the filter. The object maps an index-to-bool map to a
            /// set of expression sets.
            /// </summary>
            public FSharpSet<int> idxSet;

            [DebuggerNonUserCode]
            internal IdxSetBddFilter(FSharpSet<int> idxSet)
            {
                this.idxSet = idxSet;
            }
        }

        /// <summary>
        /// Keeps only the states of set2 that are also in the captured goodStates. Example:
        /// goodStates {1,3} and set2 {2,3} give {3}, and an empty goodStates gives the empty set
        /// for any input. GoodStatesIntersectorB has the same body.
        /// </summary>
        [Serializable]
        internal sealed class GoodStatesIntersector<state> : FSharpFunc<FSharpSet<state>, FSharpSet<state>>
        {
            public FSharpSet<state> goodStates;

            [DebuggerNonUserCode]
            internal GoodStatesIntersector(FSharpSet<state> goodStates)
            {
                this.goodStates = goodStates;
            }

            public override FSharpSet<state> Invoke(FSharpSet<state> set2)
            {
                return SetModule.Intersect<state>(goodStates, set2);
            }
        }

        [Serializable]
        internal sealed class GoodStatesIntersectorB<state> : FSharpFunc<FSharpSet<state>, FSharpSet<state>>
        {
            public FSharpSet<state> goodStates;

            [DebuggerNonUserCode]
            internal GoodStatesIntersectorB(FSharpSet<state> goodStates)
            {
                this.goodStates = goodStates;
            }

            public override FSharpSet<state> Invoke(FSharpSet<state> set2)
            {
                return SetModule.Intersect<state>(goodStates, set2);
            }
        }

        /// <summary>
        /// Builds one conjunction from all the elements of the set. The elements are taken in the
        /// set's sorted order, turned into a list and handed to MkListConj, so an empty set gets
        /// whatever MkListConj returns for an empty list.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprSetConjunction : FSharpFunc<FSharpSet<BoolExpr>, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal BoolExprSetConjunction()
            {
            }

            public override BoolExpr Invoke(FSharpSet<BoolExpr> eL)
            {
                return Cyvenia.Core.Expressions.MkListConj(SetModule.ToList(eL));
            }

            internal static readonly Automata.BoolExprSetConjunction Instance = new Automata.BoolExprSetConjunction();
        }

        [Serializable]
        internal sealed partial class GoodBddMatcher : FSharpFunc<BoolExpr, BoolExpr>
        {
            /// <summary>
            /// BDD address captured when the object is built. It is held for the
            /// expression-to-expression mapping this object performs.
            /// </summary>
            public int goodBdd;

            [DebuggerNonUserCode]
            internal GoodBddMatcher(int goodBdd)
            {
                this.goodBdd = goodBdd;
            }
        }

        /// <summary>
        /// Conjoins each expression it is given with the captured automaton's sysOrNxt. The same
        /// automaton object is used for every call of this instance.
        /// </summary>
        [Serializable]
        internal sealed class AutomatonConjunction : FSharpFunc<BoolExpr, BoolExpr>
        {
            public AutomatonSymb auto;

            [DebuggerNonUserCode]
            internal AutomatonConjunction(AutomatonSymb auto)
            {
                this.auto = auto;
            }

            public override BoolExpr Invoke(BoolExpr c)
            {
                // c is the left conjunct and auto.sysOrNxt the right one. auto.sysOrNxt is read from the
                // captured automaton on each call, not when the closure is built.
                return Cyvenia.Core.Expressions.MkBoolConj(c, auto.sysOrNxt);
            }
        }

        /// <summary>
        /// Same mapping as StateToBoolVarMapper: the integer x becomes a boolean variable named by
        /// BasicName x. IndexToBoolVarMapperB and IndexToBoolVarMapperC are identical.
        /// </summary>
        [Serializable]
        internal sealed class IndexToBoolVarMapperA : FSharpFunc<int, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal IndexToBoolVarMapperA()
            {
            }

            public override BoolExpr Invoke(int x)
            {
                return BoolExpr.NewBoolVar(QName.NewBasicName(x));
            }

            internal static readonly Automata.IndexToBoolVarMapperA Instance = new Automata.IndexToBoolVarMapperA();
        }

        [Serializable]
        internal sealed class IndexToBoolVarMapperB : FSharpFunc<int, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal IndexToBoolVarMapperB()
            {
            }

            public override BoolExpr Invoke(int x)
            {
                return BoolExpr.NewBoolVar(QName.NewBasicName(x));
            }

            internal static readonly Automata.IndexToBoolVarMapperB Instance = new Automata.IndexToBoolVarMapperB();
        }

        [Serializable]
        internal sealed class IndexToBoolVarMapperC : FSharpFunc<int, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal IndexToBoolVarMapperC()
            {
            }

            public override BoolExpr Invoke(int x)
            {
                return BoolExpr.NewBoolVar(QName.NewBasicName(x));
            }

            internal static readonly Automata.IndexToBoolVarMapperC Instance = new Automata.IndexToBoolVarMapperC();
        }

        /// <summary>
        /// Same as BoolNextMapper: it wraps the expression it receives in BoolNext.
        /// </summary>
        [Serializable]
        internal sealed class BoolNextMapperB : FSharpFunc<BoolExpr, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal BoolNextMapperB()
            {
            }

            public override BoolExpr Invoke(BoolExpr Item)
            {
                return BoolExpr.NewBoolNext(Item);
            }

            internal static readonly Automata.BoolNextMapperB Instance = new Automata.BoolNextMapperB();
        }

        /// <summary>
        /// Converts an expression to its BDD address with BDD.BoolExpr2Bdd, like BoolExprToBddAdrA.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprToBddMapper : FSharpFunc<BoolExpr, int>
        {
            [DebuggerNonUserCode]
            internal BoolExprToBddMapper()
            {
            }

            public override int Invoke(BoolExpr e)
            {
                return BDD.BoolExpr2Bdd(e);
            }

            internal static readonly Automata.BoolExprToBddMapper Instance = new Automata.BoolExprToBddMapper();
        }

        /// <summary>
        /// Pre-binds every argument of Automata.ComputePreImage except phi. Repeated calls
        /// therefore apply the same transition relation trRel to successive BDDs. The object keeps
        /// the now2nxt cell itself rather than its current map, so ComputePreImage sees whatever
        /// map the cell holds when it runs.
        /// </summary>
        [Serializable]
        internal sealed class InOutVarRelationStep : FSharpFunc<int, int>
        {
            public int inoutVarBdd;
            public int nxtAtomsBdd;
            /// <summary>
            /// Reference cell shared with whoever built this object. Assigning a new map to the
            /// cell is visible to later Invoke calls.
            /// </summary>
            public FSharpRef<FSharpMap<int, int>> now2nxt;
            public int trRel;

            [DebuggerNonUserCode]
            internal InOutVarRelationStep(int inoutVarBdd, int nxtAtomsBdd, FSharpRef<FSharpMap<int, int>> now2nxt, int trRel)
            {
                this.inoutVarBdd = inoutVarBdd;
                this.nxtAtomsBdd = nxtAtomsBdd;
                this.now2nxt = now2nxt;
                this.trRel = trRel;
            }

            public override int Invoke(int phi)
            {
                return Automata.ComputePreImage(inoutVarBdd, nxtAtomsBdd, trRel, now2nxt, phi);
            }
        }

        /// <summary>
        /// Like InOutVarRelationStep, but it passes safeTrRel as the relation, in the same argument
        /// position where trRel goes there.
        /// </summary>
        [Serializable]
        internal sealed class SafeTrRelationStep : FSharpFunc<int, int>
        {
            public int inoutVarBdd;
            public int nxtAtomsBdd;
            public FSharpRef<FSharpMap<int, int>> now2nxt;
            public int safeTrRel;

            [DebuggerNonUserCode]
            internal SafeTrRelationStep(int inoutVarBdd, int nxtAtomsBdd, FSharpRef<FSharpMap<int, int>> now2nxt, int safeTrRel)
            {
                this.inoutVarBdd = inoutVarBdd;
                this.nxtAtomsBdd = nxtAtomsBdd;
                this.now2nxt = now2nxt;
                this.safeTrRel = safeTrRel;
            }

            public override int Invoke(int phi)
            {
                return Automata.ComputePreImage(inoutVarBdd, nxtAtomsBdd, safeTrRel, now2nxt, phi);
            }
        }

        /// <summary>
        /// Partially applies BDD.Apply with the operator and the left operand fixed, and Invoke
        /// supplies the right operand. Example: built with (oper, f), Invoke(g) returns Apply(oper,
        /// f, g).
        /// </summary>
        [Serializable]
        internal sealed class BddApplyWithFirstOperand : FSharpFunc<int, int>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public BDD.BinBoolOps oper;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int bddAdr1;

            [DebuggerNonUserCode]
            internal BddApplyWithFirstOperand(BDD.BinBoolOps oper, int bddAdr1)
            {
                this.oper = oper;
                this.bddAdr1 = bddAdr1;
            }

            public override int Invoke(int bddAdr2)
            {
                return BDD.Apply(oper, bddAdr1, bddAdr2);
            }
        }

        /// <summary>
        /// Same idea as BddApplyWithFirstOperand, with fairStates fixed as the left operand. Note
        /// that this constructor takes the operand first and the operator second, the opposite
        /// order to BddApplyWithFirstOperand.
        /// </summary>
        [Serializable]
        internal sealed class BddApplyWithFairStates : FSharpFunc<int, int>
        {
            public int fairStates;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public BDD.BinBoolOps oper;

            [DebuggerNonUserCode]
            internal BddApplyWithFairStates(int fairStates, BDD.BinBoolOps oper)
            {
                this.fairStates = fairStates;
                this.oper = oper;
            }

            public override int Invoke(int bddAdr2)
            {
                return BDD.Apply(oper, fairStates, bddAdr2);
            }
        }

        [Serializable]
        internal sealed partial class CubeBddPredicate : FSharpFunc<int, bool>
        {
            /// <summary>
            /// BDD address captured when the object is built, tested by this int-to-bool predicate.
            /// </summary>
            public int cubeBdd;

            [DebuggerNonUserCode]
            internal CubeBddPredicate(int cubeBdd)
            {
                this.cubeBdd = cubeBdd;
            }
        }

        /// <summary>
        /// Returns the set half of an (int, set) pair and discards the int.
        /// </summary>
        [Serializable]
        internal sealed class TupleSecondItemSelector : FSharpFunc<Tuple<int, FSharpSet<int>>, FSharpSet<int>>
        {
            [DebuggerNonUserCode]
            internal TupleSecondItemSelector()
            {
            }

            public override FSharpSet<int> Invoke(Tuple<int, FSharpSet<int>> tupledArg)
            {
                return tupledArg.Item2;
            }

            internal static readonly Automata.TupleSecondItemSelector Instance = new Automata.TupleSecondItemSelector();
        }

        /// <summary>
        /// Two-argument function derived from OptimizedClosures, so a caller can invoke it with
        /// both arguments at once instead of in two curried steps. Its (accumulator map, BDD
        /// address) shape matches the folder of an F# fold, and each step hands both to
        /// BddPathToAssignment.
        /// </summary>
        [Serializable]
        internal sealed class MapEntryRemover : OptimizedClosures.FSharpFunc<FSharpMap<BoolExpr, bool>, int, FSharpMap<BoolExpr, bool>>
        {
            [DebuggerNonUserCode]
            internal MapEntryRemover()
            {
            }

            public override FSharpMap<BoolExpr, bool> Invoke(FSharpMap<BoolExpr, bool> m, int bddAdr)
            {
                return Automata.BddPathToAssignment(m, bddAdr);
            }

            internal static readonly Automata.MapEntryRemover Instance = new Automata.MapEntryRemover();
        }

        /// <summary>
        /// Discards Item2 of the pair and applies func2 to the int Item1. Example: (7, {1,2})
        /// becomes func2(7).
        /// </summary>
        [Serializable]
        internal sealed class TupleToBddMapLookup : FSharpFunc<Tuple<int, FSharpSet<int>>, FSharpMap<BoolExpr, bool>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpMap<BoolExpr, bool>> func2;

            [DebuggerNonUserCode]
            internal TupleToBddMapLookup(FSharpFunc<int, FSharpMap<BoolExpr, bool>> func2)
            {
                this.func2 = func2;
            }

            public override FSharpMap<BoolExpr, bool> Invoke(Tuple<int, FSharpSet<int>> x)
            {
                return func2.Invoke(x.Item1);
            }
        }

        [Serializable]
        internal sealed partial class StringActionUnitForwarder : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// Function this forwarder passes strings to, kept out of debugger variable views.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunction;
        }
    }
}
