/*
 * Defines F# function objects (FSharpFunc subclasses) for circuit synthesis. They turn lists of
 * BoolExpr into sets, render string lists and variable assignments as text, map expression lists
 * to strings, and look up an expression's truth value in a map. Classes with no state share one
 * static Instance. The rest keep, in a public field, the function or map they were built with.
 * Most of the rest wrap curried functions: each Invoke applies the stored function to one argument
 * and wraps the partial result in the next wrapper down, so a chain of Invoke calls feeds
 * arguments one at a time until the innermost function runs.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Transform;

public static partial class CircuitSynthesis
{
	internal sealed partial class BoolExprSetFactory : FSharpFunc<FSharpList<BoolExpr>, FSharpSet<BoolExpr>>
	{
		/// <summary>
		/// Turns the list into an FSharpSet, so repeated expressions collapse and elements are
		/// ordered by BoolExpr comparison rather than list order; [a; b; a] yields the two-element
		/// set {a, b}, and an empty list yields an empty set.
		/// </summary>
		public override FSharpSet<BoolExpr> Invoke(FSharpList<BoolExpr> elements)
		{
			return new FSharpSet<BoolExpr>(elements);
		}

		/// <summary>
		/// Holds no state, so one shared instance can be reused wherever this conversion is passed
		/// as a function value.
		/// </summary>
		internal static readonly BoolExprSetFactory Instance = new BoolExprSetFactory();
	}

	/// <summary>
	/// Performs the same list-to-set conversion as BoolExprSetFactory, as a separate serializable
	/// function object.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprSetBuilder : FSharpFunc<FSharpList<BoolExpr>, FSharpSet<BoolExpr>>
	{
		internal BoolExprSetBuilder()
		{
		}

		public override FSharpSet<BoolExpr> Invoke(FSharpList<BoolExpr> elements)
		{
			return new FSharpSet<BoolExpr>(elements);
		}

		internal static readonly BoolExprSetBuilder Instance = new BoolExprSetBuilder();
	}

	[Serializable]
	internal sealed partial class CircuitGateLabel : FSharpFunc<CircuitGate, string>
	{
		internal CircuitGateLabel()
		{
		}

		internal static readonly CircuitGateLabel Instance = new CircuitGateLabel();
	}

	/// <summary>
	/// Renders a string list as bracketed, comma-separated text with no spaces: ["a"; "b"] becomes
	/// "[a,b]", and an empty list becomes "[]".
	/// </summary>
	[Serializable]
	internal sealed class StringListFormatter : FSharpFunc<FSharpList<string>, string>
	{
		internal StringListFormatter()
		{
		}

		public override string Invoke(FSharpList<string> eL)
		{
			// FSharpList implements IEnumerable<string>, so string.Join enumerates it head to tail
			// and keeps list order in the output.
			return "[" + string.Join(",", eL) + "]";
		}

		internal static readonly StringListFormatter Instance = new StringListFormatter();
	}

	[Serializable]
	internal sealed partial class BoolExprText : FSharpFunc<BoolExpr, string>
	{
		internal BoolExprText()
		{
		}

		internal static readonly BoolExprText Instance = new BoolExprText();
	}

	[Serializable]
	internal sealed partial class BoolExprKey : FSharpFunc<BoolExpr, string>
	{
		internal BoolExprKey()
		{
		}

		internal static readonly BoolExprKey Instance = new BoolExprKey();
	}

	/// <summary>
	/// Lifts a per-expression formatter to whole lists: the result has one string per input
	/// expression, in the same order.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprListMapper : FSharpFunc<FSharpList<BoolExpr>, FSharpList<string>>
	{
		/// <summary>
		/// The formatter supplied at construction; it is public but hidden from the debugger view.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, string> mapping;

		internal BoolExprListMapper(FSharpFunc<BoolExpr, string> mapping)
		{
			this.mapping = mapping;
		}

		public override FSharpList<string> Invoke(FSharpList<BoolExpr> list)
		{
			// ListModule.Map runs the mapping once per element, front to back, and builds a new
			// list; an empty input gives an empty output.
			return ListModule.Map(mapping, list);
		}
	}

	[Serializable]
	internal sealed partial class BoolExprDisplay : FSharpFunc<BoolExpr, string>
	{
		internal BoolExprDisplay()
		{
		}

		internal static readonly BoolExprDisplay Instance = new BoolExprDisplay();
	}

	/// <summary>
	/// Behaves the same as BoolExprListMapper, producing one label per expression in order with the
	/// mapping chosen by the caller.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprListLabeler : FSharpFunc<FSharpList<BoolExpr>, FSharpList<string>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, string> mapping;

		internal BoolExprListLabeler(FSharpFunc<BoolExpr, string> mapping)
		{
			this.mapping = mapping;
		}

		public override FSharpList<string> Invoke(FSharpList<BoolExpr> list)
		{
			return ListModule.Map(mapping, list);
		}
	}

	/// <summary>
	/// Forwards a single string to the stored handler and returns its Unit result, the last step of
	/// a StringCurriedAction chain.
	/// </summary>
	[Serializable]
	internal sealed class StringActionWrapper : FSharpFunc<string, Unit>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, Unit> Handler;

		internal StringActionWrapper(FSharpFunc<string, Unit> handler)
		{
			Handler = handler;
		}

		public override Unit Invoke(string value)
		{
			return Handler.Invoke(value);
		}
	}

	/// <summary>
	/// Two-argument string action taken one argument at a time: Invoke(a) returns a wrapper, and
	/// calling it with b runs Producer.Invoke(a).Invoke(b).
	/// </summary>
	[Serializable]
	internal sealed class StringCurriedAction : FSharpFunc<string, FSharpFunc<string, Unit>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, Unit>> Producer;

		internal StringCurriedAction(FSharpFunc<string, FSharpFunc<string, Unit>> producer)
		{
			Producer = producer;
		}

		public override FSharpFunc<string, Unit> Invoke(string value)
		{
			// The producer runs as soon as the first argument arrives, so any effects it has
			// happen before the second string is supplied.
			FSharpFunc<string, Unit> res = Producer.Invoke(value);
			return new StringActionWrapper(res);
		}
	}

	/// <summary>
	/// Treats a map from expressions to booleans as a function, for example to read off a
	/// variable's value in an assignment.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprValueLookup : FSharpFunc<BoolExpr, bool>
	{
		public FSharpMap<BoolExpr, bool> Lookup;

		internal BoolExprValueLookup(FSharpMap<BoolExpr, bool> lookup)
		{
			Lookup = lookup;
		}

		public override bool Invoke(BoolExpr x)
		{
			// MapModule.Find throws KeyNotFoundException when x is not a key, so every expression
			// queried must already be in the map; there is no default value.
			return MapModule.Find(x, Lookup);
		}
	}

	/// <summary>
	/// Formats a (name, value) pair as "name := 1" or "name := 0"; for example (7, true) gives "7
	/// := 1".
	/// </summary>
	[Serializable]
	internal sealed class AssignmentFormatter<T> : FSharpFunc<Tuple<T, bool>, string>
	{
		internal AssignmentFormatter()
		{
		}

		public override string Invoke(Tuple<T, bool> tupledArg)
		{
			T item = tupledArg.Item1;
			bool flag = tupledArg.Item2;
			object obj = item;
			string arg;
			// Formattable items such as numbers use the invariant culture, so the text does not
			// change with the machine's locale.
			if (obj is IFormattable formattable)
			{
				arg = formattable.ToString(null, CultureInfo.InvariantCulture);
			}
			else if (obj == null)
			{
				// A null item produces " := 0" or " := 1" with an empty left side instead of
				// throwing.
				arg = "";
			}
			else
			{
				arg = item.ToString();
			}
			// A ToString override may return null, so the text is set to empty before
			// concatenation.
			if (arg == null)
			{
				arg = "";
			}
			return arg + " := " + (flag ? "1" : "0");
		}

		internal static readonly AssignmentFormatter<T> Instance = new AssignmentFormatter<T>();
	}

	/// <summary>
	/// Forwards a string to the stored one-argument transform; this is the second stage returned by
	/// StringCurriedTransform.
	/// </summary>
	[Serializable]
	internal sealed class StringTransformWrapper : FSharpFunc<string, string>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, string> InnerTransform;

		internal StringTransformWrapper(FSharpFunc<string, string> innerTransform)
		{
			InnerTransform = innerTransform;
		}

		public override string Invoke(string value)
		{
			return InnerTransform.Invoke(value);
		}
	}

	/// <summary>
	/// Two-string transform applied one argument at a time: Invoke(a).Invoke(b) evaluates
	/// OuterTransform.Invoke(a).Invoke(b).
	/// </summary>
	[Serializable]
	internal sealed class StringCurriedTransform : FSharpFunc<string, FSharpFunc<string, string>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, string>> OuterTransform;

		internal StringCurriedTransform(FSharpFunc<string, FSharpFunc<string, string>> outerTransform)
		{
			OuterTransform = outerTransform;
		}

		public override FSharpFunc<string, string> Invoke(string value)
		{
			FSharpFunc<string, string> res = OuterTransform.Invoke(value);
			return new StringTransformWrapper(res);
		}
	}

	[Serializable]
	internal sealed class BoolExprTextWrapper : FSharpFunc<BoolExpr, string>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, string> InnerText;

		internal BoolExprTextWrapper(FSharpFunc<BoolExpr, string> innerText)
		{
			InnerText = innerText;
		}

		public override string Invoke(BoolExpr value)
		{
			return InnerText.Invoke(value);
		}
	}

	[Serializable]
	internal sealed class BoolExprCurriedText : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, string>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, string>> OuterText;

		internal BoolExprCurriedText(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, string>> outerText)
		{
			OuterText = outerText;
		}

		public override FSharpFunc<BoolExpr, string> Invoke(BoolExpr value)
		{
			FSharpFunc<BoolExpr, string> res = OuterText.Invoke(value);
			return new BoolExprTextWrapper(res);
		}
	}

	[Serializable]
	internal sealed class StringUnitWrapper : FSharpFunc<string, Unit>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, Unit> Sink;

		internal StringUnitWrapper(FSharpFunc<string, Unit> sink)
		{
			Sink = sink;
		}

		public override Unit Invoke(string value)
		{
			return Sink.Invoke(value);
		}
	}

	/// <summary>
	/// Middle stage of a name, gate, string chain: it fixes the gate and returns a
	/// StringUnitWrapper that waits for the final string.
	/// </summary>
	[Serializable]
	internal sealed class CircuitGateAction : FSharpFunc<CircuitGate, FSharpFunc<string, Unit>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<CircuitGate, FSharpFunc<string, Unit>> GateSink;

		internal CircuitGateAction(FSharpFunc<CircuitGate, FSharpFunc<string, Unit>> gateSink)
		{
			GateSink = gateSink;
		}

		public override FSharpFunc<string, Unit> Invoke(CircuitGate value)
		{
			FSharpFunc<string, Unit> res = GateSink.Invoke(value);
			return new StringUnitWrapper(res);
		}
	}

	/// <summary>
	/// Outer stage of a three-argument action taking a name, then a CircuitGate, then a string;
	/// each call wraps the stored function's partial result one level deeper.
	/// </summary>
	[Serializable]
	internal sealed class NamedGateAction : FSharpFunc<string, FSharpFunc<CircuitGate, FSharpFunc<string, Unit>>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<CircuitGate, FSharpFunc<string, Unit>>> NameSink;

		internal NamedGateAction(FSharpFunc<string, FSharpFunc<CircuitGate, FSharpFunc<string, Unit>>> nameSink)
		{
			NameSink = nameSink;
		}

		public override FSharpFunc<CircuitGate, FSharpFunc<string, Unit>> Invoke(string value)
		{
			FSharpFunc<CircuitGate, FSharpFunc<string, Unit>> res = NameSink.Invoke(value);
			return new CircuitGateAction(res);
		}
	}

	/// <summary>
	/// Another serializable list-to-set conversion; duplicates collapse exactly as in
	/// BoolExprSetFactory.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprListSetBuilder : FSharpFunc<FSharpList<BoolExpr>, FSharpSet<BoolExpr>>
	{
		internal BoolExprListSetBuilder()
		{
		}

		public override FSharpSet<BoolExpr> Invoke(FSharpList<BoolExpr> elements)
		{
			return new FSharpSet<BoolExpr>(elements);
		}

		internal static readonly BoolExprListSetBuilder Instance = new BoolExprListSetBuilder();
	}

	[Serializable]
	internal sealed class BoolExprUnitWrapper : FSharpFunc<BoolExpr, Unit>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, Unit> Target;

		internal BoolExprUnitWrapper(FSharpFunc<BoolExpr, Unit> target)
		{
			Target = target;
		}

		public override Unit Invoke(BoolExpr value)
		{
			return Target.Invoke(value);
		}
	}

	/// <summary>
	/// Fixes the first of two expressions and returns a BoolExprUnitWrapper that runs the stored
	/// action on the second.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprCurriedAction : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> OuterTarget;

		internal BoolExprCurriedAction(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> outerTarget)
		{
			OuterTarget = outerTarget;
		}

		public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr value)
		{
			FSharpFunc<BoolExpr, Unit> res = OuterTarget.Invoke(value);
			return new BoolExprUnitWrapper(res);
		}
	}

	/// <summary>
	/// Curried action over an index and two expressions: Invoke(i).Invoke(x).Invoke(y) runs
	/// IndexedTarget.Invoke(i).Invoke(x).Invoke(y).
	/// </summary>
	[Serializable]
	internal sealed class IndexedBoolExprCurriedAction : FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> IndexedTarget;

		internal IndexedBoolExprCurriedAction(FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> indexedTarget)
		{
			IndexedTarget = indexedTarget;
		}

		public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> Invoke(int value)
		{
			FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> res = IndexedTarget.Invoke(value);
			return new BoolExprCurriedAction(res);
		}
	}

	[Serializable]
	internal sealed class BoolExprAction : FSharpFunc<BoolExpr, Unit>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, Unit> Action;

		internal BoolExprAction(FSharpFunc<BoolExpr, Unit> action)
		{
			Action = action;
		}

		public override Unit Invoke(BoolExpr value)
		{
			return Action.Invoke(value);
		}
	}

	/// <summary>
	/// Innermost curried level of the three-expression action chain: it fixes the second-to-last
	/// expression and returns a BoolExprAction for the last one.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprPairActionWrapper : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> OuterAction;

		internal BoolExprPairActionWrapper(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> outerAction)
		{
			OuterAction = outerAction;
		}

		public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr value)
		{
			FSharpFunc<BoolExpr, Unit> res = OuterAction.Invoke(value);
			return new BoolExprAction(res);
		}
	}

	/// <summary>
	/// Takes the first of three expressions and hands back a BoolExprPairActionWrapper, which in
	/// turn yields a BoolExprAction for the last one.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprPairWrapper : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> OuterTripleAction;

		internal BoolExprPairWrapper(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> outerTripleAction)
		{
			OuterTripleAction = outerTripleAction;
		}

		public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> Invoke(BoolExpr value)
		{
			FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> res = OuterTripleAction.Invoke(value);
			return new BoolExprPairActionWrapper(res);
		}
	}

	[Serializable]
	internal sealed partial class IndexedBoolExprTripleAction : FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>>
	{
		/// <summary>
		/// Holds the four-argument action that takes an int index and then three expressions,
		/// applied one argument at a time through the wrapper chain above.
		/// </summary>
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> IndexedTripleAction;
	}
}
