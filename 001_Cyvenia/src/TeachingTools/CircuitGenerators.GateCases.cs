/*
 * Adds two gate cases to the CircuitGate hierarchy, a multiplexer and a swap gate, and debugger
 * proxy classes that show each gate's stored operands as named Item properties. Each gate
 * constructor passes its case number (7 or 8) to the CircuitGate base and stores its operands in
 * readonly fields. The public Item properties and the proxies read those fields back unchanged.
 * The proxies cover nine gate cases, numbered 0 to 8 in their CompilationMapping attributes. The
 * file ends with pairs of FSharpFunc wrappers around curried string functions; in the first two
 * pairs the outer wrapper applies the first argument and wraps the result in its inner partner.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
	public static partial class CircuitGenerators
	{
		public abstract partial class CircuitGate
		{
			public partial class FourOperandGate : CircuitGate
			{
				/// <summary>
				/// Fourth operand of case 6. CompilationMapping records it as field index 3, after
				/// Item1 to Item3, and FourOperandGateDebugProxy exposes the same four fields.
				/// </summary>
				[CompilationMapping(SourceConstructFlags.Field, 6, 3)]
				[DebuggerNonUserCode]
				public string Item4 => item4;
			}

			/// <summary>
			/// Gate case 7, serializable. The debugger shows it through MultiplexerGateDebugProxy
			/// and takes its one-line summary from __DebugDisplay(); the nq specifier drops the
			/// surrounding quotes.
			/// </summary>
			[Serializable]
			[SpecialName]
			[DebuggerTypeProxy(typeof(MultiplexerGateDebugProxy))]
			[DebuggerDisplay("{__DebugDisplay(),nq}")]
			public class MultiplexerGate : CircuitGate
			{
				/// <summary>
				/// Hidden from the debugger's field view so the operands appear once, through the
				/// proxy's Item properties.
				/// </summary>
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal readonly string item1;

				/// <summary>
				/// Second operand, held as an array of names and read back by Item2 and by the
				/// proxy.
				/// </summary>
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal readonly string[] item2;

				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal readonly string[] item3;

				/// <summary>
				/// DynamicDependency keeps every public and non-public field and property of
				/// CircuitGate from being trimmed away whenever this constructor is kept.
				/// </summary>
				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				[DebuggerNonUserCode]
				internal MultiplexerGate(string item1, string[] item2, string[] item3)
					: base(7)
				{
					// The base call above passes 7, which matches the case number 7 in this type's
					// CompilationMapping attributes. The arrays are stored by reference, not
					// copied, so later changes a caller makes to their elements show through
					// Item2, Item3 and the proxy. Readonly only prevents reassigning the field.
					this.item1 = item1;
					this.item2 = item2;
					this.item3 = item3;
				}

				/// <summary>
				/// Field index 0 of case 7; the property just returns the stored field.
				/// </summary>
				[CompilationMapping(SourceConstructFlags.Field, 7, 0)]
				[DebuggerNonUserCode]
				public string Item1 => item1;

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 7, 1)]
				public string[] Item2 => item2;

				[CompilationMapping(SourceConstructFlags.Field, 7, 2)]
				[DebuggerNonUserCode]
				public string[] Item3 => item3;
			}

			/// <summary>
			/// Gate case 8, laid out like MultiplexerGate with one string and two string arrays.
			/// The debugger shows it through SwapGateDebugProxy.
			/// </summary>
			[Serializable]
			[SpecialName]
			[DebuggerTypeProxy(typeof(SwapGateDebugProxy))]
			[DebuggerDisplay("{__DebugDisplay(),nq}")]
			public class SwapGate : CircuitGate
			{
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal readonly string item1;

				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal readonly string[] item2;

				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal readonly string[] item3;

				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				[DebuggerNonUserCode]
				internal SwapGate(string item1, string[] item2, string[] item3)
					: base(8)
				{
					// base(8) gives this case the number 8, the value its Item mappings also use.
					// As with the multiplexer, the arrays are kept by reference.
					this.item1 = item1;
					this.item2 = item2;
					this.item3 = item3;
				}

				/// <summary>
				/// Item1 to Item3 map to field indexes 0, 1 and 2 of case 8, in constructor
				/// argument order.
				/// </summary>
				[CompilationMapping(SourceConstructFlags.Field, 8, 0)]
				[DebuggerNonUserCode]
				public string Item1 => item1;

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 8, 1)]
				public string[] Item2 => item2;

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 8, 2)]
				public string[] Item3 => item3;
			}

			/// <summary>
			/// Debugger view of a NOT gate, case 0. When a type names a proxy in DebuggerTypeProxy,
			/// the debugger builds the proxy from the instance and lists the proxy's public
			/// properties in place of the instance's own fields.
			/// </summary>
			[SpecialName]
			internal class NotGateDebugProxy
			{
				/// <summary>
				/// The wrapped gate. It is hidden so the debugger shows only the Item properties
				/// and not the gate a second time.
				/// </summary>
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal NOT _obj;

				[DebuggerNonUserCode]
				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				public NotGateDebugProxy(NOT obj)
				{
					_obj = obj;
				}

				/// <summary>
				/// NOT holds a single operand, so this proxy has one property named Item rather
				/// than Item1.
				/// </summary>
				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
				public string Item => _obj.item;
			}

			/// <summary>
			/// Debugger view of the AND case, number 1, with its two operands.
			/// </summary>
			[SpecialName]
			internal class AndGateDebugProxy
			{
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal AND _obj;

				[DebuggerNonUserCode]
				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				public AndGateDebugProxy(AND obj)
				{
					_obj = obj;
				}

				/// <summary>
				/// Reads the gate's internal field directly rather than going through a property.
				/// </summary>
				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
				public string Item1 => _obj.item1;

				[CompilationMapping(SourceConstructFlags.Field, 1, 1)]
				[DebuggerNonUserCode]
				public string Item2 => _obj.item2;
			}

			/// <summary>
			/// XOR case, number 2, with the same two-operand layout as AND.
			/// </summary>
			[SpecialName]
			internal class XorGateDebugProxy
			{
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal XOR _obj;

				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				[DebuggerNonUserCode]
				public XorGateDebugProxy(XOR obj)
				{
					_obj = obj;
				}

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 2, 0)]
				public string Item1 => _obj.item1;

				[CompilationMapping(SourceConstructFlags.Field, 2, 1)]
				[DebuggerNonUserCode]
				public string Item2 => _obj.item2;
			}

			/// <summary>
			/// OrGate case, number 3, with two string operands.
			/// </summary>
			[SpecialName]
			internal class OrGateDebugProxy
			{
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal OrGate _obj;

				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				[DebuggerNonUserCode]
				public OrGateDebugProxy(OrGate obj)
				{
					_obj = obj;
				}

				[CompilationMapping(SourceConstructFlags.Field, 3, 0)]
				[DebuggerNonUserCode]
				public string Item1 => _obj.item1;

				[CompilationMapping(SourceConstructFlags.Field, 3, 1)]
				[DebuggerNonUserCode]
				public string Item2 => _obj.item2;
			}

			/// <summary>
			/// HalfAdder case, number 4, with two operands.
			/// </summary>
			[SpecialName]
			internal class HalfAdderDebugProxy
			{
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal HalfAdder _obj;

				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				[DebuggerNonUserCode]
				public HalfAdderDebugProxy(HalfAdder obj)
				{
					_obj = obj;
				}

				[CompilationMapping(SourceConstructFlags.Field, 4, 0)]
				[DebuggerNonUserCode]
				public string Item1 => _obj.item1;

				[CompilationMapping(SourceConstructFlags.Field, 4, 1)]
				[DebuggerNonUserCode]
				public string Item2 => _obj.item2;
			}

			/// <summary>
			/// FullAdder case, number 5. It is the only three-string proxy; Item3 maps to field
			/// index 2.
			/// </summary>
			[SpecialName]
			internal class FullAdderDebugProxy
			{
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal FullAdder _obj;

				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				[DebuggerNonUserCode]
				public FullAdderDebugProxy(FullAdder obj)
				{
					_obj = obj;
				}

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 5, 0)]
				public string Item1 => _obj.item1;

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 5, 1)]
				public string Item2 => _obj.item2;

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 5, 2)]
				public string Item3 => _obj.item3;
			}

			/// <summary>
			/// Case 6, the widest proxy, exposing four string operands.
			/// </summary>
			[SpecialName]
			internal class FourOperandGateDebugProxy
			{
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal FourOperandGate _obj;

				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				[DebuggerNonUserCode]
				public FourOperandGateDebugProxy(FourOperandGate obj)
				{
					_obj = obj;
				}

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 6, 0)]
				public string Item1 => _obj.item1;

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 6, 1)]
				public string Item2 => _obj.item2;

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 6, 2)]
				public string Item3 => _obj.item3;

				[CompilationMapping(SourceConstructFlags.Field, 6, 3)]
				[DebuggerNonUserCode]
				public string Item4 => _obj.item4;
			}

			/// <summary>
			/// Proxy for case 7. Item2 and Item3 return the gate's arrays themselves, so expanding
			/// them in the debugger shows their current elements.
			/// </summary>
			[SpecialName]
			internal class MultiplexerGateDebugProxy
			{
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal MultiplexerGate _obj;

				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				[DebuggerNonUserCode]
				public MultiplexerGateDebugProxy(MultiplexerGate obj)
				{
					_obj = obj;
				}

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 7, 0)]
				public string Item1 => _obj.item1;

				[CompilationMapping(SourceConstructFlags.Field, 7, 1)]
				[DebuggerNonUserCode]
				public string[] Item2 => _obj.item2;

				[CompilationMapping(SourceConstructFlags.Field, 7, 2)]
				[DebuggerNonUserCode]
				public string[] Item3 => _obj.item3;
			}

			/// <summary>
			/// Proxy for case 8, mirroring MultiplexerGateDebugProxy.
			/// </summary>
			[SpecialName]
			internal class SwapGateDebugProxy
			{
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				internal SwapGate _obj;

				[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CircuitGenerators.CircuitGate))]
				[DebuggerNonUserCode]
				public SwapGateDebugProxy(SwapGate obj)
				{
					_obj = obj;
				}

				[CompilationMapping(SourceConstructFlags.Field, 8, 0)]
				[DebuggerNonUserCode]
				public string Item1 => _obj.item1;

				[DebuggerNonUserCode]
				[CompilationMapping(SourceConstructFlags.Field, 8, 1)]
				public string[] Item2 => _obj.item2;

				[CompilationMapping(SourceConstructFlags.Field, 8, 2)]
				[DebuggerNonUserCode]
				public string[] Item3 => _obj.item3;
			}
		}

		/// <summary>
		/// Inner half of the first wrapper pair. It holds the function left after the first string
		/// argument has been applied and passes the second argument straight to it.
		/// </summary>
		[Serializable]
		internal sealed class StringInnerClosureOne : FSharpFunc<string, string>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, string> InnerFunction;

			[DebuggerNonUserCode]
			internal StringInnerClosureOne(FSharpFunc<string, string> innerFunction)
			{
				this.InnerFunction = innerFunction;
			}

			/// <summary>
			/// Returns exactly what InnerFunction returns for the same input.
			/// </summary>
			public override string Invoke(string input)
			{
				return InnerFunction.Invoke(input);
			}
		}

		/// <summary>
		/// Wraps a curried function of two strings. For example, with g as OuterFunction,
		/// Invoke("a") returns a StringInnerClosureOne around g.Invoke("a"). Calling that with "b"
		/// yields g.Invoke("a").Invoke("b"), the same result as applying g directly.
		/// </summary>
		[Serializable]
		internal sealed class StringOuterClosureOne : FSharpFunc<string, FSharpFunc<string, string>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, FSharpFunc<string, string>> OuterFunction;

			[DebuggerNonUserCode]
			internal StringOuterClosureOne(FSharpFunc<string, FSharpFunc<string, string>> outerFunction)
			{
				this.OuterFunction = outerFunction;
			}

			public override FSharpFunc<string, string> Invoke(string input)
			{
				// The first argument is applied here, once per call of Invoke. The resulting
				// partial function is reused for every later call on the returned wrapper.
				FSharpFunc<string, string> inner = OuterFunction.Invoke(input);
				return new StringInnerClosureOne(inner);
			}
		}

		/// <summary>
		/// Inner wrapper of the second pair; it behaves the same as StringInnerClosureOne.
		/// </summary>
		[Serializable]
		internal sealed class StringInnerClosureTwo : FSharpFunc<string, string>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, string> InnerFunction;

			[DebuggerNonUserCode]
			internal StringInnerClosureTwo(FSharpFunc<string, string> innerFunction)
			{
				this.InnerFunction = innerFunction;
			}

			public override string Invoke(string input)
			{
				return InnerFunction.Invoke(input);
			}
		}

		/// <summary>
		/// Second outer wrapper, with the same flow as StringOuterClosureOne but returning a
		/// StringInnerClosureTwo.
		/// </summary>
		[Serializable]
		internal sealed class StringOuterClosureTwo : FSharpFunc<string, FSharpFunc<string, string>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, FSharpFunc<string, string>> OuterFunction;

			[DebuggerNonUserCode]
			internal StringOuterClosureTwo(FSharpFunc<string, FSharpFunc<string, string>> outerFunction)
			{
				this.OuterFunction = outerFunction;
			}

			public override FSharpFunc<string, string> Invoke(string input)
			{
				FSharpFunc<string, string> inner = OuterFunction.Invoke(input);
				return new StringInnerClosureTwo(inner);
			}
		}

		/// <summary>
		/// Third inner wrapper, forwarding each input unchanged to InnerFunction.
		/// </summary>
		[Serializable]
		internal sealed class StringInnerClosureThree : FSharpFunc<string, string>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, string> InnerFunction;

			[DebuggerNonUserCode]
			internal StringInnerClosureThree(FSharpFunc<string, string> innerFunction)
			{
				this.InnerFunction = innerFunction;
			}

			public override string Invoke(string input)
			{
				return InnerFunction.Invoke(input);
			}
		}

		[Serializable]
		internal sealed partial class StringOuterClosureThree : FSharpFunc<string, FSharpFunc<string, string>>
		{
			/// <summary>
			/// The curried two-string function held by the third outer wrapper.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, FSharpFunc<string, string>> OuterFunction;
		}
	}
}
