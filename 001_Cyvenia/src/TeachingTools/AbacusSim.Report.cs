/*
 * Renders one simulation run of an abacus program as a tabbed HTML fragment, and holds the
 * function objects and the record that carry the rendering state. printHTML writes a wrapper div,
 * a nav bar, three radio inputs with labels acting as tabs, then the step panels, the step
 * overview, the analysis and the statistics, all through the IndentedTextWriter held in
 * AbacusContext. AbacusContext bundles the id prefix, writer, parameters, instructions and
 * simulation run, and compares and hashes by value over all five. The FSharpFunc subclasses wrap
 * curried functions, bind the context's writer to printf-style formats, or hand conflict data to
 * ProgramConflicts2Dot once given a StreamWriter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Cyvenia.MiniC.Types;
using static Cyvenia.MiniC.Abacus;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class AbacusSim
    {
        /// <summary>
        /// Writes the whole fragment in a fixed order: navigation, tab controls, steps and
        /// overview, analysis, then statistics. Each Indent increment here is matched by a
        /// decrement before the closing tag, so the writer's indent level is the same on return as
        /// on entry.
        /// </summary>
        internal static void printHTML(AbacusContext context)
        {
            context.writer.WriteLine("<div class=\"abacushtml\">");
            context.writer.Indent++;

            printNavBar(context);
            // The three radios share one name, so the browser allows only one to be checked at a
            // time. The steps radio carries the checked attribute, so that tab is the one selected
            // when the page loads. Ids are built from context.prefix, so distinct prefixes give
            // distinct ids.
            context.writer.WriteLine("<input checked class=\"step_choice\" type=\"radio\" name=\"abacushtml_radio\" id=\"{0}_tab_steps\" />", context.prefix);
            context.writer.WriteLine("<input class=\"analysis_choice\" type=\"radio\" name=\"abacushtml_radio\" id=\"{0}_tab_analysis\" />", context.prefix);
            context.writer.WriteLine("<input class=\"stats_choice\" type=\"radio\" name=\"abacushtml_radio\" id=\"{0}_tab_stats\" />", context.prefix);

            // Each label's for attribute matches one radio id written just above, so clicking a
            // label selects that tab's radio.
            context.writer.WriteLine("<label class=\"step_choice\" for=\"{0}_tab_steps\">Steps</label>", context.prefix);
            context.writer.WriteLine("<label class=\"analysis_choice\" for=\"{0}_tab_analysis\">Analysis</label>", context.prefix);
            context.writer.WriteLine("<label class=\"stats_choice\" for=\"{0}_tab_stats\">Statistics</label>", context.prefix);

            // Only the step panels and their overview get this extra indent level; it is undone
            // before the analysis and statistics are written.
            context.writer.Indent++;
            // One panel per entry in simRun.states. When states is empty, only the overview is written
            // under the steps tab.
            for (int i = 0; i < context.simRun.states.Length; i++)
                printStep(context, i);
            printStepOverview(context);
            context.writer.Indent--;

            printAnalysis(context);

            printStats(context);

            context.writer.Indent--;
            context.writer.WriteLine("</div>");
        }

        /// <summary>
        /// Holds a set of integer triples, the instruction array and a set of integer pairs. When
        /// invoked with a StreamWriter, it passes all four to ProgramConflicts2Dot, which does the
        /// writing.
        /// </summary>
        [Serializable]
        internal sealed class ConflictWriter : FSharpFunc<StreamWriter, Unit>
        {
            public FSharpSet<Tuple<int, int, int>> rawConfl;

            public AbacusInstr[] Program;

            public FSharpSet<Tuple<int, int>> nextInstr;

            [DebuggerNonUserCode()]
            internal ConflictWriter(FSharpSet<Tuple<int, int, int>> rawConfl, AbacusInstr[] p, FSharpSet<Tuple<int, int>> nextInstr)
            {
                this.rawConfl = rawConfl;
                this.Program = p;
                this.nextInstr = nextInstr;
            }

            public override Unit Invoke(StreamWriter arg00)
            {
                AbacusSim.ProgramConflicts2Dot(rawConfl, Program, nextInstr, arg00);
                // F# represents the unit value as null, so returning null is the normal result of
                // an action.
                return null;
            }
        }

        /// <summary>
        /// Forwards each instruction unchanged to the wrapped function and returns its result.
        /// </summary>
        [Serializable]
        internal sealed class InstructionActionAdapter : FSharpFunc<AbacusInstr, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<AbacusInstr, Unit> InnerAction;

            [DebuggerNonUserCode()]
            internal InstructionActionAdapter(FSharpFunc<AbacusInstr, Unit> clo2)
            {
                this.InnerAction = clo2;
            }

            public override Unit Invoke(AbacusInstr arg20)
            {
                return InnerAction.Invoke(arg20);
            }
        }

        /// <summary>
        /// Curried two-argument function over an index and an instruction. Invoke(3) asks InnerFunc
        /// for its function at 3 and wraps it, so f.Invoke(3).Invoke(instr) ends up as
        /// InnerFunc.Invoke(3).Invoke(instr).
        /// </summary>
        [Serializable]
        internal sealed class IndexedInstructionAction : FSharpFunc<int, FSharpFunc<AbacusInstr, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<AbacusInstr, Unit>> InnerFunc;

            [DebuggerNonUserCode()]
            internal IndexedInstructionAction(FSharpFunc<int, FSharpFunc<AbacusInstr, Unit>> clo1)
            {
                this.InnerFunc = clo1;
            }

            public override FSharpFunc<AbacusInstr, Unit> Invoke(int arg10)
            {
                FSharpFunc<AbacusInstr, Unit> clo2 = InnerFunc.Invoke(arg10);
                return new InstructionActionAdapter(clo2);
            }
        }

        /// <summary>
        /// Record passed to every print method. Its five fields are set only in the constructor,
        /// and each read-only property returns one of them, so a context does not change after it
        /// is built.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
        internal sealed class AbacusContext : IEquatable<AbacusContext>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string IdPrefix;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IndentedTextWriter Output;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AbcParamsType AbcParams;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AbacusInstr[] InstrArray;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SimulationRun Simulation;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            internal string prefix
            {
                [DebuggerNonUserCode()]
                get
                {
                    return IdPrefix;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            internal IndentedTextWriter writer
            {
                [DebuggerNonUserCode()]
                get
                {
                    return Output;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            internal AbcParamsType abcParams
            {
                [DebuggerNonUserCode()]
                get
                {
                    return AbcParams;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            internal AbacusInstr[] instructions
            {
                [DebuggerNonUserCode()]
                get
                {
                    return InstrArray;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            internal SimulationRun simRun
            {
                [DebuggerNonUserCode()]
                get
                {
                    return Simulation;
                }
            }

            /// <summary>
            /// The DynamicDependency attribute keeps this type's fields and properties from being
            /// removed by trimming, so reflection-based code such as the %+A formatting in ToString
            /// can still reach them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusContext))]
            internal AbacusContext(string prefix, IndentedTextWriter writer, AbcParamsType abcParams, AbacusInstr[] instructions, SimulationRun simRun)
            {
                IdPrefix = prefix;
                Output = writer;
                AbcParams = abcParams;
                InstrArray = instructions;
                Simulation = simRun;
            }

            public override string ToString()
            {
                // Formats the record with F#'s %+A specifier, which prints each field by name.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbacusContext, string>>(new PrintfFormat<FSharpFunc<AbacusContext, string>, Unit, string, string, AbacusContext>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Combines field hashes in the order Simulation, InstrArray, AbcParams, Output,
            /// IdPrefix. Each step computes num = -1640531527 + (h + (num &lt;&lt; 6) + (num
            /// &gt;&gt; 2)). Starting from num = 0 with a first field hash of 5, num becomes
            /// -1640531527 + 5 = -1640531522, and that value is shifted into the next step.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int num = 0;
                num = -1640531527 + (Simulation.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // InstrArray and Output go through F#'s generic hasher with the given comparer,
                // while Simulation and AbcParams use their own comparer-aware GetHashCode.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, InstrArray) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (AbcParams.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Output) + ((num << 6) + (num >> 2)));
                // IdPrefix is folded in last, and a null prefix contributes 0 instead of a string
                // hash.
                int num2 = -1640531527;
                string text = IdPrefix;
                int num3;
                if (text == null)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = text.GetHashCode();
                }

                return num2 + (num3 + ((num << 6) + (num >> 2)));
            }

            /// <summary>
            /// Uses F#'s generic equality comparer, so the parameterless hash agrees with the
            /// structural Equals below.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares the fields in the order IdPrefix, Output, AbcParams, InstrArray, Simulation
            /// and returns false at the first mismatch. A null argument gives false. The order
            /// differs from the hashing order, but every field enters both, so equal records still
            /// hash alike.
            /// </summary>
            internal bool Equals(AbacusContext obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj != null)
                {
                    if (string.Equals(IdPrefix, obj.IdPrefix))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Output, obj.Output))
                        {
                            AbcParamsType abcParamsType = AbcParams;
                            AbcParamsType abcParamsType2 = obj.AbcParams;
                            if (abcParamsType.Equals(abcParamsType2, comp))
                            {
                                // F# generic equality compares arrays element by element, so two
                                // distinct arrays holding equal instructions count as equal.
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, InstrArray, obj.InstrArray))
                                {
                                    SimulationRun simulationRun = Simulation;
                                    SimulationRun simulationRun2 = obj.Simulation;
                                    return simulationRun.Equals(simulationRun2, comp);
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

            /// <summary>
            /// Object overload used through IStructuralEquatable. Anything that is not an
            /// AbacusContext, including null, gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is AbacusContext obj2)
                {
                    return Equals(obj2, comp);
                }

                return false;
            }

            /// <summary>
            /// Same field order as the comparer overload, but it uses the ER form of F# generic
            /// equality, which treats NaN as equal to itself.
            /// </summary>
            public bool Equals(AbacusContext obj)
            {
                if (this == null)
                {
                    return obj == null;
                }

                if (obj != null)
                {
                    if (string.Equals(IdPrefix, obj.IdPrefix))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Output, obj.Output))
                        {
                            if (AbcParams.Equals(obj.AbcParams))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(InstrArray, obj.InstrArray))
                                {
                                    return Simulation.Equals(obj.Simulation);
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

            /// <summary>
            /// Object override. A non-AbacusContext argument gives false; otherwise it defers to
            /// the typed Equals.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is AbacusContext obj2)
                {
                    return Equals(obj2);
                }

                return false;
            }
        }

        /// <summary>
        /// Generic function value bound to one context. Specialize&lt;T&gt; builds, for any
        /// requested T, a FormatLinePrinter&lt;T&gt; that shares this context.
        /// </summary>
        [Serializable]
        internal sealed class ContextTypeFunc : FSharpTypeFunc
        {
            public AbacusContext context;

            [DebuggerNonUserCode()]
            internal ContextTypeFunc(AbacusContext context)
            {
                this.context = context;
            }

            [DebuggerNonUserCode()]
            public override object Specialize<T>()
            {
                return new FormatLinePrinter<T>(context, this);
            }
        }

        /// <summary>
        /// Takes a printf format and returns a T, the function that consumes the format's
        /// arguments. Once all arguments are supplied, the text is written to the context's writer
        /// followed by a newline.
        /// </summary>
        [Serializable]
        internal sealed class FormatLinePrinter<T> : FSharpFunc<PrintfFormat<T, TextWriter, Unit, Unit>, T>
        {
            public AbacusContext context;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ContextTypeFunc Source;

            [DebuggerNonUserCode()]
            internal FormatLinePrinter(AbacusContext context, ContextTypeFunc b)
            {
                this.context = context;
                Source = b;
            }

            public override T Invoke(PrintfFormat<T, TextWriter, Unit, Unit> format)
            {
                ContextTypeFunc typeFunc = Source;
                // Reads the writer through Source. Specialize builds Source with the same context
                // as this printer's own field, so both paths reach the same writer.
                return PrintfModule.PrintFormatLineToTextWriter(typeFunc.context.writer, format);
            }
        }

        /// <summary>
        /// Forwards an int unchanged to the wrapped function.
        /// </summary>
        [Serializable]
        internal sealed class IntActionAdapter : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> InnerAction;

            [DebuggerNonUserCode()]
            internal IntActionAdapter(FSharpFunc<int, Unit> clo2)
            {
                this.InnerAction = clo2;
            }

            public override Unit Invoke(int arg20)
            {
                return InnerAction.Invoke(arg20);
            }
        }

        /// <summary>
        /// Curried function over a string and then an int. Invoke("a") gets InnerFunc's function
        /// for "a" and wraps it, so a later Invoke(2) reaches InnerFunc.Invoke("a").Invoke(2).
        /// </summary>
        [Serializable]
        internal sealed class StringIntActionAdapter : FSharpFunc<string, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, Unit>> InnerFunc;

            [DebuggerNonUserCode()]
            internal StringIntActionAdapter(FSharpFunc<string, FSharpFunc<int, Unit>> clo1)
            {
                this.InnerFunc = clo1;
            }

            public override FSharpFunc<int, Unit> Invoke(string arg10)
            {
                FSharpFunc<int, Unit> clo2 = InnerFunc.Invoke(arg10);
                return new IntActionAdapter(clo2);
            }
        }

        /// <summary>
        /// Given a format that takes a string and an int, builds a line printer on context.Output
        /// and wraps it in StringIntActionAdapter. Supplying both arguments then writes one line.
        /// </summary>
        [Serializable]
        internal sealed class NavStepLinkWriter : FSharpFunc<PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>, FSharpFunc<string, FSharpFunc<int, Unit>>>
        {
            public AbacusContext context;

            [DebuggerNonUserCode()]
            internal NavStepLinkWriter(AbacusContext context)
            {
                this.context = context;
            }

            public override FSharpFunc<string, FSharpFunc<int, Unit>> Invoke(PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>> arg00)
            {
                FSharpFunc<string, FSharpFunc<int, Unit>> printer;
                // The five-parameter PrintfFormat derives from the four-parameter one, so the
                // argument can be treated as the shorter type that PrintFormatLineToTextWriter
                // takes.
                PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit> format = arg00;
                printer = PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string, FSharpFunc<int, Unit>>>(context.Output, format);
                return new StringIntActionAdapter(printer);
            }
        }
    }
}
