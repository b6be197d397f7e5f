/*
 * Supplies the small F# function objects that the UtyStmts type checker hands to list, filter and
 * printing combinators. One object dispatches a flow-statement action to the matching assignment
 * or conditional-action check. Others read actions, written names or declarations out of a
 * TypeInfo, or combine the TypeInfos of child statements while carrying the statement's
 * LineNumber. The rest filter or rewrite (name, Decl) pairs, or print labelled blocks through a
 * string sink supplied at call time. BoundNatConstTypeCheck changes the shared CurrentRho and
 * QNamePrefix cells around a nested check and then restores them, along with CurrentDecl.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using QName = Cyvenia.Core.Names.QName;
using Decl = Cyvenia.Core.Declarations.Decl;
using Flow = Cyvenia.Core.Declarations.Flow;
using Storage = Cyvenia.Core.Declarations.Storage;
using QType = Cyvenia.Core.Types.QType;

namespace Cyvenia.Quartz
{
    public static partial class UtyStmts
    {
        internal sealed partial class ActionTypeChecker : FSharpFunc<UtyAction, TypeInfo>
        {
            /// <summary>
            /// Chooses the check by the action's case. Flow and drive assignments go through
            /// TypeCheckAssign, each with its own target maker. Constrain and release go through
            /// TypeCheckCondAct. Any other action produces an error TypeInfo rather than an
            /// exception. LineNumber is passed unchanged to every check.
            /// </summary>
            public override TypeInfo Invoke(UtyAction act)
            {
                // Some of a triple of three true flags. The two assignment cases and the release
                // case use it, while constrain passes the triple it carries itself.
                FSharpOption<Tuple<bool, bool, bool>> allFlags =
                    FSharpOption<Tuple<bool, bool, bool>>.Some(new Tuple<bool, bool, bool>(true, true, true));

                if (act is UtyAction.UtyAssignFlw assignFlw)
                {
                    // Item1 and Item2 of the action are passed in order as the last two arguments.
                    // The drive case below differs from this one only in its target maker.
                    return TypeCheckAssign<int>(LineNumber, AssignFlowTarget.Make, allFlags, assignFlw.item.Item1, assignFlw.item.Item2);
                }
                if (act is UtyAction.UtyAssignDrv assignDrv)
                {
                    return TypeCheckAssign<int>(LineNumber, AssignDriveTarget.Make, allFlags, assignDrv.item.Item1, assignDrv.item.Item2);
                }
                // Unlike the other cases, the flags come from the action's own Item2, wrapped in
                // Some. Item1 and Item3 supply the remaining arguments.
                if (act is UtyAction.UtyConstrain constrain)
                {
                    return TypeCheckCondAct<int>(LineNumber, ConstrainTarget.Make, constrain.item.Item1,
                        FSharpOption<Tuple<bool, bool, bool>>.Some(constrain.item.Item2), constrain.item.Item3);
                }
                if (act is UtyAction.UtyRelease release)
                {
                    // MakeRelease is instantiated for the option-of-triple type, matching
                    // allFlags, which is passed beside it.
                    return TypeCheckCondAct<int>(LineNumber, MakeRelease<FSharpOption<Tuple<bool, bool, bool>>>(), release.item.Item1, allFlags, release.item.Item2);
                }
                // Fallback for every action case not matched above. It returns a wrong-type result
                // whose only message is StatementName followed by the fixed text.
                return MkWrongTypeInfo(FSharpList<string>.Cons(string.Concat(StatementName, " is inside a flow-statement"), FSharpList<string>.Empty));
            }
        }

        /// <summary>
        /// Converts a TypeInfo to its actions in core form. The single shared Instance is used
        /// instead of allocating a new object per call.
        /// </summary>
        [Serializable]
        internal sealed class ActionsExtractor : FSharpFunc<TypeInfo, FSharpList<Cyvenia.Core.Actions.Action>>
        {
            internal ActionsExtractor()
            {
            }

            public override FSharpList<Cyvenia.Core.Actions.Action> Invoke(TypeInfo tyS)
            {
                // The stored actions go through CoreActions before they are returned, unlike the name and
                // declaration extractors, which return their fields as they are.
                return CoreActions(tyS.actions);
            }

            internal static readonly ActionsExtractor Instance = new ActionsExtractor();
        }

        /// <summary>
        /// Returns the TypeInfo's written list of qualified names itself, with no filtering or
        /// reordering.
        /// </summary>
        [Serializable]
        internal sealed class NamesExtractor : FSharpFunc<TypeInfo, FSharpList<QName>>
        {
            internal NamesExtractor()
            {
            }

            public override FSharpList<QName> Invoke(TypeInfo tyS)
            {
                return tyS.written;
            }

            internal static readonly NamesExtractor Instance = new NamesExtractor();
        }

        /// <summary>
        /// Returns the TypeInfo's decls list of (name, declaration) pairs itself, unchanged.
        /// </summary>
        [Serializable]
        internal sealed class DeclarationsExtractor : FSharpFunc<TypeInfo, FSharpList<Tuple<QName, Decl>>>
        {
            internal DeclarationsExtractor()
            {
            }

            public override FSharpList<Tuple<QName, Decl>> Invoke(TypeInfo tyS)
            {
                return tyS.decls;
            }

            internal static readonly DeclarationsExtractor Instance = new DeclarationsExtractor();
        }

        /// <summary>
        /// Turns one fixed string into a printer step. Invoking it with a sink passes Text to that
        /// sink, so a literal line can sit in a list of printer steps, such as the Body of the
        /// labelled-block printers below.
        /// </summary>
        [Serializable]
        internal sealed class StringApplier : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public string Text;

            internal StringApplier(string text)
            {
                Text = text;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }

        /// <summary>
        /// Combines the child TypeInfos through MkTypedGenSequence, tagging the result with the
        /// LineNumber captured at construction. The list is passed on in its given order.
        /// </summary>
        [Serializable]
        internal sealed class SequenceTypeBuilder : FSharpFunc<FSharpList<TypeInfo>, TypeInfo>
        {
            public int LineNumber;

            internal SequenceTypeBuilder(int lineNumber)
            {
                LineNumber = lineNumber;
            }

            public override TypeInfo Invoke(FSharpList<TypeInfo> tySL)
            {
                return MkTypedGenSequence<int>(LineNumber, tySL);
            }
        }

        /// <summary>
        /// Same shape as the sequence builder, but combines the children through
        /// MkTypedGenSyncParOr.
        /// </summary>
        [Serializable]
        internal sealed class SyncParOrTypeBuilder : FSharpFunc<FSharpList<TypeInfo>, TypeInfo>
        {
            public int LineNumber;

            internal SyncParOrTypeBuilder(int lineNumber)
            {
                LineNumber = lineNumber;
            }

            public override TypeInfo Invoke(FSharpList<TypeInfo> tySL)
            {
                return MkTypedGenSyncParOr<int>(LineNumber, tySL);
            }
        }

        /// <summary>
        /// Same shape as the sequence builder, but combines the children through
        /// MkTypedGenSyncParAnd.
        /// </summary>
        [Serializable]
        internal sealed class SyncParAndTypeBuilder : FSharpFunc<FSharpList<TypeInfo>, TypeInfo>
        {
            public int LineNumber;

            internal SyncParAndTypeBuilder(int lineNumber)
            {
                LineNumber = lineNumber;
            }

            public override TypeInfo Invoke(FSharpList<TypeInfo> tySL)
            {
                return MkTypedGenSyncParAnd<int>(LineNumber, tySL);
            }
        }

        /// <summary>
        /// This class and AsyncParFlaggedTypeBuilder differ only in the boolean passed to
        /// MkTypedGenAsyncPar: false here, true there.
        /// </summary>
        [Serializable]
        internal sealed class AsyncParTypeBuilder : FSharpFunc<FSharpList<TypeInfo>, TypeInfo>
        {
            public int LineNumber;

            internal AsyncParTypeBuilder(int lineNumber)
            {
                LineNumber = lineNumber;
            }

            public override TypeInfo Invoke(FSharpList<TypeInfo> tySL)
            {
                return MkTypedGenAsyncPar<int>(LineNumber, false, tySL);
            }
        }

        /// <summary>
        /// Passes true as the flag to MkTypedGenAsyncPar, where AsyncParTypeBuilder passes false.
        /// </summary>
        [Serializable]
        internal sealed class AsyncParFlaggedTypeBuilder : FSharpFunc<FSharpList<TypeInfo>, TypeInfo>
        {
            public int LineNumber;

            internal AsyncParFlaggedTypeBuilder(int lineNumber)
            {
                LineNumber = lineNumber;
            }

            public override TypeInfo Invoke(FSharpList<TypeInfo> tySL)
            {
                return MkTypedGenAsyncPar<int>(LineNumber, true, tySL);
            }
        }

        /// <summary>
        /// This class and InterleaveFlaggedTypeBuilder differ only in the boolean passed to
        /// MkTypedGenInterleave: false here, true there.
        /// </summary>
        [Serializable]
        internal sealed class InterleaveTypeBuilder : FSharpFunc<FSharpList<TypeInfo>, TypeInfo>
        {
            public int LineNumber;

            internal InterleaveTypeBuilder(int lineNumber)
            {
                LineNumber = lineNumber;
            }

            public override TypeInfo Invoke(FSharpList<TypeInfo> tySL)
            {
                return MkTypedGenInterleave<int>(LineNumber, false, tySL);
            }
        }

        /// <summary>
        /// Passes true as the flag to MkTypedGenInterleave, where InterleaveTypeBuilder passes
        /// false.
        /// </summary>
        [Serializable]
        internal sealed class InterleaveFlaggedTypeBuilder : FSharpFunc<FSharpList<TypeInfo>, TypeInfo>
        {
            public int LineNumber;

            internal InterleaveFlaggedTypeBuilder(int lineNumber)
            {
                LineNumber = lineNumber;
            }

            public override TypeInfo Invoke(FSharpList<TypeInfo> tySL)
            {
                return MkTypedGenInterleave<int>(LineNumber, true, tySL);
            }
        }

        /// <summary>
        /// Combines the child TypeInfos through MkTypedGenChoice with the captured line number.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceTypeBuilder : FSharpFunc<FSharpList<TypeInfo>, TypeInfo>
        {
            public int LineNumber;

            internal ChoiceTypeBuilder(int lineNumber)
            {
                LineNumber = lineNumber;
            }

            public override TypeInfo Invoke(FSharpList<TypeInfo> tySL)
            {
                return MkTypedGenChoice<int>(LineNumber, tySL);
            }
        }

        /// <summary>
        /// Produces the same result as SequenceTypeBuilder: both call MkTypedGenSequence with the
        /// captured line number and the unchanged list.
        /// </summary>
        [Serializable]
        internal sealed class SequenceTypeBuilderAlt : FSharpFunc<FSharpList<TypeInfo>, TypeInfo>
        {
            public int LineNumber;

            internal SequenceTypeBuilderAlt(int lineNumber)
            {
                LineNumber = lineNumber;
            }

            public override TypeInfo Invoke(FSharpList<TypeInfo> tySL)
            {
                return MkTypedGenSequence<int>(LineNumber, tySL);
            }
        }

        /// <summary>
        /// Type-checks Statement with BoundName bound to one natural constant, which is given to
        /// Invoke as a bit list. The name and the statement are fixed at construction, so each call
        /// varies only the value.
        /// </summary>
        [Serializable]
        internal sealed class BoundNatConstTypeCheck : FSharpFunc<FSharpList<bool>, TypeInfo>
        {
            public QName BoundName;
            public UtyStmt Statement;

            internal BoundNatConstTypeCheck(QName boundName, UtyStmt statement)
            {
                BoundName = boundName;
                Statement = statement;
            }

            public override TypeInfo Invoke(FSharpList<bool> bl)
            {
                // All three shared cells are saved first. The nested check reads and may change
                // them, and this closure must leave them as it found them.
                FSharpMap<QName, UtyExprs.UtyExpr> savedRho = CurrentRho.contents;
                FSharpMap<QName, Decl> savedDecl = CurrentDecl.contents;
                FSharpList<int> savedPrefix = QNamePrefix.contents;
                // The decimal value of the bit list is pushed onto the head of the prefix. For
                // example, a list that BL2NatDecStr renders as "5" turns a saved prefix [2] into
                // [5; 2]. int.Parse throws if the text exceeds the int range.
                QNamePrefix.contents = FSharpList<int>.Cons(int.Parse(Cyvenia.Core.StaticEvaluation.BL2NatDecStr(bl)), savedPrefix);
                // The name is bound to an untyped natural-constant expression built from the same
                // bit list, not to the parsed int.
                UtyExprs.UtyExpr boundValue = UtyExprs.UtyExpr.NewUtyNatConst(bl);
                // Add on the immutable map returns a new map and leaves savedRho unchanged for the
                // restore below. Any earlier binding of BoundName is replaced only in the new map.
                CurrentRho.contents = savedRho.Add(BoundName, boundValue);
                // The nested check sees the extended environment and prefix. Declarations it
                // leaves in CurrentDecl are dropped by the restore that follows, so only the
                // returned TypeInfo carries its outcome.
                TypeInfo result = Uty2Stmt(Statement);
                // Each cell gets back the exact value saved before the call, so a later call
                // starts from the same prefix and environment.
                CurrentRho.contents = savedRho;
                CurrentDecl.contents = savedDecl;
                QNamePrefix.contents = savedPrefix;
                return result;
            }
        }

        /// <summary>
        /// Collects the names a proof goal contributes. An assert contributes none, and an assume
        /// contributes its item1 as a one-element list.
        /// </summary>
        [Serializable]
        internal sealed class AssumedGoalNames : FSharpFunc<UtyProofGoal, FSharpList<QName>>
        {
            internal AssumedGoalNames()
            {
            }

            public override FSharpList<QName> Invoke(UtyProofGoal proofGoal)
            {
                if (proofGoal is UtyProofGoal.UtySpecAssert)
                {
                    return FSharpList<QName>.Empty;
                }
                // Every goal that is not an assert is cast to an assume. A goal of any other case
                // would throw InvalidCastException here.
                UtyProofGoal.UtySpecAssume assume = (UtyProofGoal.UtySpecAssume)proofGoal;
                return FSharpList<QName>.Cons(assume.item1, FSharpList<QName>.Empty);
            }

            internal static readonly AssumedGoalNames Instance = new AssumedGoalNames();
        }

        [Serializable]
        internal sealed partial class QNameStringifier : FSharpFunc<QName, string>
        {
            internal QNameStringifier()
            {
            }

            internal static readonly QNameStringifier Instance = new QNameStringifier();
        }

        [Serializable]
        internal sealed partial class QNameDisplayer : FSharpFunc<QName, string>
        {
            internal QNameDisplayer()
            {
            }

            internal static readonly QNameDisplayer Instance = new QNameDisplayer();
        }

        /// <summary>
        /// Converts any value to text with its own ToString. One Instance exists for each type
        /// argument T, since static fields of a generic class are separate per closed type.
        /// </summary>
        [Serializable]
        internal sealed class ObjectStringifier<T> : FSharpFunc<T, string>
        {
            internal ObjectStringifier()
            {
            }

            public override string Invoke(T qn)
            {
                return qn.ToString();
            }

            internal static readonly ObjectStringifier<T> Instance = new ObjectStringifier<T>();
        }

        /// <summary>
        /// Returns true when the declaration's type fails QTypeOkay, so filtering with it keeps
        /// only the pairs whose type is not okay. The name half is ignored.
        /// </summary>
        [Serializable]
        internal sealed class UntypedDeclFilter<T> : FSharpFunc<Tuple<T, Decl>, bool>
        {
            internal UntypedDeclFilter()
            {
            }

            public override bool Invoke(Tuple<T, Decl> tupledArg)
            {
                Decl decl = tupledArg.Item2;
                return !Cyvenia.Core.Types.QTypeOkay(decl.type);
            }

            internal static readonly UntypedDeclFilter<T> Instance = new UntypedDeclFilter<T>();
        }

        [Serializable]
        internal sealed partial class TupleKeyLabeler<T> : FSharpFunc<Tuple<T, Decl>, string>
        {
            internal TupleKeyLabeler()
            {
            }

            internal static readonly TupleKeyLabeler<T> Instance = new TupleKeyLabeler<T>();
        }

        /// <summary>
        /// Returns true only when the declaration's flow equals Flow.InOut under F# generic
        /// equality. The name plays no part.
        /// </summary>
        [Serializable]
        internal sealed class InOutFlowFilter : FSharpFunc<Tuple<QName, Decl>, bool>
        {
            internal InOutFlowFilter()
            {
            }

            public override bool Invoke(Tuple<QName, Decl> tupledArg)
            {
                Decl decl = tupledArg.Item2;
                return decl.flow.Equals(Flow.InOut, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly InOutFlowFilter Instance = new InOutFlowFilter();
        }

        /// <summary>
        /// Rebuilds a pair with its flow forced to Flow.LocVar, whatever it was before. The name,
        /// storage and type are kept, and a new Decl is created rather than the old one being
        /// altered.
        /// </summary>
        [Serializable]
        internal sealed class LocalVarDeclMapper<T> : FSharpFunc<Tuple<T, Decl>, Tuple<T, Decl>>
        {
            internal LocalVarDeclMapper()
            {
            }

            public override Tuple<T, Decl> Invoke(Tuple<T, Decl> tupledArg)
            {
                T name = tupledArg.Item1;
                Decl decl = tupledArg.Item2;
                return new Tuple<T, Decl>(name, new Decl(Flow.LocVar, decl.storage, decl.type));
            }

            internal static readonly LocalVarDeclMapper<T> Instance = new LocalVarDeclMapper<T>();
        }

        /// <summary>
        /// Printer step for a failed observer check. It prints Body under a fixed heading through
        /// the sink given at call time.
        /// </summary>
        [Serializable]
        internal sealed class ObserverFailurePrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Body;

            internal ObserverFailurePrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> body)
            {
                Body = body;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Cyvenia.Core.Printer.PrnLabelledBlock("type-checking of observer statement failed", Body, strFn);
                // F# represents unit as null, so null is the unit result here.
                return null;
            }
        }

        [Serializable]
        internal sealed partial class BoolExprFormatter : FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, string>
        {
            internal BoolExprFormatter()
            {
            }

            internal static readonly BoolExprFormatter Instance = new BoolExprFormatter();
        }

        /// <summary>
        /// Accepts a pair when its declaration's flow tag lies between 3 and 6 inclusive, so tags 2
        /// and 7 are rejected. Tag is the case index of the Flow union, so this test depends on the
        /// order of its cases.
        /// </summary>
        [Serializable]
        internal sealed class OutputFlowFilter<T> : FSharpFunc<Tuple<T, Decl>, bool>
        {
            internal OutputFlowFilter()
            {
            }

            public override bool Invoke(Tuple<T, Decl> tupledArg)
            {
                int flowTag = tupledArg.Item2.flow.Tag;
                return flowTag >= 3 && flowTag <= 6;
            }

            internal static readonly OutputFlowFilter<T> Instance = new OutputFlowFilter<T>();
        }

        /// <summary>
        /// Maps any name to a Boolean event label with flow Label, storage Event and type Qbool.
        /// Nothing of the input except the name is kept.
        /// </summary>
        [Serializable]
        internal sealed class EventLabelDeclMapper<T> : FSharpFunc<T, Tuple<T, Decl>>
        {
            internal EventLabelDeclMapper()
            {
            }

            public override Tuple<T, Decl> Invoke(T xn)
            {
                return new Tuple<T, Decl>(xn, new Decl(Flow.Label, Storage.Event, QType.Qbool));
            }

            internal static readonly EventLabelDeclMapper<T> Instance = new EventLabelDeclMapper<T>();
        }

        /// <summary>
        /// Returns the name half of a (name, declaration) pair and ignores the declaration.
        /// </summary>
        [Serializable]
        internal sealed class DeclKeySelector : FSharpFunc<Tuple<QName, Decl>, QName>
        {
            internal DeclKeySelector()
            {
            }

            public override QName Invoke(Tuple<QName, Decl> tupledArg)
            {
                return tupledArg.Item1;
            }

            internal static readonly DeclKeySelector Instance = new DeclKeySelector();
        }

        /// <summary>
        /// Generic in the name type, so one shared Instance exists for each T. The flow rewrite
        /// below leaves every other part of the pair as it was.
        /// </summary>
        [Serializable]
        internal sealed class FlowNormalizer<T> : FSharpFunc<Tuple<T, Decl>, Tuple<T, Decl>>
        {
            internal FlowNormalizer()
            {
            }

            public override Tuple<T, Decl> Invoke(Tuple<T, Decl> tupledArg)
            {
                T name = tupledArg.Item1;
                Decl decl = tupledArg.Item2;
                QType type = decl.type;
                Storage storage = decl.storage;
                Flow flow = decl.flow;
                // Keeps the name, storage and type unchanged and replaces only the flow with LabelToLocVar
                // of the old flow.
                return new Tuple<T, Decl>(name, new Decl(LabelToLocVar(flow), storage, type));
            }

            internal static readonly FlowNormalizer<T> Instance = new FlowNormalizer<T>();
        }

        /// <summary>
        /// Holds a heading and body lines chosen at construction and prints them as one labelled
        /// block when invoked. Building a block is thus kept apart from choosing the sink it goes
        /// to.
        /// </summary>
        [Serializable]
        internal sealed class LabelledBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public string Header;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Body;

            internal LabelledBlockPrinter(string header, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> body)
            {
                Header = header;
                Body = body;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Cyvenia.Core.Printer.PrnLabelledBlock(Header, Body, strFn);
                return null;
            }
        }

        /// <summary>
        /// Applies the same test as OutputFlowFilter: the flow tag must be from 3 to 6 inclusive,
        /// and the name is ignored.
        /// </summary>
        [Serializable]
        internal sealed class SharedFlowFilter<T> : FSharpFunc<Tuple<T, Decl>, bool>
        {
            internal SharedFlowFilter()
            {
            }

            public override bool Invoke(Tuple<T, Decl> tupledArg)
            {
                int flowTag = tupledArg.Item2.flow.Tag;
                return flowTag >= 3 && flowTag <= 6;
            }

            internal static readonly SharedFlowFilter<T> Instance = new SharedFlowFilter<T>();
        }

        /// <summary>
        /// Builds the same Label, Event, Qbool declaration as EventLabelDeclMapper for any name it
        /// is given.
        /// </summary>
        [Serializable]
        internal sealed class EventDeclMapper<T> : FSharpFunc<T, Tuple<T, Decl>>
        {
            internal EventDeclMapper()
            {
            }

            public override Tuple<T, Decl> Invoke(T xn)
            {
                return new Tuple<T, Decl>(xn, new Decl(Flow.Label, Storage.Event, QType.Qbool));
            }

            internal static readonly EventDeclMapper<T> Instance = new EventDeclMapper<T>();
        }

        /// <summary>
        /// Gives the same result as LocalVarDeclMapper: flow becomes Flow.LocVar, while the name,
        /// storage and type are kept.
        /// </summary>
        [Serializable]
        internal sealed class LocalVarDeclKeeper<T> : FSharpFunc<Tuple<T, Decl>, Tuple<T, Decl>>
        {
            internal LocalVarDeclKeeper()
            {
            }

            public override Tuple<T, Decl> Invoke(Tuple<T, Decl> tupledArg)
            {
                T name = tupledArg.Item1;
                Decl decl = tupledArg.Item2;
                return new Tuple<T, Decl>(name, new Decl(Flow.LocVar, decl.storage, decl.type));
            }

            internal static readonly LocalVarDeclKeeper<T> Instance = new LocalVarDeclKeeper<T>();
        }

        /// <summary>
        /// Returns the name half of a (name, declaration) pair, as DeclKeySelector does.
        /// </summary>
        [Serializable]
        internal sealed class KeySelector : FSharpFunc<Tuple<QName, Decl>, QName>
        {
            internal KeySelector()
            {
            }

            public override QName Invoke(Tuple<QName, Decl> tupledArg)
            {
                return tupledArg.Item1;
            }

            internal static readonly KeySelector Instance = new KeySelector();
        }

        [Serializable]
        internal sealed partial class LabelledBlockHolder : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Header and Body are the heading text and printer steps of a labelled block, the same
            /// pair that LabelledBlockPrinter takes.
            /// </summary>
            public string Header;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Body;
        }
    }
}
