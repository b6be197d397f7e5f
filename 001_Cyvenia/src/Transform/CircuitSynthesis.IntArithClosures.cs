/*
 * Wraps the static circuit builders of CircuitSynthesis as F# function objects over lists of
 * BoolExpr, so they can be passed around and called as ordinary F# functions. Each class
 * subclasses an FSharp.Core closure base and overrides the multi-argument Invoke, which simply
 * forwards its arguments to one builder and returns the resulting list unchanged. Wrappers whose
 * builder needs a helper function receive it once in the constructor, keep it in a public field
 * and hand the same object to the builder on every call. Wrappers without such a helper hold no
 * per-object data and expose a shared Instance.
 */
namespace Cyvenia.Transform
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using static Cyvenia.Core.Expressions;
    using FSharpFunc2 = Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Core.FSharpFunc<
            System.Tuple<System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>, System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
        Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Collections.FSharpList<System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
            System.Collections.Generic.IEnumerable<System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>>>;
    using FSharpFunc3 = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>>;
    using FSharpFunc4 = Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
        Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
            Microsoft.FSharp.Core.FSharpFunc<
                Microsoft.FSharp.Core.FSharpOption<Cyvenia.Core.Expressions.BoolExpr>,
                Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>>;
    using FSharpFunc6 = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
        Microsoft.FSharp.Core.FSharpOption<Cyvenia.Core.Expressions.BoolExpr>,
        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>>;

    public static partial class CircuitSynthesis
    {
        internal sealed partial class ClaSubtractor : FSharpFunc3
        {
            /// <summary>
            /// Receives a curried function that takes a combiner (pair of BoolExpr pairs to one
            /// pair) and yields a function from a list of pairs to a sequence of pairs. It is
            /// stored as given, not copied or checked, so a null here only shows up when Invoke
            /// runs. The debugger attribute makes Just My Code step over this constructor.
            /// </summary>
            [DebuggerNonUserCode]
            internal ClaSubtractor(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Core.FSharpFunc<
                        System.Tuple<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>,
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Collections.Generic.IEnumerable<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>>> ppGen
            )
            {
                this.ppGen = ppGen;
            }

            /// <summary>
            /// Overriding this two-argument Invoke lets an F# caller apply both lists in one call.
            /// The base class serves the one-argument Invoke by building a partial application that
            /// comes back here once the second list arrives.
            /// </summary>
            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // The explicit type arguments fix the builder's generic parameters to the sequence
                // type and element type that ppGen produces. They must change together with
                // ppGen's declared type or the call no longer fits.
                return CircIntSubCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(
                    this.ppGen, x1, x2
                );
            }
        }

        /// <summary>
        /// Holds no fields, so every instance behaves the same and the shared Instance below can
        /// stand in for any of them.
        /// </summary>
        [Serializable]
        internal sealed class CraMultiplier : FSharpFunc3
        {
            [DebuggerNonUserCode]
            internal CraMultiplier()
            {
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // Both operand lists go to the builder in the order received; this wrapper adds no
                // width check or padding of its own.
                return CircuitSynthesis.CircIntMulCRA(x1, x2);
            }

            /// <summary>
            /// Built once when the type is first used, so every caller that takes Instance shares
            /// this one object.
            /// </summary>
            internal static readonly CraMultiplier Instance = new CraMultiplier();
        }

        /// <summary>
        /// Another stateless two-list wrapper with a shared Instance, differing from CraMultiplier
        /// only in the builder it calls.
        /// </summary>
        [Serializable]
        internal sealed class CsaMultiplier : FSharpFunc3
        {
            [DebuggerNonUserCode]
            internal CsaMultiplier()
            {
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // The leading true is a fixed argument of CircMulCSA, so no caller of this closure
                // can choose it. WallaceMultiplier2 passes true in the same way to its own
                // builder.
                return CircuitSynthesis.CircMulCSA(true, x1, x2);
            }

            /// <summary>
            /// Single shared object for this stateless wrapper, created on first use of the type.
            /// </summary>
            internal static readonly CsaMultiplier Instance = new CsaMultiplier();
        }

        /// <summary>
        /// Stores the combiner-driven sequence function so that each multiplication built through
        /// this closure uses the same one.
        /// </summary>
        [Serializable]
        internal sealed class WallaceMultiplier2 : FSharpFunc3
        {
            /// <summary>
            /// Public and assigned only in the constructor. Invoke reads it on every call, so
            /// replacing it afterwards changes every later circuit this object builds.
            /// </summary>
            public FSharpFunc2 ppGen;

            [DebuggerNonUserCode]
            internal WallaceMultiplier2(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Core.FSharpFunc<
                        System.Tuple<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>,
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Collections.Generic.IEnumerable<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>>> ppGen
            )
            {
                this.ppGen = ppGen;
            }

            /// <summary>
            /// A call such as f a b from F# lands here with a as x1 and b as x2, and the result is
            /// whatever list the builder returns.
            /// </summary>
            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // The builder takes ppGen first, then the fixed true flag, then both operands, and
                // the type arguments match ppGen's shape.
                return CircuitSynthesis.CircMulWallace<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(
                    this.ppGen, true, x1, x2
                );
            }
        }

        /// <summary>
        /// Same capture-and-forward pattern as WallaceMultiplier2, but the stored function goes to
        /// a different multiplier builder and no flag is passed.
        /// </summary>
        [Serializable]
        internal sealed class GreedyMultiplier2 : FSharpFunc3
        {
            /// <summary>
            /// Set once by the constructor and passed unchanged to the builder on each Invoke.
            /// </summary>
            public FSharpFunc2 ppGen;

            [DebuggerNonUserCode]
            internal GreedyMultiplier2(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Core.FSharpFunc<
                        System.Tuple<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>,
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Collections.Generic.IEnumerable<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>>> ppGen
            )
            {
                this.ppGen = ppGen;
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // Forwards ppGen and both operand lists in order; the generic arguments are pinned
                // to the same sequence and element types as ppGen.
                return CircuitSynthesis.CircIntMulGreedy<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(
                    this.ppGen, x1, x2
                );
            }
        }

        /// <summary>
        /// Another capture-and-forward multiplier wrapper, differing from GreedyMultiplier2 only in
        /// the builder it calls.
        /// </summary>
        [Serializable]
        internal sealed class DaddaMultiplier2 : FSharpFunc3
        {
            /// <summary>
            /// Same kind of stored function as in the other multiplier wrappers; each Invoke reads
            /// it.
            /// </summary>
            public FSharpFunc2 ppGen;

            [DebuggerNonUserCode]
            internal DaddaMultiplier2(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Core.FSharpFunc<
                        System.Tuple<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>,
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Collections.Generic.IEnumerable<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>>> ppGen
            )
            {
                this.ppGen = ppGen;
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // The result list is returned as produced, with no truncation or extension to
                // either operand's length.
                return CircuitSynthesis.CircIntMulDadda<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(
                    this.ppGen, x1, x2
                );
            }
        }

        /// <summary>
        /// Derives from the three-argument closure base, so F# code can apply two bit lists and an
        /// optional carry-in in a single call.
        /// </summary>
        [Serializable]
        internal sealed class CraAdder : FSharpFunc6
        {
            [DebuggerNonUserCode]
            internal CraAdder()
            {
            }

            /// <summary>
            /// The third argument is an F# option: None means no carry-in BoolExpr is supplied, and
            /// Some carries the expression to feed in.
            /// </summary>
            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2,
                FSharpOption<BoolExpr> cIn
            )
            {
                // All three arguments are forwarded in order, so the option stays exactly as the
                // caller gave it.
                return CircuitSynthesis.CircNatAddCRA(x1, x2, cIn);
            }

            /// <summary>
            /// Shared single object for this stateless adder wrapper.
            /// </summary>
            internal static readonly CraAdder Instance = new CraAdder();
        }

        /// <summary>
        /// Builds a two-list closure around a divider builder that needs an adder, passed in as the
        /// curried natAddCirc.
        /// </summary>
        [Serializable]
        internal sealed class NpfDivider : FSharpFunc3
        {
            /// <summary>
            /// Curried adder of type list to list to optional carry to list, given to CircIntDivNPF
            /// on each call. The debugger attribute hides this field from variable windows.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc4 natAddCirc;

            [DebuggerNonUserCode]
            internal NpfDivider(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
                        Microsoft.FSharp.Core.FSharpFunc<
                            Microsoft.FSharp.Core.FSharpOption<Cyvenia.Core.Expressions.BoolExpr>,
                            Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>> natAddCirc
            )
            {
                this.natAddCirc = natAddCirc;
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // Passes the stored adder ahead of both operands, so the adder chosen at
                // construction decides which adder circuit the divider is built from.
                return CircuitSynthesis.CircIntDivNPF(this.natAddCirc, x1, x2);
            }
        }

        /// <summary>
        /// Three-argument adder wrapper that also carries a stored function, combining the shape of
        /// CraAdder with the capture pattern of the multiplier wrappers.
        /// </summary>
        [Serializable]
        internal sealed class ClaAdder : FSharpFunc6
        {
            /// <summary>
            /// Given to CircNatAddCLA on every Invoke together with the two operands and the
            /// carry-in.
            /// </summary>
            public FSharpFunc2 ppGen;

            [DebuggerNonUserCode]
            internal ClaAdder(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Core.FSharpFunc<
                        System.Tuple<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>,
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Collections.Generic.IEnumerable<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>>> ppGen
            )
            {
                this.ppGen = ppGen;
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2,
                FSharpOption<BoolExpr> cIn
            )
            {
                // Argument order is ppGen, x1, x2, then cIn, and the type arguments match ppGen's
                // declared shape.
                return CircuitSynthesis.CircNatAddCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(
                    this.ppGen, x1, x2, cIn
                );
            }
        }

        /// <summary>
        /// Its fields, constructor and Invoke have the same bodies as NpfDivider, so both types
        /// build the same divider for the same adder and operands.
        /// </summary>
        [Serializable]
        internal sealed class NpfDividerAlt : FSharpFunc3
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc4 natAddCirc;

            [DebuggerNonUserCode]
            internal NpfDividerAlt(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
                        Microsoft.FSharp.Core.FSharpFunc<
                            Microsoft.FSharp.Core.FSharpOption<Cyvenia.Core.Expressions.BoolExpr>,
                            Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>> natAddCirc
            )
            {
                this.natAddCirc = natAddCirc;
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // Same call as in NpfDivider: stored adder first, then the two operand lists.
                return CircuitSynthesis.CircIntDivNPF(this.natAddCirc, x1, x2);
            }
        }

        /// <summary>
        /// Identical in behaviour to CraAdder: stateless, shared Instance, and forwards all three
        /// arguments to the same builder.
        /// </summary>
        [Serializable]
        internal sealed class CraAdderAlt : FSharpFunc6
        {
            [DebuggerNonUserCode]
            internal CraAdderAlt()
            {
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2,
                FSharpOption<BoolExpr> cIn
            )
            {
                return CircuitSynthesis.CircNatAddCRA(x1, x2, cIn);
            }

            /// <summary>
            /// One object shared by all users of this type, separate from CraAdder.Instance.
            /// </summary>
            internal static readonly CraAdderAlt Instance = new CraAdderAlt();
        }

        /// <summary>
        /// Two-list wrapper over a second divider builder, also taking its adder from the
        /// constructor.
        /// </summary>
        [Serializable]
        internal sealed class RstDivider : FSharpFunc3
        {
            /// <summary>
            /// Stored adder for CircIntDivRST, hidden from the debugger's variable windows like the
            /// other natAddCirc fields.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc4 natAddCirc;

            [DebuggerNonUserCode]
            internal RstDivider(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
                        Microsoft.FSharp.Core.FSharpFunc<
                            Microsoft.FSharp.Core.FSharpOption<Cyvenia.Core.Expressions.BoolExpr>,
                            Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>> natAddCirc
            )
            {
                this.natAddCirc = natAddCirc;
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // Hands the stored adder and both operands to CircIntDivRST and returns its list
                // unchanged.
                return CircuitSynthesis.CircIntDivRST(
                    this.natAddCirc, x1, x2
                );
            }
        }

        /// <summary>
        /// Same body as ClaAdder: keeps ppGen and forwards it with both operands and the optional
        /// carry-in.
        /// </summary>
        [Serializable]
        internal sealed class ClaAdderAlt : FSharpFunc6
        {
            public FSharpFunc2 ppGen;

            [DebuggerNonUserCode]
            internal ClaAdderAlt(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Core.FSharpFunc<
                        System.Tuple<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>,
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>,
                        System.Collections.Generic.IEnumerable<
                            System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>>> ppGen
            )
            {
                this.ppGen = ppGen;
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2,
                FSharpOption<BoolExpr> cIn
            )
            {
                // Identical call to the one in ClaAdder, so both wrappers give the same result for
                // the same ppGen and inputs.
                return CircuitSynthesis.CircNatAddCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(
                    this.ppGen, x1, x2, cIn
                );
            }
        }

        /// <summary>
        /// Same body as RstDivider; the two types differ only by name.
        /// </summary>
        [Serializable]
        internal sealed class RstDividerAlt : FSharpFunc3
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc4 natAddCirc;

            [DebuggerNonUserCode]
            internal RstDividerAlt(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
                    Microsoft.FSharp.Core.FSharpFunc<
                        Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>,
                        Microsoft.FSharp.Core.FSharpFunc<
                            Microsoft.FSharp.Core.FSharpOption<Cyvenia.Core.Expressions.BoolExpr>,
                            Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>> natAddCirc
            )
            {
                this.natAddCirc = natAddCirc;
            }

            public override FSharpList<BoolExpr> Invoke(
                FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2
            )
            {
                // Same forwarding as RstDivider: stored adder, then x1 and x2, with the builder's
                // result returned as is.
                return CircuitSynthesis.CircIntDivRST(
                    this.natAddCirc, x1, x2
                );
            }
        }
    }
}
