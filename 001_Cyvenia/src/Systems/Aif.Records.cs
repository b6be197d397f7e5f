using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Types;
using static Cyvenia.Core.Declarations;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Abbreviations;
using Action = Cyvenia.Core.Actions.Action;
using PrnFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;

namespace Cyvenia.Systems
{
    /// <summary>
    /// The AIF data model (Cyvenia.Systems.Aif): the records that the Quartz compiler produces and
    /// the printers read. Records compare and hash structurally, field by field in declaration
    /// order, as F# records do.
    /// </summary>
    public static partial class Aif
    {
        internal static int CompareFields(IComparer comp, object[] a, object[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<object>(comp, a[i], b[i]);
                if (c != 0) return c;
            }
            return 0;
        }

        internal static bool EqualFields(IEqualityComparer comp, object[] a, object[] b)
        {
            for (int i = 0; i < a.Length; i++)
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, a[i], b[i])) return false;
            return true;
        }

        internal static int HashFields(IEqualityComparer comp, object[] a)
        {
            int num = 0;
            for (int i = a.Length - 1; i >= 0; i--)
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, a[i]) + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Base of the AIF records: structural equality, hashing and order over Fields().
        /// </summary>
        [Serializable]
        public abstract class AifRecord<T> : IEquatable<T>, IStructuralEquatable, IComparable<T>, IComparable, IStructuralComparable where T : AifRecord<T>
        {
            internal abstract object[] Fields();
            public int CompareTo(T obj) => obj == null ? 1 : CompareFields(LanguagePrimitives.GenericComparer, Fields(), obj.Fields());
            public int CompareTo(object obj) => CompareTo((T)obj);
            public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : CompareFields(comp, Fields(), ((T)obj).Fields());
            public int GetHashCode(IEqualityComparer comp) => HashFields(comp, Fields());
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            public bool Equals(object obj, IEqualityComparer comp) => obj is T other && EqualFields(comp, Fields(), other.Fields());
            public bool Equals(T obj) => obj != null && EqualFields(LanguagePrimitives.GenericEqualityERComparer, Fields(), obj.Fields());
            public sealed override bool Equals(object obj) => Equals(obj as T);
        }

        /// <summary>
        /// The control context of a compiled module: the names of its start, prompt, abort, suspend
        /// and strong-abort flags, its instant, instant-done and termination conditions, and the
        /// surface calls of the step and done parts and the depth calls of its module calls.
        /// </summary>
        [Serializable]
        public sealed class CompileContext : AifRecord<CompileContext>
        {
            public QName StartName, PromptName, AbortName, SuspendName, StrongAbortName;
            public BoolExpr InstantCondition, InstantDoneCondition, TerminateCondition;
            public FSharpList<SurfaceCall> SurfaceCallsStepList, SurfaceCallsDoneList;
            public FSharpList<DepthCall> DepthCallsList;
            public CompileContext(QName strt, QName prmt, QName abrt, QName susp, QName strg, BoolExpr inst, BoolExpr insd, BoolExpr term, FSharpList<SurfaceCall> srfcS, FSharpList<SurfaceCall> srfcD, FSharpList<DepthCall> dpthC)
            {
                StartName = strt; PromptName = prmt; AbortName = abrt; SuspendName = susp; StrongAbortName = strg;
                InstantCondition = inst; InstantDoneCondition = insd; TerminateCondition = term;
                SurfaceCallsStepList = srfcS; SurfaceCallsDoneList = srfcD; DepthCallsList = dpthC;
            }
            internal override object[] Fields() => new object[] { StartName, PromptName, AbortName, SuspendName, StrongAbortName, InstantCondition, InstantDoneCondition, TerminateCondition, SurfaceCallsStepList, SurfaceCallsDoneList, DepthCallsList };
        }

        /// <summary>
        /// The surface of a module call: callee and instance names, its start and prompt
        /// conditions, the name of its instant flag and the optional (value, presence) arguments.
        /// </summary>
        [Serializable]
        public sealed class SurfaceCall : AifRecord<SurfaceCall>
        {
            internal QName SurfaceName, ClockName, InsideName;
            internal BoolExpr StartCondition, PromptCondition;
            internal FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> Arguments;
            public QName nameM => SurfaceName;
            public QName nameI => ClockName;
            public BoolExpr strt => StartCondition;
            public BoolExpr prmt => PromptCondition;
            public QName inst => InsideName;
            public FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> args => Arguments;
            public SurfaceCall(QName nameM, QName nameI, BoolExpr strt, BoolExpr prmt, QName inst, FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> args)
            {
                SurfaceName = nameM; ClockName = nameI; StartCondition = strt; PromptCondition = prmt; InsideName = inst; Arguments = args;
            }
            internal override object[] Fields() => new object[] { SurfaceName, ClockName, StartCondition, PromptCondition, InsideName, Arguments };

            /// <summary>
            /// Text form: a "surface call" block with the header "instance : callee", the
            /// arguments, then the strt, prmt and inst lines.
            /// </summary>
            public PrnFn printer
            {
                get
                {
                    PrnFn header = new NamedHeaderPrinter(ListModule.OfArray(new PrnFn[] { ClockName.pprinter.Invoke(1000), SeparatorPrinter.Instance, SurfaceName.pprinter.Invoke(1000) }));
                    PrnFn argumentsBlock = new BlockPrinter(Printer.PrnMap<FSharpOption<Tuple<Expr, BoolExpr>>, PrnFn>(ArgumentPrinter.Instance, Arguments));
                    PrnFn startLabel = FSharpFunc<FSharpFunc<string, Unit>, Unit>.FromConverter(strFn => strFn.Invoke("strt : "));
                    PrnFn startLine = new IndentedListWriter(ListModule.OfArray(new PrnFn[] { startLabel, StartCondition.pprinter.Invoke(1000) }));
                    PrnFn promptLine = new IndentedBodyWriter(ListModule.OfArray(new PrnFn[] { ParamLabelWriter.Instance, PromptCondition.pprinter.Invoke(1000) }));
                    PrnFn instLine = new IndentedSequenceWriter(ListModule.OfArray(new PrnFn[] { InstanceLabelWriter.Instance, InsideName.pprinter.Invoke(1000) }));
                    return new SurfaceCallWriter(ListModule.OfArray(new PrnFn[] { header, argumentsBlock, startLine, promptLine, instLine }));
                }
            }
            public override string ToString() => Printer.Prn2Str(printer);
        }

        /// <summary>
        /// The value that a variable (lhs) takes when it is not assigned in a step (value).
        /// </summary>
        [Serializable]
        public sealed class AbsReaction : AifRecord<AbsReaction>
        {
            public LhsExpr lhs;
            public Expr value;
            public AbsReaction(LhsExpr lhs, Expr value) { this.lhs = lhs; this.value = value; }
            internal override object[] Fields() => new object[] { lhs, value };
        }

        /// <summary>
        /// A data transfer of a local variable: its name, type, storage, and the guarded copies it
        /// takes its value from (selections).
        /// </summary>
        [Serializable]
        public sealed class Transfer : AifRecord<Transfer>
        {
            public QName name;
            public QType type;
            public Storage storage;
            public FSharpList<Tuple<BoolExpr, QName>> selections;
            public Transfer(QName name, QType type, Storage storage, FSharpList<Tuple<BoolExpr, QName>> selections) { this.name = name; this.type = type; this.storage = storage; this.selections = selections; }
            internal override object[] Fields() => new object[] { name, type, storage, selections };
        }

        /// <summary>
        /// The guarded actions of one flow: those of the surface (the starting instant) and those of
        /// the depth (the resumed instants).
        /// </summary>
        [Serializable]
        public sealed class GuardedActions : AifRecord<GuardedActions>
        {
            public FSharpList<Tuple<BoolExpr, Action>> surface, depth;
            public GuardedActions(FSharpList<Tuple<BoolExpr, Action>> surface, FSharpList<Tuple<BoolExpr, Action>> depth) { this.surface = surface; this.depth = depth; }
            internal override object[] Fields() => new object[] { surface, depth };
        }

        /// <summary>
        /// A compiled module: its compile context, its abbreviation table, and the guarded actions
        /// of its control flow and data flow.
        /// </summary>
        [Serializable]
        public sealed class AIFModule : AifRecord<AIFModule>
        {
            public CompileContext context;
            public AbbrevTable abbrevs;
            public GuardedActions controlFlow, dataFlow;
            public AIFModule(CompileContext context, AbbrevTable abbrevs, GuardedActions controlFlow, GuardedActions dataFlow) { this.context = context; this.abbrevs = abbrevs; this.controlFlow = controlFlow; this.dataFlow = dataFlow; interfaceDecls = FSharpList<Tuple<QName, Decl>>.Empty; localDecls = FSharpList<Tuple<QName, Decl>>.Empty; drivers = FSharpList<AIFModule>.Empty; }
            // What the linker reads (Quartz Compiler.Link): the name index of the module or driver,
            // its interface, its locals with the labels and flags of its control (localDecls),
            // and its drivers compiled like the module.
            public int nameIndex;
            public FSharpList<Tuple<QName, Decl>> interfaceDecls, localDecls;
            public FSharpList<AIFModule> drivers;
            public AIFModule(CompileContext context, AbbrevTable abbrevs, GuardedActions controlFlow, GuardedActions dataFlow, int nameIndex, FSharpList<Tuple<QName, Decl>> interfaceDecls, FSharpList<Tuple<QName, Decl>> localDecls, FSharpList<AIFModule> drivers) : this(context, abbrevs, controlFlow, dataFlow) { this.nameIndex = nameIndex; this.interfaceDecls = interfaceDecls; this.localDecls = localDecls; this.drivers = drivers; }
            internal override object[] Fields() => new object[] { context, abbrevs, controlFlow, dataFlow, nameIndex, interfaceDecls, localDecls, drivers };
        }

        /// <summary>
        /// One part of a linked system (a driver or an observer): the name index of the part, its
        /// interface and local declarations, abbreviations, control flow, data flow, assertions and
        /// invariant.
        /// </summary>
        [Serializable]
        public sealed class SystemPart : AifRecord<SystemPart>
        {
            public int nameIndex;
            public FSharpList<Tuple<QName, Decl>> interfaceDecls, localDecls;
            public FSharpList<Tuple<BoolExpr, Action>> abbreviations, controlFlow, dataFlow, assertions;
            public BoolExpr invariant;
            public SystemPart(int nameIndex, FSharpList<Tuple<QName, Decl>> interfaceDecls, FSharpList<Tuple<QName, Decl>> localDecls, FSharpList<Tuple<BoolExpr, Action>> abbreviations, FSharpList<Tuple<BoolExpr, Action>> controlFlow, FSharpList<Tuple<BoolExpr, Action>> dataFlow, FSharpList<Tuple<BoolExpr, Action>> assertions, BoolExpr invariant)
            {
                this.nameIndex = nameIndex; this.interfaceDecls = interfaceDecls; this.localDecls = localDecls; this.abbreviations = abbreviations; this.controlFlow = controlFlow; this.dataFlow = dataFlow; this.assertions = assertions; this.invariant = invariant;
            }
            internal override object[] Fields() => new object[] { nameIndex, interfaceDecls, localDecls, abbreviations, controlFlow, dataFlow, assertions, invariant };

            static PrnFn DeclLine(Tuple<QName, Decl> d) => FSharpFunc<FSharpFunc<string, Unit>, Unit>.FromConverter(strFn =>
            {
                Printer.PrnIndent(strFn);
                d.Item1.pprinter.Invoke(1000).Invoke(strFn);
                strFn.Invoke(" : ");
                d.Item2.type.pprinter.Invoke(1000).Invoke(strFn);
                return strFn.Invoke("\n");
            });

            /// <summary>
            /// Text form: a parameter block headed by the part's name with the interface, locals,
            /// abbreviations, control flow, data flow and assertions blocks and the invar line.
            /// </summary>
            public PrnFn printer
            {
                get
                {
                    PrnFn header = FSharpFunc<FSharpFunc<string, Unit>, Unit>.FromConverter(strFn => strFn.Invoke(NameOfIndex(nameIndex)));
                    FSharpFunc<Tuple<QName, Decl>, PrnFn> declLine = FSharpFunc<Tuple<QName, Decl>, PrnFn>.FromConverter(DeclLine);
                    FSharpList<PrnFn> parts = ListModule.OfArray(new PrnFn[] {
                        new InterfaceBlockPrinter(ListModule.Map(declLine, interfaceDecls)),
                        new LocalsBlockPrinter(ListModule.Map(declLine, localDecls)),
                        new AbbreviationsBlockPrinter(ListModule.OfArray(new PrnFn[] { new GuardedActionListPrinter(GuardedActionPrinter.Instance, abbreviations) })),
                        new ControlFlowBlockPrinter(ListModule.OfArray(new PrnFn[] { new GuardedActionListPrinterAlt(GuardedActionPrinterAlt.Instance, controlFlow) })),
                        new DataFlowBlockPrinter(ListModule.OfArray(new PrnFn[] { new GuardedActionListPrinterSecond(GuardedActionPrinterSecond.Instance, dataFlow) })),
                        new AssertionsBlockPrinter(ListModule.OfArray(new PrnFn[] { new GuardedActionListPrinterThird(GuardedActionPrinterThird.Instance, assertions) })),
                        new IndentedListPrinter2(ListModule.OfArray(new PrnFn[] { InvariantHeaderPrinter.Instance, invariant.pprinter.Invoke(1000) }))
                    });
                    return new ParameterBlockPrinter(header, parts);
                }
            }
            public override string ToString() => Printer.Prn2Str(printer);
        }

        /// <summary>
        /// A linked system: its parts, one per driver.
        /// </summary>
        [Serializable]
        public sealed class AIFSystem : AifRecord<AIFSystem>
        {
            public FSharpList<SystemPart> parts;
            public AIFSystem(FSharpList<SystemPart> parts) { this.parts = parts; }
            internal override object[] Fields() => new object[] { parts };

            /// <summary>
            /// Text form: the "drivers" block listing every part.
            /// </summary>
            public PrnFn printer => new DriversBlockPrinter(ListModule.OfArray(new PrnFn[] { new SystemPartListPrinter(SystemPartPrinterSelector.Instance, parts) }));
            public override string ToString() => Printer.Prn2Str(printer);
        }

        /// <summary>
        /// A specification: the name of its observer and its proof goals.
        /// </summary>
        [Serializable]
        public sealed class Specification : AifRecord<Specification>
        {
            public QName observer;
            public FSharpList<Specifications.ProofGoal> goals;
            public Specification(QName observer, FSharpList<Specifications.ProofGoal> goals) { this.observer = observer; this.goals = goals; }
            internal override object[] Fields() => new object[] { observer, goals };
        }

        // DepthCall's structural order, hash and equality over the fields after its names.
        static object[] DepthCallRest(DepthCall c) => new object[] { c.ClockName, c.SuspendCondition2, c.AbortCondition2, c.StrongCondition2, c.InsideName2, c.TermName, c.InvariantName, c.Arguments2 };
        internal static int CompareDepthCallRest(DepthCall @this, DepthCall obj, Unit unitVar) => CompareFields(LanguagePrimitives.GenericComparer, DepthCallRest(@this), DepthCallRest(obj));
        internal static int CompareDepthCallRestWith(IComparer comp, DepthCall @this, DepthCall obj, Unit unitVar) => CompareFields(comp, DepthCallRest(@this), DepthCallRest(obj));
        internal static int HashDepthCall(IEqualityComparer comp, DepthCall @this, Unit unitVar) => HashFields(comp, new object[] { @this.DepthName, @this.ClockName, @this.SuspendCondition2, @this.AbortCondition2, @this.StrongCondition2, @this.InsideName2, @this.TermName, @this.InvariantName, @this.Arguments2 });
        internal static bool EqualDepthCallRest(DepthCall @this, DepthCall obj, IEqualityComparer comp, Unit unitVar)
        {
            object[] a = DepthCallRest(@this), b = DepthCallRest(obj);
            return EqualFields(comp, a[1..], b[1..]);
        }
        internal static bool EqualDepthCalls(DepthCall @this, DepthCall obj, Unit unitVar) =>
            obj != null && @this.DepthName.Equals(obj.DepthName, LanguagePrimitives.GenericEqualityERComparer) && EqualFields(LanguagePrimitives.GenericEqualityERComparer, DepthCallRest(@this), DepthCallRest(obj));

        /// <summary>
        /// Text form of one argument of a module call: "expr if presence" on its own line, or "_"
        /// for an omitted argument.
        /// </summary>
        public static PrnFn PrnArgument(FSharpOption<Tuple<Expr, BoolExpr>> arg) => FSharpFunc<FSharpFunc<string, Unit>, Unit>.FromConverter(strFn =>
        {
            Printer.PrnIndent(strFn);
            if (arg == null)
            {
                strFn.Invoke("_");
            }
            else
            {
                arg.Value.Item1.pprinter.Invoke(1000).Invoke(strFn);
                strFn.Invoke(" if ");
                arg.Value.Item2.pprinter.Invoke(1000).Invoke(strFn);
            }
            return strFn.Invoke("\n");
        });

        internal sealed partial class EmptyPrintAction
        {
            internal static readonly EmptyPrintAction Instance = new EmptyPrintAction();
        }

        /// <summary>
        /// The invar line of a depth call: indent, the items, a newline.
        /// </summary>
        [Serializable]
        internal sealed class IndentedListPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            [DebuggerNonUserCode]
            internal IndentedListPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }

        /// <summary>
        /// The "depth call" block around the lines of a depth call.
        /// </summary>
        [Serializable]
        internal sealed class LabelledBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Body;
            [DebuggerNonUserCode]
            internal LabelledBlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
            {
                this.Body = ch;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnLabelledBlock("depth call", this.Body, strFn);
                return null;
            }
        }
    }
}
