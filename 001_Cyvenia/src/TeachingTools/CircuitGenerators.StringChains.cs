/*
 * Splits curried F# functions that take an int followed by strings and return unit, so that each
 * argument is supplied through its own Invoke call. Each wrapper's Invoke applies its stored
 * function to one argument and wraps the resulting partial function in the wrapper one arity
 * lower. Three chains start from IntToQuintBinder, IntToSextBinder and IntQuadUnitStepper and
 * descend step by step to a single-string wrapper. StringToUnitInvoker and StringToUnitStepper end
 * their chains by forwarding the last string and returning the original function's Unit. Wrappers
 * share no state: each holds only its own function reference, and arguments must arrive in
 * declared order, int first.
 */
using System;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    /// <summary>Functions for Circuit Generators</summary>
    public static partial class CircuitGenerators
    {
        internal sealed partial class StringPairHolder : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            /// <summary>
            /// Last but one step of the IntToQuintBinder chain: StringToTripleBinder.Invoke builds
            /// it around a function that still needs two strings. DebuggerNonUserCode makes the
            /// debugger step over this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringPairHolder(FSharpFunc<string, FSharpFunc<string, Unit>> target) =>
                this.Target = target;
            /// <summary>
            /// Supplies the second-to-last string and returns the remaining one-string function
            /// inside StringUnitTerminal, not as the raw F# closure, so the final call still goes
            /// through a wrapper.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(string value)
            {
                // Target is read once into a local, so this call applies exactly one function even
                // if Target is reassigned afterwards.
                FSharpFunc<string, FSharpFunc<string, Unit>> target = this.Target;
                string input = value;
                // The partial application runs now, not at the final call, so any work or
                // exception from the wrapped function surfaces at this step and no wrapper is
                // built on failure.
                FSharpFunc<string, Unit> inner = target.Invoke(input);
                return new CircuitGenerators.StringUnitTerminal(inner);
            }
        }
        /// <summary>
        /// Serializable lets the wrapper be serialized along with its Wrapped function; a
        /// serializer that honours the attribute also needs that function to be serializable.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToTripleBinder : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            /// <summary>
            /// DebuggerBrowsable Never hides this field from debugger variable windows. The field
            /// is public and writable, and Invoke reads it on every call, so replacing it changes
            /// what later calls apply.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Wrapped;
            /// <summary>
            /// No null check is made here, so a null function only fails, with
            /// NullReferenceException, when Invoke first runs.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToTripleBinder(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Example: with Wrapped = f taking three strings, Invoke("x") evaluates f("x") at once
            /// and returns a StringPairHolder around it; .Invoke("y").Invoke("z") then reaches
            /// f("x")("y")("z").
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, FSharpFunc<string, Unit>> inner = wrapped.Invoke(input);
                // A new wrapper is allocated on every call. Reusing this returned object for
                // several different next arguments therefore branches from the same stored f("x"),
                // which was evaluated only once.
                return new CircuitGenerators.StringPairHolder(inner);
            }
        }
        /// <summary>
        /// Four-string step of the IntToQuintBinder chain, created by StringToQuintBinder.Invoke;
        /// it hands off to StringToTripleBinder.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToQuadBinder : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToQuadBinder(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Consumes one string and returns a three-string wrapper, so the remaining argument
            /// count drops from four to three.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> wrapped = this.Wrapped;
                string input = value;
                // The wrapped function is invoked here with the current argument; a null result
                // would only fail in the next wrapper's Invoke.
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringToTripleBinder(inner);
            }
        }
        /// <summary>
        /// Five-string step of the IntToQuintBinder chain, produced after the int has been applied.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToQuintBinder : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToQuintBinder(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Applies the first string after the int and passes the four-string remainder to
            /// StringToQuadBinder.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringToQuadBinder(inner);
            }
        }
        /// <summary>
        /// Entry point of the first chain, for a function of one int then five strings returning
        /// unit; the int must come first because it is the only argument this wrapper accepts.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IntToQuintBinder : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IntToQuintBinder(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Trace: for g = new IntToQuintBinder(f), g.Invoke(7) computes f(7) and returns
            /// StringToQuintBinder; five further Invoke calls with "a" to "e" pass through the
            /// Quad, Triple and Pair wrappers and StringUnitTerminal, reaching
            /// f(7)("a")("b")("c")("d")("e").
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> wrapped = this.Wrapped;
                int input = value;
                // f(7) is computed once per Invoke(7) call; calling Invoke(7) twice evaluates it
                // twice and yields two separate wrappers.
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringToQuintBinder(inner);
            }
        }
        /// <summary>
        /// Final step of the IntToSextBinder chain: it receives the one-string function left after
        /// the int and five strings have been applied.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToUnitInvoker : FSharpFunc<string, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToUnitInvoker(FSharpFunc<string, Unit> wrapped) => this.Wrapped = wrapped;
            /// <summary>
            /// Supplies the last string and returns whatever Unit the wrapped function produces;
            /// exceptions from that call propagate unchanged to the caller.
            /// </summary>
            public override Unit Invoke(string value)
            {
                FSharpFunc<string, Unit> wrapped = this.Wrapped;
                string input = value;
                Unit result = wrapped.Invoke(input);
                return result;
            }
        }
        /// <summary>
        /// Two-string step of the IntToSextBinder chain, built by StringToTripleStepper.Invoke; it
        /// hands off to StringToUnitInvoker.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringPairStepper : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringPairStepper(FSharpFunc<string, FSharpFunc<string, Unit>> wrapped) => this.Wrapped = wrapped;
            /// <summary>
            /// Applies the next-to-last string; the one-string remainder goes into
            /// StringToUnitInvoker, which performs the final forwarding call.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, Unit> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringToUnitInvoker(inner);
            }
        }
        /// <summary>
        /// Three-string step of the IntToSextBinder chain, sitting between StringToQuadStepper and
        /// StringPairStepper.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToTripleStepper : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToTripleStepper(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Consumes one string and returns a two-string wrapper, reducing the remaining count
            /// from three to two.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, FSharpFunc<string, Unit>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringPairStepper(inner);
            }
        }
        /// <summary>
        /// Four-string step of the IntToSextBinder chain, produced by StringToQuintStepper.Invoke.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToQuadStepper : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToQuadStepper(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Applies one string and passes the three-string remainder to StringToTripleStepper.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringToTripleStepper(inner);
            }
        }
        /// <summary>
        /// Five-string step of the IntToSextBinder chain, produced by StringToSextBinder.Invoke
        /// after the first string.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToQuintStepper : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToQuintStepper(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Consumes the second string of the six and returns a four-string wrapper.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringToQuadStepper(inner);
            }
        }
        /// <summary>
        /// Six-string step reached right after the int in the IntToSextBinder chain; it switches
        /// from the Binder wrappers to the Stepper wrappers for the rest of the chain.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToSextBinder : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToSextBinder(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Applies the first string and wraps the five-string remainder in StringToQuintStepper
            /// rather than StringToQuintBinder, so the rest of this chain ends in
            /// StringToUnitInvoker.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringToQuintStepper(inner);
            }
        }
        /// <summary>
        /// Entry point of the second chain, for a function of one int then six strings returning
        /// unit, seven arguments in all.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IntToSextBinder : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IntToSextBinder(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Trace: new IntToSextBinder(f).Invoke(2) returns StringToSextBinder over f(2);
            /// Invoke("a") through Invoke("f") pass through the Quint, Quad, Triple and Pair
            /// steppers, and StringToUnitInvoker.Invoke("f") returns
            /// f(2)("a")("b")("c")("d")("e")("f").
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>>> wrapped = this.Wrapped;
                int input = value;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringToSextBinder(inner);
            }
        }
        /// <summary>
        /// Final step of the IntQuadUnitStepper chain; it forwards the last string straight to the
        /// wrapped one-string function.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToUnitStepper : FSharpFunc<string, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToUnitStepper(FSharpFunc<string, Unit> wrapped) => this.Wrapped = wrapped;
            /// <summary>
            /// Returns the wrapped function's Unit unchanged; nothing happens after the call, so an
            /// exception there leaves no partial state in this wrapper.
            /// </summary>
            public override Unit Invoke(string value)
            {
                FSharpFunc<string, Unit> wrapped = this.Wrapped;
                string input = value;
                Unit result = wrapped.Invoke(input);
                return result;
            }
        }
        /// <summary>
        /// Two-string step of the IntQuadUnitStepper chain, built by
        /// StringTripleUnitStepper.Invoke.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringPairUnitStepper : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringPairUnitStepper(FSharpFunc<string, FSharpFunc<string, Unit>> wrapped) => this.Wrapped = wrapped;
            /// <summary>
            /// Applies the next-to-last string and wraps the one-string remainder in
            /// StringToUnitStepper.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, Unit> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringToUnitStepper(inner);
            }
        }
        /// <summary>
        /// Three-string step of the IntQuadUnitStepper chain, between StringQuadUnitStepper and
        /// StringPairUnitStepper.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringTripleUnitStepper : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringTripleUnitStepper(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Consumes one string, leaving two, and returns StringPairUnitStepper.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, FSharpFunc<string, Unit>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringPairUnitStepper(inner);
            }
        }
        /// <summary>
        /// Four-string step reached right after the int in the IntQuadUnitStepper chain.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringQuadUnitStepper : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringQuadUnitStepper(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Applies the first string and passes the three-string remainder to
            /// StringTripleUnitStepper.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> wrapped = this.Wrapped;
                string input = value;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringTripleUnitStepper(inner);
            }
        }
        /// <summary>
        /// Entry point of the third chain, for a function of one int then four strings returning
        /// unit.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IntQuadUnitStepper : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IntQuadUnitStepper(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> wrapped) =>
                this.Wrapped = wrapped;
            /// <summary>
            /// Trace: new IntQuadUnitStepper(f).Invoke(5) returns StringQuadUnitStepper over f(5);
            /// Invoke("p"), ("q") and ("r") step down through the Triple and Pair wrappers, and
            /// StringToUnitStepper.Invoke("s") returns f(5)("p")("q")("r")("s").
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>> wrapped = this.Wrapped;
                int input = value;
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> inner = wrapped.Invoke(input);
                return new CircuitGenerators.StringQuadUnitStepper(inner);
            }
        }
        /// <summary>
        /// A standalone one-string forwarder; none of the Invoke methods above construct it, so it
        /// is only used when created directly around a one-string function.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringToUnitRelay : FSharpFunc<string, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Wrapped;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringToUnitRelay(FSharpFunc<string, Unit> wrapped) => this.Wrapped = wrapped;
            /// <summary>
            /// Passes the string to the wrapped function and returns its Unit; a null Wrapped
            /// throws NullReferenceException here.
            /// </summary>
            public override Unit Invoke(string value)
            {
                FSharpFunc<string, Unit> wrapped = this.Wrapped;
                string input = value;
                Unit result = wrapped.Invoke(input);
                return result;
            }
        }
        [global::System.Serializable]
        internal sealed partial class CurryPair1 : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            /// <summary>
            /// Holds a curried function that takes two strings and returns unit; like the other
            /// wrapper fields, it is hidden from debugger variable windows.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> CapturedFunction;
        }
    }
}
