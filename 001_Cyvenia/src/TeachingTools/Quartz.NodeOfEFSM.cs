/*
 * Defines the node type of an extended finite state machine, together with small function objects
 * that build, index and print such machines. NodeOfEFSM is an immutable record whose equality,
 * hashing and ordering all walk its seven fields, with SCC index and label set deciding order
 * first. The closure classes are each applied to one element at a time: one hands guarded actions
 * to DisableDelayedGrdAct with fixed declarations and guard, one wraps statements in a local
 * declaration, one renames actions under a fixed start guard, and one turns (labels, statement)
 * pairs into node indices through a shared mutable map. EdgeWriter and the chain of curried
 * printer classes write one text line per transition edge.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Declarations;
using Cyvenia.Quartz.Statements;
using static Cyvenia.Systems.Aif;
using Action = Cyvenia.Core.Actions.Action;

namespace Cyvenia.TeachingTools
{
    public static partial class Quartz
    {

        /// <summary>
        /// A Node of the extended finite state machine.
        /// </summary>
        /// <param name="sccIndex">The strongly connected component (SCC) index of this node. This will be filled after the esm is derived.</param>
        /// <param name="labels">The set of labels corresponding to this node. After leaving this node we must stay in the same state only if we have
        /// taken a tick action on one of the labels in this set.</param>
        /// <param name="thisStmt">The corresponding Quartz statement.</param>
        /// <param name="rsdStmts">The resumption statements. Each resumption statement has a reaction condition and the Quartz statement to be
        /// selected after that reaction condition is true.</param>
        /// <param name="surfActs">The surface action. Each surface action has a reaction condition and a Quartz action.</param>
        /// <param name="transfer">Transfer functions of the local variables.</param>
        /// <param name="instantC">Condition to be checked instantaneously in order to decided whether we can remain in this state or whether we
        /// should make a transition.</param>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class NodeOfEFSM: IEquatable<NodeOfEFSM>, IStructuralEquatable, IComparable<NodeOfEFSM>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing field for sccIndex; being an int, it is the cheapest field, so ordering and
            /// both equality methods test it first.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int sccIndexValue;
            /// <summary>
            /// Backing field for labels; second key of the ordering after the SCC index.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<QName> labelSet;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Stmt stmtValue;
            /// <summary>
            /// Each pair holds a reaction condition and an int rather than a statement;
            /// StmtIndexLookup produces exactly such (value, int) pairs by finding the (labels,
            /// statement) key in a shared index map, so the int refers to a node index.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<Tuple<BoolExpr, int>> rsdStmtSet;
            /// <summary>
            /// Backing field for surfActs; pairs of reaction condition and action, kept as a set so
            /// duplicates collapse and order follows the set's comparison.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<Tuple<BoolExpr, Action>> surfActSet;
            /// <summary>
            /// Backing field for transfer; one Transfer per local variable, keyed by its qualified
            /// name.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpMap<QName, Transfer> transferMap;
            /// <summary>
            /// Backing field for instantC; compared last in equality and hashed first.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolExpr instantGuard;

            /// <summary>
            /// The number in CompilationMapping gives the field's position in the record, which F#
            /// reflection and the %+A printer use to list fields in order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int sccIndex
            {
                [DebuggerNonUserCode]
                get
                {
                    return sccIndexValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpSet<QName> labels
            {
                [DebuggerNonUserCode]
                get
                {
                    return labelSet;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Stmt thisStmt
            {
                [DebuggerNonUserCode]
                get
                {
                    return stmtValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpSet<Tuple<BoolExpr, int>> rsdStmts
            {
                [DebuggerNonUserCode]
                get
                {
                    return rsdStmtSet;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public FSharpSet<Tuple<BoolExpr, Action>> surfActs
            {
                [DebuggerNonUserCode]
                get
                {
                    return surfActSet;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpMap<QName, Transfer> transfer
            {
                [DebuggerNonUserCode]
                get
                {
                    return transferMap;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public BoolExpr instantC
            {
                [DebuggerNonUserCode]
                get
                {
                    return instantGuard;
                }
            }

            /// <summary>
            /// Stores each argument as given; no argument is checked for null, and the sets and map
            /// are kept as the very objects passed in.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeOfEFSM))]
            public NodeOfEFSM(int sccIndex, FSharpSet<QName> labels, Stmt thisStmt, FSharpSet<Tuple<BoolExpr, int>> rsdStmts, FSharpSet<Tuple<BoolExpr, Action>> surfActs, FSharpMap<QName, Transfer> transfer, BoolExpr instantC)
            {
                this.sccIndexValue = sccIndex;
                this.labelSet = labels;
                this.stmtValue = thisStmt;
                this.rsdStmtSet = rsdStmts;
                this.surfActSet = surfActs;
                this.transferMap = transfer;
                this.instantGuard = instantC;
            }

            /// <summary>
            /// Formats with the F# %+A specifier, which prints every record field by name, so the
            /// output can be large for nodes with big statements.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NodeOfEFSM, string>>(new PrintfFormat<FSharpFunc<NodeOfEFSM, string>, Unit, string, string, NodeOfEFSM>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders nodes by SCC index, then by label set, and only on a tie in both hands the
            /// remaining fields to CompareNodeOfEFSM; a null argument sorts below any node.
            /// </summary>
            public int CompareTo(NodeOfEFSM obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int result;
                        IComparer genericComparer = LanguagePrimitives.GenericComparer;
                        int num = this.sccIndexValue;
                        int num2 = obj.sccIndexValue;
                        // Yields -1, 0 or 1 without subtraction, so large indices cannot overflow:
                        // for 2 versus 5 it gives 0 - 1 = -1, for 5 versus 2 it gives 1 - 0 = 1.
                        result = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
                        if (result < 0)
                        {
                            return result;
                        }
                        if (result > 0)
                        {
                            return result;
                        }
                        // Label sets are compared with the F# generic comparer, which for sets
                        // compares their elements in sorted order.
                        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<QName>>(LanguagePrimitives.GenericComparer, this.labelSet, obj.labelSet);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        // Only when SCC index and labels are both equal does ordering fall through
                        // to the remaining fields, compared by CompareNodeOfEFSM.
                        return Quartz.CompareNodeOfEFSM(this, obj, null);
                    }
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for any object that is not a NodeOfEFSM; a null
            /// argument casts to null and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((NodeOfEFSM)obj);
            }

            /// <summary>
            /// Same ordering as CompareTo(NodeOfEFSM), but the supplied comparer is used for the
            /// label sets and passed on for the remaining fields, so a caller's structural comparer
            /// reaches nested values.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                NodeOfEFSM b = (NodeOfEFSM)obj;

                if (this != null)
                {
                    if ((NodeOfEFSM)obj != null)
                    {
                        int result;
                        int num = this.sccIndexValue;
                        int num2 = b.sccIndexValue;
                        result = (num > num2 ? 1 : 0) - (num < num2 ? 1 : 0);
                        if (result < 0)
                        {
                            return result;
                        }
                        if (result > 0)
                        {
                            return result;
                        }
                        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<QName>>(comp, this.labelSet, b.labelSet);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        // The remaining fields are compared by CompareNodeOfEFSMWith, which also receives the
                        // supplied comparer.
                        return Quartz.CompareNodeOfEFSMWith(comp, this, b, null);
                    }
                    return 1;
                }
                if ((NodeOfEFSM)obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// Folds the fields into one hash in reverse declaration order, starting from
            /// instantGuard and ending with sccIndex; each step adds the field hash and shifted
            /// copies of the running value to a fixed constant, with int arithmetic wrapping on
            /// overflow.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // With num still 0 both shifts contribute nothing, so the first value is just
                    // the constant plus the guard's hash.
                    num = -1640531527 + (this.instantGuard.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<QName, Transfer>>(comp, this.transferMap) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Tuple<BoolExpr, Action>>>(comp, this.surfActSet) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Tuple<BoolExpr, int>>>(comp, this.rsdStmtSet) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (this.stmtValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<QName>>(comp, this.labelSet) + ((num << 6) + (num >> 2)));
                    // The SCC index is mixed in as its own value instead of a computed hash; for
                    // index 4 the step adds 4 plus the shifted running value.
                    num = -1640531527 + (this.sccIndexValue + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            /// <summary>
            /// Uses the F# generic equality comparer so that hashing matches the structural
            /// equality of the Equals overloads.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares field by field in declaration order and returns false at the first
            /// mismatch, so costly statement and set comparisons run only when the SCC index and
            /// labels already agree.
            /// </summary>
            public bool Equals(NodeOfEFSM obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this.sccIndexValue == obj.sccIndexValue)
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<QName>>(comp, this.labelSet, obj.labelSet))
                            {
                                Stmt a = this.stmtValue;
                                Stmt b = obj.stmtValue;
                                if (a.Equals(b, comp))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Tuple<BoolExpr, int>>>(comp, this.rsdStmtSet, obj.rsdStmtSet))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Tuple<BoolExpr, Action>>>(comp, this.surfActSet, obj.surfActSet))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<QName, Transfer>>(comp, this.transferMap, obj.transferMap))
                                            {
                                                BoolExpr c = this.instantGuard;
                                                BoolExpr d = obj.instantGuard;
                                                return c.Equals(d, comp);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Any argument that is not a NodeOfEFSM, null included, yields false rather than an
            /// exception.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                NodeOfEFSM a = obj as NodeOfEFSM;
                if (a != null)
                {
                    return this.Equals(a, comp);
                }
                return false;
            }

            /// <summary>
            /// Uses F# ER equality, which treats NaN as equal to itself, unlike the comparer-based
            /// overload above when given the PER comparer.
            /// </summary>
            public bool Equals(NodeOfEFSM obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (this.sccIndexValue == obj.sccIndexValue)
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<QName>>(this.labelSet, obj.labelSet))
                            {
                                if (this.stmtValue.Equals(obj.stmtValue))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<Tuple<BoolExpr, int>>>(this.rsdStmtSet, obj.rsdStmtSet))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<Tuple<BoolExpr, Action>>>(this.surfActSet, obj.surfActSet))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<QName, Transfer>>(this.transferMap, obj.transferMap))
                                            {
                                                return this.instantGuard.Equals(obj.instantGuard);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Unlike CompareTo(object), a foreign or null argument returns false instead of
            /// throwing.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                NodeOfEFSM a = obj as NodeOfEFSM;
                if (a != null)
                {
                    return this.Equals(a);
                }
                return false;
            }
        }

        /// <summary>
        /// Applied to each guarded action, passing it together with the captured declarations and
        /// guard to DisableDelayedGrdAct, instantiated at Decl.
        /// </summary>
        [Serializable]
        internal sealed class DisableDelayedGrdActClosure : FSharpFunc<Tuple<BoolExpr, Action>, Tuple<BoolExpr, Action>>
        {
			/// <summary>
			/// Declaration list shared by every invocation of this closure.
			/// </summary>
			public FSharpList<Tuple<QName, Decl>> Decls;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public BoolExpr Guard;
            [DebuggerNonUserCode]
            internal DisableDelayedGrdActClosure(FSharpList<Tuple<QName, Decl>> xdcl, BoolExpr psi)
            {
                this.Decls = xdcl;
                this.Guard = psi;
            }
            /// <summary>
            /// Splits the incoming pair so that guard and action are passed as separate arguments.
            /// </summary>
            public override Tuple<BoolExpr, Action> Invoke(Tuple<BoolExpr, Action> tupledArg)
            {
                BoolExpr a = tupledArg.Item1;
                Action b = tupledArg.Item2;
                return Quartz.DisableDelayedGrdAct<Decl>(this.Decls, this.Guard, a, b);
            }
        }
        /// <summary>
        /// Maps a triple to one whose first two items are unchanged and whose statement is wrapped
        /// in a local declaration of the captured list; every wrapped statement shares the same
        /// list.
        /// </summary>
        [Serializable]
        internal sealed class LocalDeclWrapper<a, b>: FSharpFunc<Tuple<a, b, Stmt>, Tuple<a, b, Stmt>>
        {
            public FSharpList<Tuple<QName, Decl>> Decls;
            [DebuggerNonUserCode]
            internal LocalDeclWrapper(FSharpList<Tuple<QName, Decl>> xdcl)
            {
                this.Decls = xdcl;
            }

            public override Tuple<a, b, Stmt> Invoke(Tuple<a, b, Stmt> tupledArg)
            {
                a item = tupledArg.Item1;
                b item2 = tupledArg.Item2;
                Stmt item3 = tupledArg.Item3;
                // NewLocDec takes the declarations and the inner statement as one tuple, so a
                // fresh tuple is built for each triple.
                return new Tuple<a, b, Stmt>(item, item2, Stmt.NewLocDec(new Tuple<FSharpList<Tuple<QName, Decl>>, Stmt>(this.Decls, item3)));
            }
        }
        /// <summary>
        /// Turns an action into a guarded action: the action is renamed with the captured map, and
        /// the guard is always the captured StartGuard.
        /// </summary>
        [Serializable]
        internal sealed class RenameActClosure : FSharpFunc<Action, Tuple<BoolExpr, Action>>
        {
			public FSharpMap<QName, Expr> Renaming;
            public BoolExpr StartGuard;
            [DebuggerNonUserCode]
            internal RenameActClosure(FSharpMap<QName, Expr> rho, BoolExpr strt1)
            {
                this.Renaming = rho;
                this.StartGuard = strt1;
            }

            public override Tuple<BoolExpr, Action> Invoke(Action act)
            {
                // The same StartGuard object is paired with every renamed action this closure
                // produces.
                return new Tuple<BoolExpr, Action>(StartGuard, Quartz.RenameAct(Renaming, act));
            }
        }

        /// <summary>
        /// Replaces the (labels, statement) part of a triple with its node index, keeping the first
        /// item unchanged.
        /// </summary>
        [Serializable]
        internal sealed class StmtIndexLookup<a> : FSharpFunc<Tuple<a, FSharpSet<QName>, Stmt>, Tuple<a, int>>
        {
            /// <summary>
            /// Held through an F# reference cell, so each lookup reads the map as it is when Invoke
            /// runs, not as it was when the closure was built.
            /// </summary>
            public FSharpRef<FSharpMap<Tuple<FSharpSet<QName>, Stmt>, int>> stmt2index;
            [DebuggerNonUserCode]
            internal StmtIndexLookup(FSharpRef<FSharpMap<Tuple<FSharpSet<QName>, Stmt>, int>> stmt2index)
            {
                this.stmt2index = stmt2index;
            }

            public override Tuple<a, int> Invoke(Tuple<a, FSharpSet<QName>, Stmt> tupledArg)
            {
                a item = tupledArg.Item1;
                FSharpSet<QName> item2 = tupledArg.Item2;
                Stmt item3 = tupledArg.Item3;
                // MapModule.Find throws KeyNotFoundException when the (labels, statement) key is
                // absent; because labels are part of the key, one statement under two label sets
                // gets two different indices.
                return new Tuple<a, int>(item, MapModule.Find<Tuple<FSharpSet<QName>, Stmt>, int>(new Tuple<FSharpSet<QName>, Stmt>(item2, item3), stmt2index.contents));
            }
        }
        /// <summary>
        /// Last stage of the curried printer chain: receives the final string argument and forwards
        /// it to the wrapped printer, which performs the write.
        /// </summary>
        [Serializable]
        internal sealed class StringSinkFunc : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerPrinter;
            [DebuggerNonUserCode]
            internal StringSinkFunc(FSharpFunc<string, Unit> clo5)
            {
                this.InnerPrinter = clo5;
            }
            public override Unit Invoke(string arg50)
            {
                return this.InnerPrinter.Invoke(arg50);
            }
        }
        /// <summary>
        /// Takes the first string argument, the edge style, and returns a StringSinkFunc that waits
        /// for the label.
        /// </summary>
        [Serializable]
        internal sealed class TwoStringPrinter : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, FSharpFunc<string, Unit>> InnerPairPrinter;
            [DebuggerNonUserCode]
            internal TwoStringPrinter(FSharpFunc<string, FSharpFunc<string, Unit>> clo4)
            {
                this.InnerPairPrinter = clo4;
            }
            public override FSharpFunc<string, Unit> Invoke(string arg40)
            {
                FSharpFunc<string, Unit> arg = this.InnerPairPrinter.Invoke(arg40);
                return new Quartz.StringSinkFunc(arg);
            }
        }
        /// <summary>
        /// Takes the target index and returns a TwoStringPrinter for the two remaining string
        /// arguments.
        /// </summary>
        [Serializable]
        internal sealed class IntTwoStringPrinter : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> InnerIntPrinter;
            [DebuggerNonUserCode]
            internal IntTwoStringPrinter(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> clo3)
            {
                this.InnerIntPrinter = clo3;
            }
            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int arg30)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> arg = this.InnerIntPrinter.Invoke(arg30);
                return new Quartz.TwoStringPrinter(arg);
            }
        }
        /// <summary>
        /// Entry of the printer chain: its four curried arguments feed the format's two %d and two
        /// %s holes in order.
        /// </summary>
        [Serializable]
        internal sealed class IntPairStringPrinter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> InnerIntPairPrinter;
            [DebuggerNonUserCode]
            internal IntPairStringPrinter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> clo2)
            {
                this.InnerIntPairPrinter = clo2;
            }
            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(int arg20)
            {
                FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> arg = this.InnerIntPairPrinter.Invoke(arg20);
                return new Quartz.IntTwoStringPrinter(arg);
            }
        }
        /// <summary>
        /// Writes one edge line for each (label, target index) pair it is applied to, all starting
        /// from the captured source index and drawn with the captured style.
        /// </summary>
        [Serializable]
        internal sealed class EdgeWriter<a>: FSharpFunc<Tuple<a, int>, Unit>
        {
            public TextWriter ostr;
            public string edgeStyle;
            /// <summary>
            /// Source node index; printed as the S_ number on the left of the arrow.
            /// </summary>
            public int Index;
            [DebuggerNonUserCode]
            internal EdgeWriter(TextWriter ostr, string edgeStyle, int i)
            {
                this.ostr = ostr;
                this.edgeStyle = edgeStyle;
                this.Index = i;
            }

            public override Unit Invoke(Tuple<a, int> tupledArg)
            {
                a item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
				// A new printer is built on every call; it writes to ostr only once all four
				// arguments are supplied.
				FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> arg = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>(this.ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>, TextWriter, Unit, Unit, Tuple<int, int, string, string>>("  S_%d -> S_%d [%s,label=\"%s\"]\n"));
                Quartz.IntPairStringPrinter clo = new Quartz.IntPairStringPrinter(arg);
                int arg2 = this.Index;
                int arg3 = item2;
                string arg4 = this.edgeStyle;
                object arg5 = item;
                string arg6;
                // IFormattable labels are formatted with the invariant culture, so numeric labels
                // print the same in every locale; a null label or a null ToString result becomes
                // the empty string.
                if (arg5 is IFormattable)
                {
                    arg6 = ((IFormattable)arg5).ToString(null, CultureInfo.InvariantCulture) ?? "";
                }
                else if (arg5 == null)
                {
                    arg6 = "";
                }
                else
                {
                    arg6 = item.ToString() ?? "";
                }
                // InvokeFast applies all four arguments at once; with Index 3, target 7, style
                // "color=red" and label "a" it writes `  S_3 -> S_7 [color=red,label="a"]`
                // followed by a newline.
                return FSharpFunc<int, int>.InvokeFast<string, string, Unit>(clo, arg2, arg3, arg4, arg6);
            }
        }
    }
}
