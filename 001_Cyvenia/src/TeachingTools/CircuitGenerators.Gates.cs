// The teaching CircuitGate union's base (tag, Tags, factories, Is*, structural equality and order) and
// its cases over string wires, ChCh96Tree's cases and members, the netlist (AddNewGate), getPort of
// WriteGateToDot, and the other halves of the partial closures of CircuitGenerators.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
	public static partial class CircuitGenerators
	{
		/// <summary>
		/// Gates of a circuit whose wires are named by strings. PG combines a (g,p) pair with
		/// another one, MX selects between its two wire vectors by its first wire, SW swaps its two
		/// vectors when its first wire is true.
		/// </summary>
		[Serializable]
		[CompilationMapping(SourceConstructFlags.SumType)]
		public abstract partial class CircuitGate : IEquatable<CircuitGate>, IStructuralEquatable, IComparable<CircuitGate>, IComparable, IStructuralComparable
		{
			/// <summary>
			/// Set once by the case constructor and then read by Tag, the Is* tests, and the first
			/// step of comparison, equality and hashing; each case passes its own number, for
			/// example FullAdder passes 5 and NOT passes 0.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly int _tag;

			[DebuggerNonUserCode]
			internal CircuitGate(int _tag)
			{
				this._tag = _tag;
			}

			/// <summary>
			/// The numeric tags of the nine cases; the case constructors and the Is* properties
			/// repeat these numbers as literals, so any change here has to be made there too.
			/// </summary>
			public static class Tags
			{
				public const int NOT = 0;
				public const int AND = 1;
				public const int XOR = 2;
				public const int OR = 3;
				public const int HA = 4;
				public const int FA = 5;
				public const int PG = 6;
				public const int MX = 7;
				public const int SW = 8;
			}

			public int Tag => _tag;

			/// <summary>
			/// Each factory hides its case class behind the union's case name; NewOR, NewHA, NewFA,
			/// NewPG, NewMX and NewSW build OrGate, HalfAdder, FullAdder, FourOperandGate,
			/// MultiplexerGate and SwapGate.
			/// </summary>
			public static CircuitGate NewNOT(string item) => new NOT(item);
			public static CircuitGate NewAND(string item1, string item2) => new AND(item1, item2);
			public static CircuitGate NewXOR(string item1, string item2) => new XOR(item1, item2);
			public static CircuitGate NewOR(string item1, string item2) => new OrGate(item1, item2);
			public static CircuitGate NewHA(string item1, string item2) => new HalfAdder(item1, item2);
			public static CircuitGate NewFA(string item1, string item2, string item3) => new FullAdder(item1, item2, item3);
			public static CircuitGate NewPG(string item1, string item2, string item3, string item4) => new FourOperandGate(item1, item2, item3, item4);
			public static CircuitGate NewMX(string item1, string[] item2, string[] item3) => new MultiplexerGate(item1, item2, item3);
			public static CircuitGate NewSW(string item1, string[] item2, string[] item3) => new SwapGate(item1, item2, item3);

			/// <summary>
			/// Each test compares the stored tag with a literal instead of checking the type, so it
			/// is right only while the constructors pass the matching number.
			/// </summary>
			public bool IsNOT => _tag == 0;
			public bool IsAND => _tag == 1;
			public bool IsXOR => _tag == 2;
			public bool IsOR => _tag == 3;
			public bool IsHA => _tag == 4;
			public bool IsFA => _tag == 5;
			public bool IsPG => _tag == 6;
			public bool IsMX => _tag == 7;
			public bool IsSW => _tag == 8;

			[Serializable]
			[DebuggerTypeProxy(typeof(NotGateDebugProxy))]
			public class NOT : CircuitGate
			{
				internal readonly string item;
				internal NOT(string item) : base(0) { this.item = item; }
				public string Item => item;
			}

			[Serializable]
			[DebuggerTypeProxy(typeof(AndGateDebugProxy))]
			public class AND : CircuitGate
			{
				internal readonly string item1, item2;
				internal AND(string item1, string item2) : base(1) { this.item1 = item1; this.item2 = item2; }
				public string Item1 => item1;
				public string Item2 => item2;
			}

			[Serializable]
			[DebuggerTypeProxy(typeof(XorGateDebugProxy))]
			public class XOR : CircuitGate
			{
				internal readonly string item1, item2;
				internal XOR(string item1, string item2) : base(2) { this.item1 = item1; this.item2 = item2; }
				public string Item1 => item1;
				public string Item2 => item2;
			}

			[Serializable]
			[DebuggerTypeProxy(typeof(OrGateDebugProxy))]
			public class OrGate : CircuitGate
			{
				internal readonly string item1, item2;
				internal OrGate(string item1, string item2) : base(3) { this.item1 = item1; this.item2 = item2; }
				public string Item1 => item1;
				public string Item2 => item2;
			}

			[Serializable]
			[DebuggerTypeProxy(typeof(HalfAdderDebugProxy))]
			public class HalfAdder : CircuitGate
			{
				internal readonly string item1, item2;
				internal HalfAdder(string item1, string item2) : base(4) { this.item1 = item1; this.item2 = item2; }
				public string Item1 => item1;
				public string Item2 => item2;
			}

			[Serializable]
			[DebuggerTypeProxy(typeof(FullAdderDebugProxy))]
			public class FullAdder : CircuitGate
			{
				internal readonly string item1, item2, item3;
				internal FullAdder(string item1, string item2, string item3) : base(5) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
				public string Item1 => item1;
				public string Item2 => item2;
				public string Item3 => item3;
			}

			[Serializable]
			[DebuggerTypeProxy(typeof(FourOperandGateDebugProxy))]
			public partial class FourOperandGate
			{
				/// <summary>
				/// PG keeps four wire names, two (g,p) pairs; Fields lists all four, so every one
				/// of them counts for equality, order and hashing.
				/// </summary>
				internal readonly string item1, item2, item3, item4;
				internal FourOperandGate(string item1, string item2, string item3, string item4) : base(6)
				{
					this.item1 = item1; this.item2 = item2; this.item3 = item3; this.item4 = item4;
				}
				public string Item1 => item1;
				public string Item2 => item2;
				public string Item3 => item3;
			}

			/// <summary>The fields of a gate in declaration order; equality, order and hashing compare them after the tag.</summary>
			internal object[] Fields()
			{
				// Matching is by class, and the default branch casts to SwapGate, so every case
				// other than SwapGate needs its own arm here; MX and SW put their wire arrays into
				// the result as whole array objects.
				switch (this)
				{
					case NOT g: return new object[] { g.item };
					case AND g: return new object[] { g.item1, g.item2 };
					case XOR g: return new object[] { g.item1, g.item2 };
					case OrGate g: return new object[] { g.item1, g.item2 };
					case HalfAdder g: return new object[] { g.item1, g.item2 };
					case FullAdder g: return new object[] { g.item1, g.item2, g.item3 };
					case FourOperandGate g: return new object[] { g.item1, g.item2, g.item3, g.item4 };
					case MultiplexerGate g: return new object[] { g.item1, g.item2, g.item3 };
					default:
						SwapGate s = (SwapGate)this;
						return new object[] { s.item1, s.item2, s.item3 };
				}
			}

			public int CompareTo(object obj, IComparer comp)
			{
				CircuitGate other = (CircuitGate)obj;
				// A null argument counts as smaller, so null sorts before every gate.
				if (other == null) return 1;
				// The tag decides first: an AND (1) sorts before an OR (3) whatever their wires,
				// and fields are compared only between gates of the same case, whose Fields arrays
				// have the same length.
				if (_tag != other._tag) return _tag < other._tag ? -1 : 1;
				object[] a = Fields();
				object[] b = other.Fields();
				for (int i = 0; i < a.Length; i++)
				{
					// Fields are compared left to right and the first difference decides, so
					// AND("a","z") sorts before AND("b","a"); the wire arrays of MX and SW go
					// through the same comparer.
					int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
					if (c != 0) return c;
				}
				return 0;
			}

			public int CompareTo(CircuitGate obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

			/// <summary>
			/// The object overload casts first, so an argument that is not a gate throws
			/// InvalidCastException.
			/// </summary>
			public int CompareTo(object obj) => CompareTo((CircuitGate)obj, LanguagePrimitives.GenericComparer);

			public int GetHashCode(IEqualityComparer comp)
			{
				// The hash starts from the tag and folds in each field's hash in order, so equal
				// gates, having equal tags and fields, get equal hashes.
				int num = _tag;
				foreach (object f in Fields())
				{
					// Traced for NOT (tag 0) with one field of hash h: both shifts of 0 give 0, so
					// the result is h - 1640531527; a further field would shift this running value
					// left by 6 and right by 2 before adding.
					num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, f) + ((num << 6) + (num >> 2)));
				}
				return num;
			}

			public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

			public bool Equals(object obj, IEqualityComparer comp)
			{
				// A null, a non-gate or a gate of another case is unequal at once, which also
				// keeps the loop below over two arrays of the same length.
				if (!(obj is CircuitGate other) || other._tag != _tag) return false;
				object[] a = Fields();
				object[] b = other.Fields();
				for (int i = 0; i < a.Length; i++)
				{
					// With the default comparer, F# generic equality compares the MX and SW wire
					// arrays element by element, not by reference.
					if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
				}
				return true;
			}

			public bool Equals(CircuitGate obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

			public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);
		}

		internal abstract partial class ChCh96Tree
		{
			[Serializable]
			internal sealed class ChCh96Leaf : ChCh96Tree
			{
				/// <summary>
				/// A leaf holds one wire vector and nothing else.
				/// </summary>
				internal readonly string[] item;
				internal ChCh96Leaf(string[] item) { this.item = item; }
				internal string[] Item => item;
			}

			[Serializable]
			internal sealed class ChCh96Node : ChCh96Tree
			{
				/// <summary>
				/// A node keeps three wire vectors and two subtrees; the subtrees are fields too,
				/// so comparison, hashing and equality recurse through the whole tree.
				/// </summary>
				internal readonly string[] item1, item2, item3;
				internal readonly ChCh96Tree item4, item5;
				internal ChCh96Node(string[] item1, string[] item2, string[] item3, ChCh96Tree item4, ChCh96Tree item5)
				{
					this.item1 = item1; this.item2 = item2; this.item3 = item3; this.item4 = item4; this.item5 = item5;
				}
				internal string[] Item1 => item1;
				internal string[] Item2 => item2;
				internal string[] Item3 => item3;
				internal ChCh96Tree Item4 => item4;
				internal ChCh96Tree Item5 => item5;
			}

			/// <summary>
			/// Anything that is not a leaf is cast to a node, so these two classes are the only
			/// cases this supports.
			/// </summary>
			internal object[] Fields() =>
				this is ChCh96Leaf leaf ? new object[] { leaf.item }
				: new object[] { ((ChCh96Node)this).item1, ((ChCh96Node)this).item2, ((ChCh96Node)this).item3, ((ChCh96Node)this).item4, ((ChCh96Node)this).item5 };

			public int CompareTo(object obj, IComparer comp)
			{
				ChCh96Tree other = (ChCh96Tree)obj;
				if (other == null) return 1;
				// Unlike CircuitGate, a tag difference is returned as the difference itself rather
				// than -1 or 1, so only its sign carries meaning.
				if (Tag != other.Tag) return Tag - other.Tag;
				object[] a = Fields();
				object[] b = other.Fields();
				for (int i = 0; i < a.Length; i++)
				{
					int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
					if (c != 0) return c;
				}
				return 0;
			}

			public int CompareTo(ChCh96Tree obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

			public int CompareTo(object obj) => CompareTo((ChCh96Tree)obj, LanguagePrimitives.GenericComparer);

			public int GetHashCode(IEqualityComparer comp)
			{
				// Same fold as for CircuitGate, seeded with Tag; subtree hashes come from this
				// same method through the comparer.
				int num = Tag;
				foreach (object f in Fields())
				{
					num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, f) + ((num << 6) + (num >> 2)));
				}
				return num;
			}

			public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

			public bool Equals(object obj, IEqualityComparer comp)
			{
				// A null, a non-tree or a tree of the other case is unequal at once; otherwise
				// fields, subtrees included, are compared in order.
				if (!(obj is ChCh96Tree other) || other.Tag != Tag) return false;
				object[] a = Fields();
				object[] b = other.Fields();
				for (int i = 0; i < a.Length; i++)
				{
					if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
				}
				return true;
			}

			public bool Equals(ChCh96Tree obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

			public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);
		}

		// ------------------------------------------------------------------
		// The netlist: every gate built so far with its output wires
		// ------------------------------------------------------------------

		/// <summary>Gates in the order they were built, with their output wires.</summary>
		internal static List<Tuple<CircuitGate, string[]>> Netlist = new List<Tuple<CircuitGate, string[]>>();

		/// <summary>
		/// The counter behind wire names; AddNewGate increments it before using it, so the first
		/// wire ever made is w1.
		/// </summary>
		internal static int WireCount = 0;

		/// <summary>Number of output wires of a gate: HA, FA and PG have two, MX one per data wire, SW two per data wire.</summary>
		internal static int NumberOfOutputs(CircuitGate g)
		{
			// The first vector of MX and SW sets the count: an MX whose first vector has 4 wires
			// has 4 outputs, an SW with 4 has 8; the doubling is checked and throws
			// OverflowException on overflow.
			switch (g)
			{
				case CircuitGate.HalfAdder _:
				case CircuitGate.FullAdder _:
				case CircuitGate.FourOperandGate _:
					return 2;
				case CircuitGate.MultiplexerGate mx: return mx.item2.Length;
				case CircuitGate.SwapGate sw: return checked(2 * sw.item2.Length);
				default: return 1;
			}
		}

		/// <summary>
		/// Adds a gate to the netlist and returns its output wires, fresh names "w&lt;k&gt;". Every
		/// call adds a gate, also one equal to a gate built before.
		/// </summary>
		public static string[] AddNewGate(CircuitGate g)
		{
			// Traced from WireCount 0: a HalfAdder gets w1 and w2, then an MX with a 3-wire first
			// vector gets w3, w4 and w5; an MX with an empty first vector gets no wires but is
			// still added.
			string[] outputs = new string[NumberOfOutputs(g)];
			for (int i = 0; i < outputs.Length; i++)
			{
				WireCount = checked(WireCount + 1);
				outputs[i] = "w" + WireCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			// Netlist and WireCount are static, so gates and wire numbers from all calls gather in
			// one list and one numbering.
			Netlist.Add(new Tuple<CircuitGate, string[]>(g, outputs));
			return outputs;
		}

		/// <summary>The dot node a wire comes from: the node of the gate driving it, or the wire itself for an input.</summary>
		internal static string getPort(FSharpRef<FSharpMap<string, string>> GateOfWire, string wire)
		{
			// The map is read through its ref cell at call time, so entries put into
			// GateOfWire.contents before this call are seen; a missing wire yields None, which F#
			// represents as null.
			FSharpOption<string> gate = MapModule.TryFind(wire, GateOfWire.contents);
			// A wire that no gate drives, such as a circuit input, serves as its own node name.
			return gate != null ? gate.Value : wire;
		}

		// ------------------------------------------------------------------
		// The other halves of the partial closures
		// ------------------------------------------------------------------

		internal sealed partial class CurriedApplyWrapper
		{
			/// <summary>
			/// Holds a curried two-string function that the other half of this partial class
			/// applies.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

			internal CurriedApplyWrapper(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
			{
				Inner = inner;
			}
		}

		[Serializable]
		internal sealed class AppliedStringWrapper : FSharpFunc<string, Unit>
		{
			public FSharpFunc<string, Unit> Inner;
			internal AppliedStringWrapper(FSharpFunc<string, Unit> inner) { Inner = inner; }
			/// <summary>
			/// Forwards each string to the wrapped function and returns its result unchanged.
			/// </summary>
			public override Unit Invoke(string value) => Inner.Invoke(value);
		}

		[Serializable]
		internal sealed class StringUnitTerminal : FSharpFunc<string, Unit>
		{
			public FSharpFunc<string, Unit> Inner;
			internal StringUnitTerminal(FSharpFunc<string, Unit> inner) { Inner = inner; }
			/// <summary>
			/// Forwards each string to the wrapped function and returns its result unchanged.
			/// </summary>
			public override Unit Invoke(string value) => Inner.Invoke(value);
		}

		internal sealed partial class StringPairHolder
		{
			/// <summary>
			/// The curried two-string function this holder keeps for the other half of the partial
			/// class.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, FSharpFunc<string, Unit>> Target;
		}

		internal sealed partial class CurryPair1
		{
			internal CurryPair1(FSharpFunc<string, FSharpFunc<string, Unit>> capturedFunction)
			{
				this.CapturedFunction = capturedFunction;
			}

			/// <summary>
			/// Applying the first string yields a partly applied function, which StringToUnitRelay
			/// wraps so the second string can be supplied later.
			/// </summary>
			public override FSharpFunc<string, Unit> Invoke(string value)
			{
				return new StringToUnitRelay(CapturedFunction.Invoke(value));
			}
		}

		internal sealed partial class StringOuterClosureThree
		{
			internal StringOuterClosureThree(FSharpFunc<string, FSharpFunc<string, string>> outerFunction)
			{
				this.OuterFunction = outerFunction;
			}

			public override FSharpFunc<string, string> Invoke(string input)
			{
				// Applies the outer function to the first string and wraps the resulting
				// string-to-string function in StringInnerClosureThree for the second argument.
				return new StringInnerClosureThree(OuterFunction.Invoke(input));
			}
		}
	}
}
