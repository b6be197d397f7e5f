/*
 * Wraps functions and circuit-building calls in closure classes so they can be passed where F#
 * code expects FSharpFunc values. The string and BoolExpr classes adapt curried two-argument
 * functions. Applying the first argument calls the wrapped function once and returns a
 * one-argument wrapper around what it gave back. Applying the second argument forwards it
 * unchanged. The gate classes are field-less singletons that turn operand tuples into an OR or PG
 * gate through AddNewGate and read its outputs back by position. The three division classes
 * forward four arguments to the matching CircNatDivMod routine, so a caller picks a division
 * routine by picking an Instance.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Numerics;

using BoolPair = System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>;
using BoolPairPair = System.Tuple<System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>, System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>;
using BoolList = Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>;
using BoolListPair = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>, Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>>;
using AddCircuit = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Cyvenia.Core.Expressions.BoolExpr>, Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>>;


namespace Cyvenia.Transform
{
	using static Cyvenia.Core.Expressions;

	public static partial class CircuitSynthesis
	{
		/// <summary>
		/// Adapts a curried string-then-string function. Invoke applies the first string to Wrapped
		/// immediately and hands back a StringUnitClosure around the partly applied result.
		/// </summary>
		[Serializable]
		internal sealed class StringPartialApplyOne : FSharpFunc<string, FSharpFunc<string, Unit>>
		{
			/// <summary>
			/// The curried function being adapted. It is a public mutable field, so a reassignment
			/// after construction changes what later Invoke calls reach.
			/// </summary>
			public FSharpFunc<string, FSharpFunc<string, Unit>> Wrapped;

			internal StringPartialApplyOne(FSharpFunc<string, FSharpFunc<string, Unit>> wrapped)
			{
				Wrapped = wrapped;
			}

			/// <summary>
			/// Any work Wrapped does on the first argument happens here. The second argument is
			/// applied only when the caller invokes the returned wrapper.
			/// </summary>
			public override FSharpFunc<string, Unit> Invoke(string first)
			{
				return new StringUnitClosure(Wrapped.Invoke(first));
			}
		}

		/// <summary>
		/// Second stage of a curried call: passes the string straight through and returns whatever
		/// Unit the wrapped function returns.
		/// </summary>
		[Serializable]
		internal sealed class StringUnitCall : FSharpFunc<string, Unit>
		{
			public FSharpFunc<string, Unit> Wrapped;

			internal StringUnitCall(FSharpFunc<string, Unit> wrapped)
			{
				Wrapped = wrapped;
			}

			public override Unit Invoke(string second)
			{
				return Wrapped.Invoke(second);
			}
		}

		/// <summary>
		/// Same shape as StringPartialApplyOne, but the partly applied result is wrapped in
		/// StringUnitCall instead.
		/// </summary>
		[Serializable]
		internal sealed class StringPartialApplyTwo : FSharpFunc<string, FSharpFunc<string, Unit>>
		{
			public FSharpFunc<string, FSharpFunc<string, Unit>> Wrapped;

			internal StringPartialApplyTwo(FSharpFunc<string, FSharpFunc<string, Unit>> wrapped)
			{
				Wrapped = wrapped;
			}

			public override FSharpFunc<string, Unit> Invoke(string first)
			{
				return new StringUnitCall(Wrapped.Invoke(first));
			}
		}

		/// <summary>
		/// Single-argument forwarder used as the second stage of BoolExprPartialApplyOne.
		/// </summary>
		[Serializable]
		internal sealed class StringUnitCallTwo : FSharpFunc<string, Unit>
		{
			public FSharpFunc<string, Unit> Wrapped;

			internal StringUnitCallTwo(FSharpFunc<string, Unit> wrapped)
			{
				Wrapped = wrapped;
			}

			public override Unit Invoke(string second)
			{
				return Wrapped.Invoke(second);
			}
		}

		/// <summary>
		/// Adapts a curried function taking a BoolExpr first and a string second. With arguments
		/// (e, "s"), Wrapped.Invoke(e) runs now and "s" reaches it later through StringUnitCallTwo.
		/// </summary>
		[Serializable]
		internal sealed class BoolExprPartialApplyOne : FSharpFunc<BoolExpr, FSharpFunc<string, Unit>>
		{
			public FSharpFunc<BoolExpr, FSharpFunc<string, Unit>> Wrapped;

			internal BoolExprPartialApplyOne(FSharpFunc<BoolExpr, FSharpFunc<string, Unit>> wrapped)
			{
				Wrapped = wrapped;
			}

			public override FSharpFunc<string, Unit> Invoke(BoolExpr first)
			{
				return new StringUnitCallTwo(Wrapped.Invoke(first));
			}
		}

		/// <summary>
		/// Single-argument forwarder used as the second stage of BoolExprPartialApplyTwo.
		/// </summary>
		[Serializable]
		internal sealed class StringUnitCallThree : FSharpFunc<string, Unit>
		{
			public FSharpFunc<string, Unit> Wrapped;

			internal StringUnitCallThree(FSharpFunc<string, Unit> wrapped)
			{
				Wrapped = wrapped;
			}

			public override Unit Invoke(string second)
			{
				return Wrapped.Invoke(second);
			}
		}

		/// <summary>
		/// Same BoolExpr-then-string shape as BoolExprPartialApplyOne, differing only in returning
		/// a StringUnitCallThree wrapper.
		/// </summary>
		[Serializable]
		internal sealed class BoolExprPartialApplyTwo : FSharpFunc<BoolExpr, FSharpFunc<string, Unit>>
		{
			public FSharpFunc<BoolExpr, FSharpFunc<string, Unit>> Wrapped;

			internal BoolExprPartialApplyTwo(FSharpFunc<BoolExpr, FSharpFunc<string, Unit>> wrapped)
			{
				Wrapped = wrapped;
			}

			public override FSharpFunc<string, Unit> Invoke(BoolExpr first)
			{
				return new StringUnitCallThree(Wrapped.Invoke(first));
			}
		}

		/// <summary>
		/// Forwards a BoolExpr to the partly applied function produced by
		/// StringBoolExprPartialApply.
		/// </summary>
		[Serializable]
		internal sealed class BoolExprUnitCall : FSharpFunc<BoolExpr, Unit>
		{
			public FSharpFunc<BoolExpr, Unit> Wrapped;

			internal BoolExprUnitCall(FSharpFunc<BoolExpr, Unit> wrapped)
			{
				Wrapped = wrapped;
			}

			public override Unit Invoke(BoolExpr second)
			{
				return Wrapped.Invoke(second);
			}
		}

		/// <summary>
		/// Adapts a curried function whose argument order is the reverse of the BoolExpr classes
		/// above: string first, then BoolExpr.
		/// </summary>
		[Serializable]
		internal sealed class StringBoolExprPartialApply : FSharpFunc<string, FSharpFunc<BoolExpr, Unit>>
		{
			public FSharpFunc<string, FSharpFunc<BoolExpr, Unit>> Wrapped;

			internal StringBoolExprPartialApply(FSharpFunc<string, FSharpFunc<BoolExpr, Unit>> wrapped)
			{
				Wrapped = wrapped;
			}

			public override FSharpFunc<BoolExpr, Unit> Invoke(string first)
			{
				return new BoolExprUnitCall(Wrapped.Invoke(first));
			}
		}

		/// <summary>
		/// Builds an OR gate from a pair of operands, with Item1 and Item2 as its two inputs, and
		/// returns the first element of the list AddNewGate gives back for that gate.
		/// </summary>
		[Serializable]
		internal sealed class OrGateFunction : FSharpFunc<BoolPair, BoolExpr>
		{
			/// <summary>
			/// The class has no fields, so every caller can share this one instance.
			/// </summary>
			internal static readonly OrGateFunction Instance = new OrGateFunction();

			internal OrGateFunction()
			{
			}

			public override BoolExpr Invoke(BoolPair operands)
			{
				// Indexing an FSharpList walks it from the head and throws ArgumentException if
				// the list is empty.
				return AddNewGate(CircuitGate.NewOR(operands.Item1, operands.Item2))[0];
			}
		}

		/// <summary>
		/// Builds a PG gate from two operand pairs and returns its first two outputs as a pair.
		/// </summary>
		[Serializable]
		internal sealed class PgGateDirectPair : FSharpFunc<BoolPairPair, BoolPair>
		{
			internal static readonly PgGateDirectPair Instance = new PgGateDirectPair();

			internal PgGateDirectPair()
			{
			}

			public override BoolPair Invoke(BoolPairPair operands)
			{
				BoolPair left = operands.Item1;
				BoolPair right = operands.Item2;
				// The nested pairs are flattened in order, so ((a, b), (c, d)) becomes NewPG(a, b,
				// c, d).
				BoolList outputs = AddNewGate(CircuitGate.NewPG(left.Item1, left.Item2, right.Item1, right.Item2));
				// AddNewGate must return at least two outputs here, or the indexer throws. Output
				// 0 becomes Item1 and output 1 becomes Item2.
				return new BoolPair(outputs[0], outputs[1]);
			}
		}

		/// <summary>
		/// Flattens its operands in the same order as PgGateDirectPair; nothing is reordered
		/// between the two input pairs.
		/// </summary>
		[Serializable]
		internal sealed class PgGateSwappedPair : FSharpFunc<BoolPairPair, BoolPair>
		{
			internal static readonly PgGateSwappedPair Instance = new PgGateSwappedPair();

			internal PgGateSwappedPair()
			{
			}

			public override BoolPair Invoke(BoolPairPair operands)
			{
				BoolPair left = operands.Item1;
				BoolPair right = operands.Item2;
				BoolList outputs = AddNewGate(CircuitGate.NewPG(left.Item1, left.Item2, right.Item1, right.Item2));
				return new BoolPair(outputs[0], outputs[1]);
			}
		}

		/// <summary>
		/// Same flattening and output order as PgGateDirectPair, kept as a separate singleton.
		/// </summary>
		[Serializable]
		internal sealed class PgGateSwappedPairTwo : FSharpFunc<BoolPairPair, BoolPair>
		{
			internal static readonly PgGateSwappedPairTwo Instance = new PgGateSwappedPairTwo();

			internal PgGateSwappedPairTwo()
			{
			}

			public override BoolPair Invoke(BoolPairPair operands)
			{
				BoolPair left = operands.Item1;
				BoolPair right = operands.Item2;
				BoolList outputs = AddNewGate(CircuitGate.NewPG(left.Item1, left.Item2, right.Item1, right.Item2));
				return new BoolPair(outputs[0], outputs[1]);
			}
		}

		/// <summary>
		/// Same behaviour as OrGateFunction: an OR gate over both pair items, returning output 0.
		/// </summary>
		[Serializable]
		internal sealed class OrGateFunctionTwo : FSharpFunc<BoolPair, BoolExpr>
		{
			internal static readonly OrGateFunctionTwo Instance = new OrGateFunctionTwo();

			internal OrGateFunctionTwo()
			{
			}

			public override BoolExpr Invoke(BoolPair operands)
			{
				return AddNewGate(CircuitGate.NewOR(operands.Item1, operands.Item2))[0];
			}
		}

		/// <summary>
		/// Same flattening and output order as PgGateDirectPair.
		/// </summary>
		[Serializable]
		internal sealed class PgGateSwappedPairThree : FSharpFunc<BoolPairPair, BoolPair>
		{
			internal static readonly PgGateSwappedPairThree Instance = new PgGateSwappedPairThree();

			internal PgGateSwappedPairThree()
			{
			}

			public override BoolPair Invoke(BoolPairPair operands)
			{
				BoolPair left = operands.Item1;
				BoolPair right = operands.Item2;
				BoolList outputs = AddNewGate(CircuitGate.NewPG(left.Item1, left.Item2, right.Item1, right.Item2));
				return new BoolPair(outputs[0], outputs[1]);
			}
		}

		/// <summary>
		/// Same flattening and output order as PgGateDirectPair.
		/// </summary>
		[Serializable]
		internal sealed class PgGateSwappedPairFour : FSharpFunc<BoolPairPair, BoolPair>
		{
			internal static readonly PgGateSwappedPairFour Instance = new PgGateSwappedPairFour();

			internal PgGateSwappedPairFour()
			{
			}

			public override BoolPair Invoke(BoolPairPair operands)
			{
				BoolPair left = operands.Item1;
				BoolPair right = operands.Item2;
				BoolList outputs = AddNewGate(CircuitGate.NewPG(left.Item1, left.Item2, right.Item1, right.Item2));
				return new BoolPair(outputs[0], outputs[1]);
			}
		}

		/// <summary>
		/// A four-argument closure. Deriving from OptimizedClosures lets F# InvokeFast pass all
		/// four arguments in one call instead of building three intermediate curried closures.
		/// </summary>
		[Serializable]
		internal sealed class NatDivModNpfFunction : OptimizedClosures.FSharpFunc<FSharpOption<BoolList>, AddCircuit, BoolList, BoolList, BoolListPair>
		{
			internal static readonly NatDivModNpfFunction Instance = new NatDivModNpfFunction();

			internal NatDivModNpfFunction()
			{
			}

			/// <summary>
			/// Arguments reach CircNatDivModNPF in the order received, and its result pair is
			/// returned as is.
			/// </summary>
			public override BoolListPair Invoke(FSharpOption<BoolList> rInit, AddCircuit addCirc, BoolList x1, BoolList x2)
			{
				return CircNatDivModNPF(rInit, addCirc, x1, x2);
			}
		}

		/// <summary>
		/// Four-argument closure over CircNatDivModRST, with the same argument order as
		/// NatDivModNpfFunction.
		/// </summary>
		[Serializable]
		internal sealed class NatDivModRstFunction : OptimizedClosures.FSharpFunc<FSharpOption<BoolList>, AddCircuit, BoolList, BoolList, BoolListPair>
		{
			internal static readonly NatDivModRstFunction Instance = new NatDivModRstFunction();

			internal NatDivModRstFunction()
			{
			}

			public override BoolListPair Invoke(FSharpOption<BoolList> rInit, AddCircuit addCirc, BoolList x1, BoolList x2)
			{
				return CircNatDivModRST(rInit, addCirc, x1, x2);
			}
		}

		/// <summary>
		/// Four-argument closure over CircNatDivModNRL. It has the same signature as its two
		/// siblings, so the three are interchangeable wherever that function type is expected.
		/// </summary>
		[Serializable]
		internal sealed class NatDivModNrlFunction : OptimizedClosures.FSharpFunc<FSharpOption<BoolList>, AddCircuit, BoolList, BoolList, BoolListPair>
		{
			internal static readonly NatDivModNrlFunction Instance = new NatDivModNrlFunction();

			internal NatDivModNrlFunction()
			{
			}

			public override BoolListPair Invoke(FSharpOption<BoolList> rInit, AddCircuit addCirc, BoolList x1, BoolList x2)
			{
				return CircNatDivModNRL(rInit, addCirc, x1, x2);
			}
		}
	}
}
