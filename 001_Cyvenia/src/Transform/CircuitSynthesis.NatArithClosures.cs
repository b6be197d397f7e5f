/*
 * Wraps the arithmetic circuit builders of CircuitSynthesis as F# function values over lists of
 * BoolExpr bits. These cover subtraction, multiplication, addition with an optional carry-in, and
 * the first part of division results. Each class derives from an OptimizedClosures FSharpFunc
 * base, so F# code can call it with every argument at once through Invoke instead of building
 * intermediate partial applications. Wrappers without parameters expose one static Instance. The
 * others capture a prefix-network generator (ppGen) or an adder (addCirc) at construction and pass
 * it on unchanged on every call. No wrapper adds logic beyond forwarding.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;

namespace Cyvenia
{
  namespace Transform
  {
    /// <summary>
    /// Module for synthesising arithmetic circuits.
    /// </summary>
    public static partial class CircuitSynthesis
    {
      /// <summary>
      /// Two-argument closure that builds a ripple-style subtraction circuit; it has no fields, so
      /// one shared Instance can serve every caller.
      /// </summary>
      internal sealed class RippleSubtractor : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        internal RippleSubtractor()
        {
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          // Forwards both operand bit lists unchanged; widths and the length of the result are
          // decided by CircNatSubCRA.
          return CircuitSynthesis.CircNatSubCRA(x1, x2);
        }

        /// <summary>
        /// Created once by the static initialiser; the internal constructor still allows more
        /// copies, but they would behave identically.
        /// </summary>
        internal static readonly RippleSubtractor Instance = new RippleSubtractor();
      }

      /// <summary>
      /// Subtraction closure whose circuit depends on the captured ppGen, so each instance is bound
      /// to one generator and there is no shared Instance.
      /// </summary>
      internal sealed class LookaheadSubtractor : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        /// <summary>
        /// ppGen takes a combine function on pairs of BoolExpr pairs and returns a function from a
        /// list of such pairs to a sequence of pairs. The lookahead adders, this subtractor and the
        /// tree multipliers all capture this same signature.
        /// </summary>
        public FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen;

        internal LookaheadSubtractor(FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen)
        {
          this.ppGen = ppGen;
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          // The explicit type arguments fix the generator's output to an IEnumerable of BoolExpr
          // pairs and the bit type to BoolExpr, matching the field's declared type.
          return CircuitSynthesis.CircNatSubCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(ppGen, x1, x2);
        }
      }

      internal sealed class RippleMultiplier : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        internal RippleMultiplier()
        {
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          // Both operands go to CircNatMulCRA as given; there are no fields, so the singleton
          // below is enough.
          return CircuitSynthesis.CircNatMulCRA(x1, x2);
        }

        internal static readonly RippleMultiplier Instance = new RippleMultiplier();
      }

      internal sealed class CarrySaveMultiplier : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        internal CarrySaveMultiplier()
        {
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          // Passes a fixed false as the first argument of CircMulCSA, followed by the operands
          // unchanged.
          return CircuitSynthesis.CircMulCSA(false, x1, x2);
        }

        internal static readonly CarrySaveMultiplier Instance = new CarrySaveMultiplier();
      }

      /// <summary>
      /// Captures ppGen and hands it to CircMulWallace on every call.
      /// </summary>
      internal sealed class WallaceMultiplier : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        public FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen;

        internal WallaceMultiplier(FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen)
        {
          this.ppGen = ppGen;
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          // As in the carry-save wrapper, the boolean argument is fixed to false here.
          return CircuitSynthesis.CircMulWallace<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(ppGen, false, x1, x2);
        }
      }

      /// <summary>
      /// Multiplier that forwards the captured generator and both operands to CircNatMulGreedy.
      /// </summary>
      internal sealed class GreedyMultiplier : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        public FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen;

        internal GreedyMultiplier(FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen)
        {
          this.ppGen = ppGen;
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          return CircuitSynthesis.CircNatMulGreedy<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(ppGen, x1, x2);
        }
      }

      /// <summary>
      /// Multiplier that forwards the captured generator and both operands to CircNatMulDadda.
      /// </summary>
      internal sealed class DaddaMultiplier : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        public FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen;

        internal DaddaMultiplier(FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen)
        {
          this.ppGen = ppGen;
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          return CircuitSynthesis.CircNatMulDadda<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(ppGen, x1, x2);
        }
      }

      /// <summary>
      /// Three-argument closure taking two operand lists and an optional carry-in. F# represents
      /// None as a null FSharpOption, so a missing carry arrives as null.
      /// </summary>
      internal sealed class RippleCarryAdder : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpOption<BoolExpr>, FSharpList<BoolExpr>>
      {
        internal RippleCarryAdder()
        {
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2, FSharpOption<BoolExpr> cIn)
        {
          // cIn is passed through as is; the absent case is handled inside CircNatAddCRA.
          return CircuitSynthesis.CircNatAddCRA(x1, x2, cIn);
        }

        internal static readonly RippleCarryAdder Instance = new RippleCarryAdder();
      }

      /// <summary>
      /// Division closure that takes an adder in curried form, operands first and then the optional
      /// carry. Because an OptimizedClosures three-argument function is also that curried
      /// FSharpFunc, RippleCarryAdder.Instance or a LookaheadAdder can be passed as addCirc.
      /// </summary>
      internal sealed class NonPerformingQuotient : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        public FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpOption<BoolExpr>, FSharpList<BoolExpr>>>> addCirc;

        internal NonPerformingQuotient(FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpOption<BoolExpr>, FSharpList<BoolExpr>>>> addCirc)
        {
          this.addCirc = addCirc;
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          // CircNatDivModNPF returns a tuple, and only Item1 is kept. The other components are
          // built and then dropped. The first argument is null on every call.
          return CircuitSynthesis.CircNatDivModNPF(null, addCirc, x1, x2).Item1;
        }
      }

      internal sealed class LookaheadAdder : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpOption<BoolExpr>, FSharpList<BoolExpr>>
      {
        public FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen;

        internal LookaheadAdder(FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen)
        {
          this.ppGen = ppGen;
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2, FSharpOption<BoolExpr> cIn)
        {
          return CircuitSynthesis.CircNatAddCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(ppGen, x1, x2, cIn);
        }
      }

      /// <summary>
      /// Forwards exactly as NonPerformingQuotient does: the same call with null first, the
      /// captured adder and both operands, keeping only Item1.
      /// </summary>
      internal sealed class NonPerformingQuotientDivider : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        public FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpOption<BoolExpr>, FSharpList<BoolExpr>>>> addCirc;

        internal NonPerformingQuotientDivider(FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpOption<BoolExpr>, FSharpList<BoolExpr>>>> addCirc)
        {
          this.addCirc = addCirc;
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          return CircuitSynthesis.CircNatDivModNPF(null, addCirc, x1, x2).Item1;
        }
      }

      /// <summary>
      /// Behaves like RippleCarryAdder. It forwards x1, x2 and cIn to CircNatAddCRA and has its own
      /// singleton Instance.
      /// </summary>
      internal sealed class RippleCarryAdderWithOption : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpOption<BoolExpr>, FSharpList<BoolExpr>>
      {
        internal RippleCarryAdderWithOption()
        {
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2, FSharpOption<BoolExpr> cIn)
        {
          return CircuitSynthesis.CircNatAddCRA(x1, x2, cIn);
        }

        internal static readonly RippleCarryAdderWithOption Instance = new RippleCarryAdderWithOption();
      }

      /// <summary>
      /// Division closure over CircNatDivModRST, parameterised by the adder used inside it.
      /// </summary>
      internal sealed class RestoringQuotient : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpList<BoolExpr>>
      {
        public FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpOption<BoolExpr>, FSharpList<BoolExpr>>>> addCirc;

        internal RestoringQuotient(FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpOption<BoolExpr>, FSharpList<BoolExpr>>>> addCirc)
        {
          this.addCirc = addCirc;
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2)
        {
          // As in the non-performing wrappers, null is passed first and only Item1 of the returned
          // tuple is given back.
          return CircuitSynthesis.CircNatDivModRST(null, addCirc, x1, x2).Item1;
        }
      }

      /// <summary>
      /// Same forwarding as LookaheadAdder: CircNatAddCLA with the captured generator, both
      /// operands and the optional carry-in.
      /// </summary>
      internal sealed class LookaheadAdderAlt : OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, FSharpList<BoolExpr>, FSharpOption<BoolExpr>, FSharpList<BoolExpr>>
      {
        public FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen;

        internal LookaheadAdderAlt(FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>> ppGen)
        {
          this.ppGen = ppGen;
        }

        public override FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> x1, FSharpList<BoolExpr> x2, FSharpOption<BoolExpr> cIn)
        {
          return CircuitSynthesis.CircNatAddCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(ppGen, x1, x2, cIn);
        }
      }
    }
  }
}
