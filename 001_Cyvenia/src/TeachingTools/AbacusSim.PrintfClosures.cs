/*
 * Adapts F# printf formatting to the simulator's output writer. Each factory class is an F#
 * function value: it takes a typed PrintfFormat, asks FSharp.Core's PrintfModule for a curried
 * printer bound to context.Output, and returns that printer inside a matching wrapper. The
 * wrappers forward each argument to the inner printer and re-wrap the partially applied remainder,
 * so every stage a caller holds is one of these sealed types. Factories share only the
 * AbacusContext reference, and wrappers hold only their inner function. Two FSharpTypeFunc classes
 * let one value be specialized to any format type T.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class AbacusSim
    {
        /// <summary>
        /// First stage of an int, int, string printer. Applying the first int yields the int,
        /// string remainder, which is wrapped in IntStringFuncWrapper rather than returned bare.
        /// </summary>
        [Serializable]
        internal sealed class CurriedIntIntStringWrapper : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            /// <summary>
            /// Printer from PrintfModule. It is not checked, so a null here shows up as a
            /// NullReferenceException on the first Invoke.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;

            internal CurriedIntIntStringWrapper(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
            {
                Inner = inner;
            }

            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int first)
            {
                // Partial application: the inner printer takes the first int and returns a
                // function that waits for the second int and the string.
                FSharpFunc<int, FSharpFunc<string, Unit>> rest = Inner.Invoke(first);
                return new IntStringFuncWrapper(rest);
            }
        }

        /// <summary>
        /// Turns a format such as "%d %d %s" into a printer.
        /// Invoke(fmt).Invoke(3).Invoke(4).Invoke("ab") writes "3 4 ab" to context.Output, followed
        /// by a newline.
        /// </summary>
        [Serializable]
        internal sealed class IntIntStringPrintfFactory : FSharpFunc<PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, string>>, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
        {
            /// <summary>
            /// Only the Output writer of this context is read, and it is read on each Invoke. A
            /// writer replaced on the context before a call is the one used.
            /// </summary>
            public AbacusContext context;

            internal IntIntStringPrintfFactory(AbacusContext context)
            {
                this.context = context;
            }

            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, string>> format)
            {
                // This is the line variant, so a line terminator follows the three formatted
                // values. The other non-generic factories here use PrintFormatToTextWriter and add
                // no terminator.
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> printer =
                    PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>(context.Output, format);
                return new CurriedIntIntStringWrapper(printer);
            }
        }

        /// <summary>
        /// Final stage for InstructionIndexWriter's one-int printer. It passes the value straight
        /// through and returns the inner printer's Unit.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitWrapper : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> Inner;

            internal IntUnitWrapper(FSharpFunc<int, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(int value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Builds a one-int printer with no trailing newline, so the format "%d: " applied to 7
        /// writes "7: ". Its body matches IntLinePrintfFactory and IntUnitPrintfFactory, and only
        /// the returned wrapper type differs.
        /// </summary>
        [Serializable]
        internal sealed class InstructionIndexWriter : FSharpFunc<PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>, FSharpFunc<int, Unit>>
        {
            public AbacusContext context;

            internal InstructionIndexWriter(AbacusContext context)
            {
                this.context = context;
            }

            public override FSharpFunc<int, Unit> Invoke(PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int> format)
            {
                // The int type parameter of the format fixes the printer to exactly one int
                // argument. A format with a different placeholder list would not type-check
                // against this signature.
                FSharpFunc<int, Unit> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, Unit>>(context.Output, format);
                return new IntUnitWrapper(printer);
            }
        }

        /// <summary>
        /// Pass-through around the printer produced by IntLinePrintfFactory.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitForwarder : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> Inner;

            internal IntUnitForwarder(FSharpFunc<int, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(int value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Uses PrintFormatToTextWriter, not the line variant, so no newline is added after the
        /// int. A caller that needs a line break must put it in the format itself.
        /// </summary>
        [Serializable]
        internal sealed class IntLinePrintfFactory : FSharpFunc<PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>, FSharpFunc<int, Unit>>
        {
            public AbacusContext context;

            internal IntLinePrintfFactory(AbacusContext context)
            {
                this.context = context;
            }

            public override FSharpFunc<int, Unit> Invoke(PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int> format)
            {
                FSharpFunc<int, Unit> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, Unit>>(context.Output, format);
                return new IntUnitForwarder(printer);
            }
        }

        /// <summary>
        /// Final stage for an unsigned printer. Because values are uint, a negative int cannot
        /// reach it without a conversion at the call site.
        /// </summary>
        [Serializable]
        internal sealed class UintUnitWrapper : FSharpFunc<uint, Unit>
        {
            public FSharpFunc<uint, Unit> Inner;

            internal UintUnitWrapper(FSharpFunc<uint, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(uint value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Binds a format with one unsigned placeholder, for example "%d", to context.Output and
        /// wraps the result in UintUnitWrapper. No newline is added.
        /// </summary>
        [Serializable]
        internal sealed class CacheValueWriter : FSharpFunc<PrintfFormat<FSharpFunc<uint, Unit>, TextWriter, Unit, Unit, uint>, FSharpFunc<uint, Unit>>
        {
            public AbacusContext context;

            internal CacheValueWriter(AbacusContext context)
            {
                this.context = context;
            }

            public override FSharpFunc<uint, Unit> Invoke(PrintfFormat<FSharpFunc<uint, Unit>, TextWriter, Unit, Unit, uint> format)
            {
                FSharpFunc<uint, Unit> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<uint, Unit>>(context.Output, format);
                return new UintUnitWrapper(printer);
            }
        }

        /// <summary>
        /// Last stage of the two-string printer. It receives the second string after
        /// StringStringWrapper has applied the first.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitWrapper : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;

            internal StringUnitWrapper(FSharpFunc<string, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(string value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first string and re-wraps the remainder, so the caller's second call also
        /// goes through a wrapper.
        /// </summary>
        [Serializable]
        internal sealed class StringStringWrapper : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

            internal StringStringWrapper(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                Inner = inner;
            }

            public override FSharpFunc<string, Unit> Invoke(string first)
            {
                FSharpFunc<string, Unit> rest = Inner.Invoke(first);
                return new StringUnitWrapper(rest);
            }
        }

        /// <summary>
        /// Two-string printer with no newline. With the format "%s/%s",
        /// Invoke(fmt).Invoke("a").Invoke("b") writes "a/b".
        /// </summary>
        [Serializable]
        internal sealed class CacheClassWriter : FSharpFunc<PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            public AbacusContext context;

            internal CacheClassWriter(AbacusContext context)
            {
                this.context = context;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>> format)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> printer =
                    PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(context.Output, format);
                return new StringStringWrapper(printer);
            }
        }

        /// <summary>
        /// Second-argument stage of CacheSetWriter's printer, forwarding the last int unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitSecondWrapper : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> Inner;

            internal IntUnitSecondWrapper(FSharpFunc<int, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(int value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first of two ints and returns the remainder wrapped in IntUnitSecondWrapper.
        /// </summary>
        [Serializable]
        internal sealed class IntIntUnitWrapper : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

            internal IntIntUnitWrapper(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
            {
                Inner = inner;
            }

            public override FSharpFunc<int, Unit> Invoke(int first)
            {
                FSharpFunc<int, Unit> rest = Inner.Invoke(first);
                return new IntUnitSecondWrapper(rest);
            }
        }

        /// <summary>
        /// Two-int printer with no newline: the format "%d,%d" applied to 2 and then 5 writes
        /// "2,5". The Tuple&lt;int, int&gt; type parameter records the placeholder types in order.
        /// </summary>
        [Serializable]
        internal sealed class CacheSetWriter : FSharpFunc<PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>, FSharpFunc<int, FSharpFunc<int, Unit>>>
        {
            public AbacusContext context;

            internal CacheSetWriter(AbacusContext context)
            {
                this.context = context;
            }

            public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>> format)
            {
                FSharpFunc<int, FSharpFunc<int, Unit>> printer =
                    PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(context.Output, format);
                return new IntIntUnitWrapper(printer);
            }
        }

        /// <summary>
        /// Pass-through for the printer returned by IntUnitPrintfFactory.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitThirdWrapper : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> Inner;

            internal IntUnitThirdWrapper(FSharpFunc<int, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(int value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Third one-int factory, with the same body as InstructionIndexWriter and
        /// IntLinePrintfFactory. The same format and value give identical output from all three;
        /// only the wrapper type differs.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitPrintfFactory : FSharpFunc<PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>, FSharpFunc<int, Unit>>
        {
            public AbacusContext context;

            internal IntUnitPrintfFactory(AbacusContext context)
            {
                this.context = context;
            }

            public override FSharpFunc<int, Unit> Invoke(PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int> format)
            {
                FSharpFunc<int, Unit> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, Unit>>(context.Output, format);
                return new IntUnitThirdWrapper(printer);
            }
        }

        /// <summary>
        /// Last stage of the int, string printer, forwarding the string.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitSecondWrapper : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;

            internal StringUnitSecondWrapper(FSharpFunc<string, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(string value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the int first and wraps the string-taking remainder in StringUnitSecondWrapper.
        /// </summary>
        [Serializable]
        internal sealed class IntStringWrapper : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;

            internal IntStringWrapper(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                Inner = inner;
            }

            public override FSharpFunc<string, Unit> Invoke(int first)
            {
                FSharpFunc<string, Unit> rest = Inner.Invoke(first);
                return new StringUnitSecondWrapper(rest);
            }
        }

        /// <summary>
        /// Int-then-string printer with no newline: "%d=%s" applied to 1 and "x" writes "1=x". The
        /// curried order follows the placeholders, so the int must be applied before the string.
        /// </summary>
        [Serializable]
        internal sealed class IntStringPrintfFactory : FSharpFunc<PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            public AbacusContext context;

            internal IntStringPrintfFactory(AbacusContext context)
            {
                this.context = context;
            }

            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>> format)
            {
                FSharpFunc<int, FSharpFunc<string, Unit>> printer =
                    PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, Unit>>>(context.Output, format);
                return new IntStringWrapper(printer);
            }
        }

        /// <summary>
        /// Generic printf value. Specialize&lt;T&gt; fixes the format's result type T, so one
        /// instance serves formats with any number and kind of placeholders.
        /// </summary>
        [Serializable]
        internal sealed class InstructionIndexFormatter : FSharpTypeFunc
        {
            public AbacusContext context;

            internal InstructionIndexFormatter(AbacusContext context)
            {
                this.context = context;
            }

            public override object Specialize<T>()
            {
                // Each specialization builds a new LineTextWriterPrinter that keeps a reference to
                // this formatter. The printer reaches the output writer through it.
                return new LineTextWriterPrinter<T>(context, this);
            }
        }

        /// <summary>
        /// Returns the library's printer T directly, with no wrapper. For a format with no
        /// placeholders T is Unit, and the line is written as soon as Invoke runs.
        /// </summary>
        [Serializable]
        internal sealed class LineTextWriterPrinter<T> : FSharpFunc<PrintfFormat<T, TextWriter, Unit, Unit>, T>
        {
            /// <summary>
            /// Stored but not read by Invoke, which takes the writer from the specializer's context
            /// instead.
            /// </summary>
            public AbacusContext context;
            /// <summary>
            /// Owning formatter whose context supplies the writer at each call. Reassigning its
            /// context field therefore redirects this printer too.
            /// </summary>
            public InstructionIndexFormatter Specializer;

            internal LineTextWriterPrinter(AbacusContext context, InstructionIndexFormatter specializer)
            {
                this.context = context;
                Specializer = specializer;
            }

            public override T Invoke(PrintfFormat<T, TextWriter, Unit, Unit> format)
            {
                InstructionIndexFormatter owner = Specializer;
                // This is the line variant, so a newline follows the formatted text.
                return PrintfModule.PrintFormatLineToTextWriter<T>(owner.context.Output, format);
            }
        }

        /// <summary>
        /// Follows the same generic pattern as InstructionIndexFormatter. Each Specialize&lt;T&gt;
        /// call constructs a new FormatToWriter&lt;T&gt; from the context and this instance.
        /// </summary>
        [Serializable]
        internal sealed class BranchRatioPrinter : FSharpTypeFunc
        {
            public AbacusContext context;

            internal BranchRatioPrinter(AbacusContext context)
            {
                this.context = context;
            }

            public override object Specialize<T>()
            {
                return new FormatToWriter<T>(context, this);
            }
        }
    }
}
