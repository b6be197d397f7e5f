/*
 * Wraps curried F# string functions so that each partial application lands in its own closure
 * class, and supplies one lazily generated sequence over model states. A three-argument wrapper
 * applies its inner function to the first string and passes the two-argument remainder to a
 * two-argument wrapper. That wrapper applies the second string and passes the rest to a
 * one-argument forwarder, so the last call returns exactly what the inner function returns for the
 * same strings. The sequence class is a resumable state machine: a counter records whether
 * iteration is unstarted, suspended after a yield or finished. GenerateNext and Close share the
 * enumerator over allStates, so Close must dispose it when a consumer stops early.
 */
using System;
using System.Collections.Generic;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools {
    public static partial class ModelCheckingExplicit {

        internal sealed partial class ThreeArgApplyOne : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> {
            /// <summary>
            /// Keeps the three-argument curried function; this wrapper adds no logic beyond
            /// wrapping each partial result in the next closure class.
            /// </summary>
            internal ThreeArgApplyOne(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            /// <summary>
            /// Applies the inner function to the first string and wraps the remaining two-argument
            /// function in TwoArgApplyOne. Supplying a second and third string then ends in
            /// OneArgForwardOne, so the final string is the one the inner function gives for all
            /// three. Nothing is cached: every call invokes the inner function again.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string first) {
                FSharpFunc<string, FSharpFunc<string, string>> applied = InnerFunction.Invoke(first);
                return new TwoArgApplyOne(applied);
            }
        }

        /// <summary>
        /// Yields every state of allStates that is contained either in both
        /// or in neither of states1 and states2.
        /// </summary>
        [Serializable]
        internal sealed class SymmetricDifferenceEnumerable : GeneratedSequenceBase<int> {
            /// <summary>
            /// Enumerated in the set's ascending order; states1 and states2 are only probed for
            /// membership, never enumerated.
            /// </summary>
            public FSharpSet<int> allStates;
            public FSharpSet<int> states1;
            public FSharpSet<int> states2;
            /// <summary>
            /// Enumerator over allStates; null until the first GenerateNext and again after
            /// finishing, and shared with Close, which disposes it on early exit.
            /// </summary>
            public IEnumerator<int> enumerator;
            /// <summary>
            /// Resume point: 0 is unstarted, 1 means the enumerator was just created, 2 and 3 mean
            /// suspended after yielding a state that is in both sets or in neither, and 4 means
            /// finished.
            /// </summary>
            public int ProgramCounter;
            /// <summary>
            /// State most recently yielded, read through LastGenerated; reset to 0 whenever the
            /// sequence ends.
            /// </summary>
            public int current;

            /// <summary>
            /// GetFreshEnumerator calls this with a null enumerator and counter 0, which yields an
            /// unstarted iteration.
            /// </summary>
            public SymmetricDifferenceEnumerable(FSharpSet<int> allStates, FSharpSet<int> states1, FSharpSet<int> states2, IEnumerator<int> enumerator, int programCounter, int current) {
                this.allStates = allStates;
                this.states1 = states1;
                this.states2 = states2;
                this.enumerator = enumerator;
                this.ProgramCounter = programCounter;
                this.current = current;
            }

            /// <summary>
            /// Advances to the next kept state, returning 1 with that state in current or 0 when
            /// none remain; the ref parameter is never assigned. Example: allStates {1,2,3,4},
            /// states1 {1,2}, states2 {2,3} yields 2 (in both, counter 2), then 4 (in neither,
            /// counter 3), then returns 0 with counter 4.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<int> next) {
                // A finished sequence stays finished, so repeated calls keep returning 0.
                if (ProgramCounter == 4) {
                    current = 0;
                    return 0;
                }
                bool iterate = true;
                // A counter of 1 on entry means an earlier call left the loop without yielding, so
                // iteration is skipped and the sequence goes straight to its finished state.
                if (ProgramCounter == 1) {
                    iterate = false;
                } else if (ProgramCounter != 2 && ProgramCounter != 3) {
                    enumerator = ((IEnumerable<int>)allStates).GetEnumerator();
                    ProgramCounter = 1;
                }
                if (iterate) {
                    while (enumerator.MoveNext()) {
                        int state = enumerator.Current;
                        bool inFirst = SetModule.Contains(state, states1);
                        bool inSecond = SetModule.Contains(state, states2);
                        // Keeps a state whose membership agrees in both sets; a state in exactly
                        // one of them is skipped without yielding.
                        if (inFirst == inSecond) {
                            // Counters 2 and 3 resume identically; they only record whether the
                            // yielded state was in both sets or in neither.
                            ProgramCounter = inFirst ? 2 : 3;
                            current = state;
                            return 1;
                        }
                    }
                }
                // Sets the finished state before disposing, so even if Dispose throws, later calls
                // and Close see counter 4 and don't dispose again.
                ProgramCounter = 4;
                enumerator?.Dispose();
                enumerator = null;
                current = 0;
                return 0;
            }

            /// <summary>
            /// Ends an iteration early. The enumerator is disposed only if iteration had started,
            /// and counter 4 is set before Dispose, so the loop exits after one pass even when
            /// Dispose throws; the caught exception is rethrown once the loop ends.
            /// </summary>
            public override void Close() {
                Exception error = null;
                while (ProgramCounter != 4) {
                    try {
                        if (ProgramCounter != 0) {
                            ProgramCounter = 4;
                            enumerator?.Dispose();
                        }
                        ProgramCounter = 4;
                        current = 0;
                    } catch (Exception ex) {
                        error = ex;
                    }
                }
                if (error != null) {
                    throw error;
                }
            }

            public override bool CheckClose {
                // True exactly for counters 1, 2 and 3, the states in which a live enumerator may
                // still need disposing by Close.
                get { return ProgramCounter != 0 && ProgramCounter != 4; }
            }

            public override int LastGenerated {
                // Meaningful only after GenerateNext returned 1; after the end it is 0.
                get { return current; }
            }

            public override IEnumerator<int> GetFreshEnumerator() {
                // Each call makes an independent unstarted instance over the same three sets, so
                // separate consumers never advance each other's enumerator.
                return new SymmetricDifferenceEnumerable(allStates, states1, states2, null, 0, 0);
            }
        }

        /// <summary>
        /// Final link of the chains begun by ThreeArgApplyOne and ThreeArgApplyTwo: passes the last
        /// string unchanged to the remaining function and returns its result.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardOne : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardOne(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        /// <summary>
        /// Middle link shared by ThreeArgApplyOne and ThreeArgApplyTwo: applies the second string
        /// and wraps the one-argument remainder in OneArgForwardOne.
        /// </summary>
        [Serializable]
        internal sealed class TwoArgApplyOne : FSharpFunc<string, FSharpFunc<string, string>> {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;
            internal TwoArgApplyOne(FSharpFunc<string, FSharpFunc<string, string>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, string> Invoke(string second) {
                FSharpFunc<string, string> applied = InnerFunction.Invoke(second);
                return new OneArgForwardOne(applied);
            }
        }

        /// <summary>
        /// Takes the same steps as ThreeArgApplyOne and also hands on a TwoArgApplyOne, so both
        /// chains end in OneArgForwardOne.
        /// </summary>
        [Serializable]
        internal sealed class ThreeArgApplyTwo : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> {
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> InnerFunction;
            internal ThreeArgApplyTwo(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string first) {
                FSharpFunc<string, FSharpFunc<string, string>> applied = InnerFunction.Invoke(first);
                return new TwoArgApplyOne(applied);
            }
        }

        /// <summary>
        /// Final link of the ThreeArgApplyThree chain, reached through TwoArgApplyTwo; forwards the
        /// last string and returns the inner result.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardTwo : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardTwo(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the second string and wraps what remains in OneArgForwardTwo.
        /// </summary>
        [Serializable]
        internal sealed class TwoArgApplyTwo : FSharpFunc<string, FSharpFunc<string, string>> {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;
            internal TwoArgApplyTwo(FSharpFunc<string, FSharpFunc<string, string>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, string> Invoke(string second) {
                FSharpFunc<string, string> applied = InnerFunction.Invoke(second);
                return new OneArgForwardTwo(applied);
            }
        }

        /// <summary>
        /// First link of a three-step chain: applies the first string and hands the two-argument
        /// remainder to TwoArgApplyTwo.
        /// </summary>
        [Serializable]
        internal sealed class ThreeArgApplyThree : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> {
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> InnerFunction;
            internal ThreeArgApplyThree(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string first) {
                FSharpFunc<string, FSharpFunc<string, string>> applied = InnerFunction.Invoke(first);
                return new TwoArgApplyTwo(applied);
            }
        }

        /// <summary>
        /// Final link of the ThreeArgApplyFour chain, reached through TwoArgApplyThree.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardThree : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardThree(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the second string and wraps the remainder in OneArgForwardThree.
        /// </summary>
        [Serializable]
        internal sealed class TwoArgApplyThree : FSharpFunc<string, FSharpFunc<string, string>> {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;
            internal TwoArgApplyThree(FSharpFunc<string, FSharpFunc<string, string>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, string> Invoke(string second) {
                FSharpFunc<string, string> applied = InnerFunction.Invoke(second);
                return new OneArgForwardThree(applied);
            }
        }

        /// <summary>
        /// Applies the first string and continues the chain through TwoArgApplyThree and then
        /// OneArgForwardThree.
        /// </summary>
        [Serializable]
        internal sealed class ThreeArgApplyFour : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> {
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> InnerFunction;
            internal ThreeArgApplyFour(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string first) {
                FSharpFunc<string, FSharpFunc<string, string>> applied = InnerFunction.Invoke(first);
                return new TwoArgApplyThree(applied);
            }
        }

        /// <summary>
        /// Final link of the ThreeArgApplyFive chain, reached through TwoArgApplyFour.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardFour : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardFour(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the second string and wraps the remainder in OneArgForwardFour.
        /// </summary>
        [Serializable]
        internal sealed class TwoArgApplyFour : FSharpFunc<string, FSharpFunc<string, string>> {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;
            internal TwoArgApplyFour(FSharpFunc<string, FSharpFunc<string, string>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, string> Invoke(string second) {
                FSharpFunc<string, string> applied = InnerFunction.Invoke(second);
                return new OneArgForwardFour(applied);
            }
        }

        /// <summary>
        /// Applies the first string and continues the chain through TwoArgApplyFour and then
        /// OneArgForwardFour.
        /// </summary>
        [Serializable]
        internal sealed class ThreeArgApplyFive : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> {
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> InnerFunction;
            internal ThreeArgApplyFive(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string first) {
                FSharpFunc<string, FSharpFunc<string, string>> applied = InnerFunction.Invoke(first);
                return new TwoArgApplyFour(applied);
            }
        }

        /// <summary>
        /// Final link of the ThreeArgApplySeven chain, reached through TwoArgApplySix.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardFive : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardFive(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the second string and wraps the remainder in OneArgForwardFive.
        /// </summary>
        [Serializable]
        internal sealed class TwoArgApplySix : FSharpFunc<string, FSharpFunc<string, string>> {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;
            internal TwoArgApplySix(FSharpFunc<string, FSharpFunc<string, string>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, string> Invoke(string second) {
                FSharpFunc<string, string> applied = InnerFunction.Invoke(second);
                return new OneArgForwardFive(applied);
            }
        }

        /// <summary>
        /// Applies the first string and continues the chain through TwoArgApplySix and then
        /// OneArgForwardFive.
        /// </summary>
        [Serializable]
        internal sealed class ThreeArgApplySeven : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> {
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> InnerFunction;
            internal ThreeArgApplySeven(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string first) {
                FSharpFunc<string, FSharpFunc<string, string>> applied = InnerFunction.Invoke(first);
                return new TwoArgApplySix(applied);
            }
        }

        /// <summary>
        /// Final link after ThreeArgApplyEight; forwards the string and returns the inner result.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardSix : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardSix(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        /// <summary>
        /// Wraps a two-argument function, so the chain has two steps: Invoke applies the first
        /// string and hands the one-argument remainder to OneArgForwardSix.
        /// </summary>
        [Serializable]
        internal sealed class ThreeArgApplyEight : FSharpFunc<string, FSharpFunc<string, string>> {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;
            internal ThreeArgApplyEight(FSharpFunc<string, FSharpFunc<string, string>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, string> Invoke(string first) {
                FSharpFunc<string, string> applied = InnerFunction.Invoke(first);
                return new OneArgForwardSix(applied);
            }
        }

        /// <summary>
        /// Final link after ThreeArgApplyNine.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardSeven : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardSeven(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        /// <summary>
        /// Two-step chain like ThreeArgApplyEight: applies the first string and wraps the remainder
        /// in OneArgForwardSeven.
        /// </summary>
        [Serializable]
        internal sealed class ThreeArgApplyNine : FSharpFunc<string, FSharpFunc<string, string>> {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;
            internal ThreeArgApplyNine(FSharpFunc<string, FSharpFunc<string, string>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, string> Invoke(string first) {
                FSharpFunc<string, string> applied = InnerFunction.Invoke(first);
                return new OneArgForwardSeven(applied);
            }
        }

        /// <summary>
        /// Final link after ThreeArgApplyTen.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardEight : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardEight(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first string of a two-argument function and wraps the remainder in
        /// OneArgForwardEight.
        /// </summary>
        [Serializable]
        internal sealed class ThreeArgApplyTen : FSharpFunc<string, FSharpFunc<string, string>> {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;
            internal ThreeArgApplyTen(FSharpFunc<string, FSharpFunc<string, string>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, string> Invoke(string first) {
                FSharpFunc<string, string> applied = InnerFunction.Invoke(first);
                return new OneArgForwardEight(applied);
            }
        }

        /// <summary>
        /// Final link after ThreeArgApplyEleven.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardNine : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardNine(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first string of a two-argument function and wraps the remainder in
        /// OneArgForwardNine.
        /// </summary>
        [Serializable]
        internal sealed class ThreeArgApplyEleven : FSharpFunc<string, FSharpFunc<string, string>> {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;
            internal ThreeArgApplyEleven(FSharpFunc<string, FSharpFunc<string, string>> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override FSharpFunc<string, string> Invoke(string first) {
                FSharpFunc<string, string> applied = InnerFunction.Invoke(first);
                return new OneArgForwardNine(applied);
            }
        }

        /// <summary>
        /// Calls the wrapped one-argument function with the given string and returns its result
        /// unchanged.
        /// </summary>
        [Serializable]
        internal sealed class OneArgForwardTen : FSharpFunc<string, string> {
            public FSharpFunc<string, string> InnerFunction;
            internal OneArgForwardTen(FSharpFunc<string, string> innerFunction) {
                this.InnerFunction = innerFunction;
            }
            public override string Invoke(string value) {
                return InnerFunction.Invoke(value);
            }
        }

        [Serializable]
        internal sealed partial class CurriedStepOne : FSharpFunc<string, FSharpFunc<string, string>> {
            /// <summary>
            /// Holds the two-argument curried function this closure wraps.
            /// </summary>
            public FSharpFunc<string, FSharpFunc<string, string>> Inner;
            internal CurriedStepOne(FSharpFunc<string, FSharpFunc<string, string>> inner) {
                this.Inner = inner;
            }
        }
    }
}
