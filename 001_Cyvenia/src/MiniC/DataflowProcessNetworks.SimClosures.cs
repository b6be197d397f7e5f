/*
 * Supplies the FSharpFunc closure objects that DataflowProcessNetworks uses for curried string
 * callbacks, string matching, integer formatting and network node setup. The curried adapters form
 * chains: each Invoke applies the wrapped function to one string and wraps the partial result in
 * the adapter for one fewer argument, until a one-argument adapter returns Unit. ProcessNodeMapper
 * turns a node given as input names, a process and output names into port tuples, each holding a
 * name, an int and a mutable list cell, by calling ResolveOutputPort and ResolveInputPort with a
 * shared environment cell. NonEmptyListRefPredicate inspects those cells, and EnabledStateUpdater
 * keeps references to a memory map, an enabled set and a node array of that resolved shape.
 */
using System;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class DataflowProcessNetworks
    {
        /// <summary>
        /// Wraps a curried function of three strings returning Unit. Calling it with the first
        /// string yields a CurriedStringUnitAdapter2, which takes the second string and then
        /// returns a StringUnitAdapter for the third, so the wrapped function receives all three
        /// arguments in order.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc3Adapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>
        {
            /// <summary>
            /// The function being adapted, hidden from the debugger's variable view. Invoke only
            /// reads it, so one instance can be applied to many different first arguments.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> WrappedCurriedFunc;

            /// <summary>
            /// Stores the given function as is; nothing is checked here, so a null would only show
            /// up as an exception on the first Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CurriedStringFunc3Adapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> wrappedCurriedFunc)
            {
                this.WrappedCurriedFunc = wrappedCurriedFunc;
            }

            /// <summary>
            /// Applies the first string and returns the remainder wrapped, so callers keep passing
            /// one string at a time.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Invoke(string argument)
            {
                // Runs the wrapped function on the first argument now, so any work it does at
                // partial application happens at this step rather than when the last string
                // arrives.
                global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> remaining = WrappedCurriedFunc.Invoke(argument);
                // Re-wraps the two-string remainder; for a call f "a" "b" "c", the object returned
                // here holds f already given "a" and waits for "b".
                return new global::Cyvenia.MiniC.DataflowProcessNetworks.CurriedStringUnitAdapter2(remaining);
            }
        }

        /// <summary>
        /// Predicate closure that holds one string and reports whether a tested string equals it
        /// exactly.
        /// </summary>
        [Serializable]
        internal sealed class StringEqualsPredicate : global::Microsoft.FSharp.Core.FSharpFunc<string, bool>
        {
            /// <summary>
            /// The string every call compares against; if it is null, only a null argument matches.
            /// </summary>
            public string ExpectedValue;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StringEqualsPredicate(string expectedValue)
            {
                this.ExpectedValue = expectedValue;
            }

            /// <summary>
            /// string.Equals(string, string) is ordinal, case-sensitive and treats two nulls as
            /// equal: with ExpectedValue "ab", the input "ab" gives true, while "AB" and null give
            /// false.
            /// </summary>
            public override bool Invoke(string b)
            {
                return string.Equals(b, ExpectedValue);
            }
        }

        /// <summary>
        /// Formats an int with the invariant culture, so the text does not change with the thread's
        /// regional settings.
        /// </summary>
        [Serializable]
        internal sealed class IntToStringFormatter : global::Microsoft.FSharp.Core.FSharpFunc<int, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IntToStringFormatter()
            {
            }

            /// <summary>
            /// A null format string selects the general format: 42 becomes "42" and -7 becomes
            /// "-7", with no group separators, whatever the current culture is.
            /// </summary>
            public override string Invoke(int value)
            {
                return value.ToString(null, CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// Single shared instance; the class has no fields, so reusing it avoids allocating a
            /// closure for each use.
            /// </summary>
            internal static readonly global::Cyvenia.MiniC.DataflowProcessNetworks.IntToStringFormatter IntFormatterInstance = new global::Cyvenia.MiniC.DataflowProcessNetworks.IntToStringFormatter();
        }

        /// <summary>
        /// Last link of the chains that start at CurriedStringFunc3Adapter,
        /// CurriedStringFunc2Adapter or CurriedStringFunc5Adapter: it takes the final string and
        /// passes it straight to the wrapped function.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitAdapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Function already applied to every earlier string, so only the last argument remains.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> WrappedUnitFunc;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StringUnitAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> wrappedUnitFunc)
            {
                this.WrappedUnitFunc = wrappedUnitFunc;
            }

            /// <summary>
            /// Returns the wrapped function's Unit result unchanged; any work the wrapped function
            /// does happens during this call.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(string argument)
            {
                return WrappedUnitFunc.Invoke(argument);
            }
        }

        /// <summary>
        /// Takes the second-to-last string of a chain and returns a StringUnitAdapter that waits
        /// for the last string.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringUnitAdapter2 : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Two-string remainder produced by the Invoke of an outer adapter in the chain.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> WrappedCurriedUnitFunc;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CurriedStringUnitAdapter2(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> wrappedCurriedUnitFunc)
            {
                this.WrappedCurriedUnitFunc = wrappedCurriedUnitFunc;
            }

            /// <summary>
            /// Applies one string and wraps the one-string remainder; for f "a" "b" "c" reached
            /// through CurriedStringFunc3Adapter, this call receives "b".
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string argument)
            {
                global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> remaining = WrappedCurriedUnitFunc.Invoke(argument);
                return new global::Cyvenia.MiniC.DataflowProcessNetworks.StringUnitAdapter(remaining);
            }
        }

        /// <summary>
        /// Wraps a function of three strings returning Unit, with the same shape as
        /// CurriedStringFunc3Adapter; it is the link that CurriedStringFunc4Adapter returns after
        /// consuming its first string.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc2Adapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> WrappedCurriedFunc2;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CurriedStringFunc2Adapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> wrappedCurriedFunc2)
            {
                this.WrappedCurriedFunc2 = wrappedCurriedFunc2;
            }

            /// <summary>
            /// Consumes one string and hands the two-string remainder to CurriedStringUnitAdapter2,
            /// so this chain shares its tail with the one from CurriedStringFunc3Adapter.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Invoke(string argument)
            {
                global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> remaining = WrappedCurriedFunc2.Invoke(argument);
                return new global::Cyvenia.MiniC.DataflowProcessNetworks.CurriedStringUnitAdapter2(remaining);
            }
        }

        /// <summary>
        /// Wraps a four-string curried function; applying the strings one by one passes through
        /// CurriedStringFunc4Adapter, CurriedStringFunc2Adapter, CurriedStringUnitAdapter2 and
        /// StringUnitAdapter in that order.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc4Adapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> WrappedCurriedFunc3;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CurriedStringFunc4Adapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> wrappedCurriedFunc3)
            {
                this.WrappedCurriedFunc3 = wrappedCurriedFunc3;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> Invoke(string argument)
            {
                // The remainder after one string still expects three, which is the shape
                // CurriedStringFunc2Adapter accepts.
                global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> remaining = WrappedCurriedFunc3.Invoke(argument);
                return new global::Cyvenia.MiniC.DataflowProcessNetworks.CurriedStringFunc2Adapter(remaining);
            }
        }

        /// <summary>
        /// Outermost adapter of the longest chain: for a five-string function g applied as g "a"
        /// "b" "c" "d" "e", "a" is applied here, "b" in CurriedStringFunc4Adapter, "c" in
        /// CurriedStringFunc2Adapter, "d" in CurriedStringUnitAdapter2 and "e" in
        /// StringUnitAdapter.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc5Adapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>> WrappedCurriedFunc5;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CurriedStringFunc5Adapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>> wrappedCurriedFunc5)
            {
                this.WrappedCurriedFunc5 = wrappedCurriedFunc5;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> Invoke(string argument)
            {
                // Each link allocates a new wrapper per call, so applying the same first string
                // twice gives two separate wrapper objects around two separate results of the
                // wrapped function.
                global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> remaining = WrappedCurriedFunc5.Invoke(argument);
                return new global::Cyvenia.MiniC.DataflowProcessNetworks.CurriedStringFunc4Adapter(remaining);
            }
        }

        /// <summary>
        /// Formats an int with the invariant culture and produces the same text as
        /// IntToStringFormatter; 1000 becomes "1000", never "1,000" or "1.000".
        /// </summary>
        [Serializable]
        internal sealed class IntToInvariantStringFormatter : global::Microsoft.FSharp.Core.FSharpFunc<int, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IntToInvariantStringFormatter()
            {
            }

            public override string Invoke(int value)
            {
                // The null format means the general numeric format, so negative values keep a
                // leading hyphen and no decimal or group separators appear.
                return value.ToString(null, CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// The class has no state, so this one static instance serves all callers.
            /// </summary>
            internal static readonly global::Cyvenia.MiniC.DataflowProcessNetworks.IntToInvariantStringFormatter IntInvariantFormatterInstance = new global::Cyvenia.MiniC.DataflowProcessNetworks.IntToInvariantStringFormatter();
        }

        /// <summary>
        /// Final link of the chains that start at CurriedStringFunc4Adapter2 or
        /// CurriedStringFunc3Adapter2; it forwards the last string to the wrapped function and
        /// returns its Unit.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitSecondAdapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Function already holding every earlier string of its chain.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> WrappedUnitSecondFunc;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StringUnitSecondAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> wrappedUnitSecondFunc)
            {
                this.WrappedUnitSecondFunc = wrappedUnitSecondFunc;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(string argument)
            {
                return WrappedUnitSecondFunc.Invoke(argument);
            }
        }

        /// <summary>
        /// Takes the second-to-last string and wraps the remainder in StringUnitSecondAdapter, so
        /// this chain ends in its own final type rather than in StringUnitAdapter.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringUnitAdapter3 : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> WrappedCurriedUnitFunc2;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CurriedStringUnitAdapter3(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> wrappedCurriedUnitFunc2)
            {
                this.WrappedCurriedUnitFunc2 = wrappedCurriedUnitFunc2;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string argument)
            {
                // Applying the string here runs any partial-application work of the wrapped
                // function before the last argument is supplied.
                global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> remaining = WrappedCurriedUnitFunc2.Invoke(argument);
                return new global::Cyvenia.MiniC.DataflowProcessNetworks.StringUnitSecondAdapter(remaining);
            }
        }

        /// <summary>
        /// Three-string adapter of the second chain: its Invoke returns CurriedStringUnitAdapter3,
        /// whose Invoke in turn returns StringUnitSecondAdapter.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc3Adapter2 : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> WrappedCurriedFunc3Second;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CurriedStringFunc3Adapter2(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> wrappedCurriedFunc3Second)
            {
                this.WrappedCurriedFunc3Second = wrappedCurriedFunc3Second;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Invoke(string argument)
            {
                global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> remaining = WrappedCurriedFunc3Second.Invoke(argument);
                return new global::Cyvenia.MiniC.DataflowProcessNetworks.CurriedStringUnitAdapter3(remaining);
            }
        }

        /// <summary>
        /// Four-string adapter of the second chain; for h "a" "b" "c" "d", "a" is applied here, "b"
        /// in CurriedStringFunc3Adapter2, "c" in CurriedStringUnitAdapter3 and "d" in
        /// StringUnitSecondAdapter.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringFunc4Adapter2 : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> WrappedCurriedFunc4Second;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CurriedStringFunc4Adapter2(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> wrappedCurriedFunc4Second)
            {
                this.WrappedCurriedFunc4Second = wrappedCurriedFunc4Second;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> Invoke(string argument)
            {
                // The three-string remainder is exactly the shape CurriedStringFunc3Adapter2
                // wraps, which keeps every link of this chain inside the second set of adapter
                // types.
                global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> remaining = WrappedCurriedFunc4Second.Invoke(argument);
                return new global::Cyvenia.MiniC.DataflowProcessNetworks.CurriedStringFunc3Adapter2(remaining);
            }
        }

        /// <summary>
        /// Two-argument closure built on OptimizedClosures, so F# code can pass the index and the
        /// node tuple in one call; it turns a node described by port names into a node described by
        /// resolved port tuples.
        /// </summary>
        [Serializable]
        internal sealed class ProcessNodeMapper<TIndex, TProcess> : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<TIndex, global::System.Tuple<string[], TProcess, string[]>, global::System.Tuple<global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Collections.FSharpList<int>>>[], TProcess, global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Collections.FSharpList<int>>>[]>>
        {
            /// <summary>
            /// Network passed to ResolveOutputPort and ResolveInputPort for every port name of
            /// every node this closure maps.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcessNetwork Network;

            /// <summary>
            /// Mutable cell holding a map from names to list cells; the cell itself is passed to
            /// both resolvers, so whatever they store into it is seen by later resolutions in this
            /// call and by later nodes mapped with the same closure instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<string, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>> env;

            /// <summary>
            /// Keeps references to both arguments, so all nodes mapped by one instance share one
            /// network and one environment cell.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ProcessNodeMapper(global::Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcessNetwork network, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<string, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>> env)
            {
                this.Network = network;
                this.env = env;
            }

            /// <summary>
            /// Returns (inputPorts, process, outputPorts) with the process passed through unchanged
            /// and each port array having the same length and order as its name array.
            /// </summary>
            public override global::System.Tuple<global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[], TProcess, global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[]> 
                Invoke(TIndex i, global::System.Tuple<string[], TProcess, string[]> tupledArg)
            {
                string[] inputs = tupledArg.Item1;
                TProcess process = tupledArg.Item2;
                string[] outputs = tupledArg.Item3;
                // A null name array throws ArgumentNullException naming "array", as Array.map
                // does; outputs are checked and fully resolved before inputs are checked, so a
                // null inputs array is reported only after every output has been resolved.
                if (outputs == null)
                {
                    throw new global::System.ArgumentNullException("array");
                }
                global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[] outputPorts = new global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[outputs.Length];
                // Resolves outputs first; with output names ["x"; "y"], indices 0 and 1 hold the
                // tuples for "x" and then "y".
                for (int index = 0; index < outputPorts.Length; index++)
                {
                    // Each resolution gets the same Network and env cell, so the result for one
                    // name can depend on what earlier names in this node or earlier nodes left in
                    // env.
                    outputPorts[index] = global::Cyvenia.MiniC.DataflowProcessNetworks.ResolveOutputPort(Network, env, outputs[index]);
                }
                if (inputs == null)
                {
                    throw new global::System.ArgumentNullException("array");
                }
                global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[] inputPorts = new global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[inputs.Length];
                // Inputs are resolved only after every output, so whatever ResolveOutputPort left
                // in env is visible here; swapping the two loops would change what the input
                // resolutions see.
                for (int index = 0; index < inputPorts.Length; index++)
                {
                    inputPorts[index] = global::Cyvenia.MiniC.DataflowProcessNetworks.ResolveInputPort(Network, env, inputs[index]);
                }
                // Empty name arrays give empty port arrays, and the tuple keeps the argument's
                // order of inputs, process, outputs.
                return new global::System.Tuple<global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[], TProcess, global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[]>(inputPorts, process, outputPorts);
            }
        }

        /// <summary>
        /// Predicate over port-style tuples that is true when the list inside the third item's
        /// reference cell has at least one element; the first two items are not looked at.
        /// </summary>
        [Serializable]
        internal sealed class NonEmptyListRefPredicate<TFirst, TSecond, TElement> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<TFirst, TSecond, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<TElement>>>, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NonEmptyListRefPredicate()
            {
            }

            /// <summary>
            /// Reads the cell's contents at call time, so the answer follows later changes to the
            /// cell rather than its state when the tuple was built.
            /// </summary>
            public override bool Invoke(global::System.Tuple<TFirst, TSecond, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<TElement>>> tupledArg)
            {
                // Compares against the empty list with F# generic equality: contents [5] gives
                // true, [] gives false.
                return 
                    !tupledArg.Item3.contents.Equals(global::Microsoft.FSharp.Collections.FSharpList<TElement>.Empty, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Stateless, so one static instance is shared for each combination of type arguments.
            /// </summary>
            internal static readonly global::Cyvenia.MiniC.DataflowProcessNetworks.NonEmptyListRefPredicate<TFirst, TSecond, TElement> NonEmptyListRefInstance = new global::Cyvenia.MiniC.DataflowProcessNetworks.NonEmptyListRefPredicate<TFirst, TSecond, TElement>();
        }

        [Serializable]
        internal sealed partial class EnabledStateUpdater : global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Reference cell holding a map from a (string, int) pair to an int; the cell, not its
            /// current map, is stored, so a map assigned through it later is seen by everyone
            /// holding the same cell.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<global::System.Tuple<string, int>, int>> memory;

            /// <summary>
            /// Reference cell holding a set of ints, shared with the creator in the same way as
            /// memory.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<int>> possEnabled;

            /// <summary>
            /// Node array in the shape ProcessNodeMapper returns, with DataflowProcess as the
            /// process type: input ports, the process, then output ports.
            /// </summary>
            public global::System.Tuple<global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[], global::Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcess, global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[]>[] nodes;

            /// <summary>
            /// Stores the three references as given without copying, so the caller and this closure
            /// work on the same cells and the same array.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EnabledStateUpdater(global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<global::System.Tuple<string, int>, int>> memory, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<int>> possEnabled, global::System.Tuple<global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[], global::Cyvenia.MiniC.DataflowProcessNetworks.DataflowProcess, global::System.Tuple<string, int, global::Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<int>>>[]>[] nodes)
            {
                this.memory = memory;
                this.possEnabled = possEnabled;
                this.nodes = nodes;
            }
        }
    }
}
