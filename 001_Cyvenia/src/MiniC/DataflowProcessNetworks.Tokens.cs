/*
 * Defines the function objects and record types used by a dataflow process network scheduler. The
 * binder classes hold a network and three shared FSharpRef cells: a set of node ids to schedule
 * next, a buffer-name-to-level map and a node-to-level map. When invoked with a string array, a
 * binder calls ScheduleByLevel with all of them and wraps the resulting int-to-Unit function in a
 * thin forwarding object. Every object built from the same cells reads and writes the same state,
 * so the order in which they run matters. DataflowToken and DataflowInstruction are immutable
 * records with field-by-field equality, hashing and ordering.
 */
namespace Cyvenia.MiniC
{
	using Microsoft.FSharp.Collections;
	using Microsoft.FSharp.Core;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
	using static Microsoft.FSharp.Core.LanguagePrimitives;

	public static partial class DataflowProcessNetworks
	{
		[global::System.Serializable]
		internal sealed partial class NodeScheduleClosure : FSharpFunc<int, Unit>
		{
			/// <summary>
			/// Network this closure schedules against; it is stored by reference and shared with
			/// the other objects built from the same call.
			/// </summary>
			public DataflowProcessNetworks.DataflowProcessNetwork dpn;
			/// <summary>
			/// Mutable cell holding the ids of nodes still to be scheduled; replacing its contents
			/// is visible to every holder of this same cell.
			/// </summary>
			public FSharpRef<FSharpSet<int>> nextNodesToSchedule;
			/// <summary>
			/// Cell mapping buffer names to their assigned level, shared with the binder objects so
			/// levels accumulate across calls.
			/// </summary>
			public FSharpRef<FSharpMap<string, int>> bufLevel;
			/// <summary>
			/// Cell mapping node ids to their assigned level, shared in the same way as the buffer
			/// levels.
			/// </summary>
			public FSharpRef<FSharpMap<int, int>> nodLevel;
			/// <summary>
			/// Sequence of names kept alongside the shared state; it is stored as given, so a lazy
			/// sequence is re-enumerated on each use.
			/// </summary>
			public IEnumerable<string> PendingNames;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal NodeScheduleClosure(DataflowProcessNetworks.DataflowProcessNetwork dpn, FSharpRef<FSharpSet<int>> nextNodesToSchedule, FSharpRef<FSharpMap<string, int>> bufLevel, FSharpRef<FSharpMap<int, int>> nodLevel, IEnumerable<string> pendingNames)
			{
				// Each argument is assigned as is; the ref cells are reference objects, so later
				// updates through them stay visible here.
				this.dpn = dpn;
				this.nextNodesToSchedule = nextNodesToSchedule;
				this.bufLevel = bufLevel;
				this.nodLevel = nodLevel;
				this.PendingNames = pendingNames;
			}
		}

		[global::System.Serializable]
		internal sealed class IntActionForwarder : FSharpFunc<int, Unit>
		{
			/// <summary>
			/// Function that receives every call; it is hidden from the debugger so stepping shows
			/// only the forwarding.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<int, Unit> Inner;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal IntActionForwarder(FSharpFunc<int, Unit> inner)
			{
				this.Inner = inner;
			}

			/// <summary>
			/// Passes the node id straight to the wrapped function and returns its Unit result
			/// unchanged, adding no state or checks of its own.
			/// </summary>
			public override Unit Invoke(int arg10)
			{
				return this.Inner.Invoke(arg10);
			}
		}

		[global::System.Serializable]
		internal sealed class NodeArgsBinder : FSharpFunc<string[], FSharpFunc<int, Unit>>
		{
			/// <summary>
			/// Same shared network and ref cells as NodeScheduleClosure; all three binder variants
			/// capture exactly these four values.
			/// </summary>
			public DataflowProcessNetworks.DataflowProcessNetwork dpn;
			public FSharpRef<FSharpSet<int>> nextNodesToSchedule;
			public FSharpRef<FSharpMap<string, int>> bufLevel;
			public FSharpRef<FSharpMap<int, int>> nodLevel;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal NodeArgsBinder(DataflowProcessNetworks.DataflowProcessNetwork dpn, FSharpRef<FSharpSet<int>> nextNodesToSchedule, FSharpRef<FSharpMap<string, int>> bufLevel, FSharpRef<FSharpMap<int, int>> nodLevel)
			{
				this.dpn = dpn;
				this.nextNodesToSchedule = nextNodesToSchedule;
				this.bufLevel = bufLevel;
				this.nodLevel = nodLevel;
			}

			public override FSharpFunc<int, Unit> Invoke(string[] arg00)
			{
				// ScheduleByLevel runs here, when the string array is bound, not later when the
				// resulting function receives its int. Any work it does before returning therefore
				// happens at binding time.
				FSharpFunc<int, Unit> a = DataflowProcessNetworks.ScheduleByLevel(this.dpn, this.nextNodesToSchedule, this.bufLevel, this.nodLevel, arg00);
				// The returned function is wrapped so callers get a plain int-to-Unit object whose
				// Invoke forwards to the scheduling function.
				return new DataflowProcessNetworks.IntActionForwarder(a);
			}
		}

		[global::System.Serializable]
		internal sealed class IntActionRelay : FSharpFunc<int, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<int, Unit> Inner;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal IntActionRelay(FSharpFunc<int, Unit> inner)
			{
				this.Inner = inner;
			}

			public override Unit Invoke(int arg10)
			{
				return this.Inner.Invoke(arg10);
			}
		}

		[global::System.Serializable]
		internal sealed class NodeArgsRebinder : FSharpFunc<string[], FSharpFunc<int, Unit>>
		{
			/// <summary>
			/// Holds the same four captures as NodeArgsBinder; only the wrapper type it returns
			/// differs.
			/// </summary>
			public DataflowProcessNetworks.DataflowProcessNetwork dpn;
			public FSharpRef<FSharpSet<int>> nextNodesToSchedule;
			public FSharpRef<FSharpMap<string, int>> bufLevel;
			public FSharpRef<FSharpMap<int, int>> nodLevel;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal NodeArgsRebinder(DataflowProcessNetworks.DataflowProcessNetwork dpn, FSharpRef<FSharpSet<int>> nextNodesToSchedule, FSharpRef<FSharpMap<string, int>> bufLevel, FSharpRef<FSharpMap<int, int>> nodLevel)
			{
				this.dpn = dpn;
				this.nextNodesToSchedule = nextNodesToSchedule;
				this.bufLevel = bufLevel;
				this.nodLevel = nodLevel;
			}

			public override FSharpFunc<int, Unit> Invoke(string[] arg00)
			{
				// Same eager call as in NodeArgsBinder. The shared refs mean a second binding sees
				// whatever the first one left in the cells.
				FSharpFunc<int, Unit> a = DataflowProcessNetworks.ScheduleByLevel(this.dpn, this.nextNodesToSchedule, this.bufLevel, this.nodLevel, arg00);
				return new DataflowProcessNetworks.IntActionRelay(a);
			}
		}

		[global::System.Serializable]
		internal sealed class IntActionDelegator : FSharpFunc<int, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<int, Unit> Inner;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal IntActionDelegator(FSharpFunc<int, Unit> inner)
			{
				this.Inner = inner;
			}

			public override Unit Invoke(int arg10)
			{
				return this.Inner.Invoke(arg10);
			}
		}

		[global::System.Serializable]
		internal sealed class NodeArgsSecondBinder : FSharpFunc<string[], FSharpFunc<int, Unit>>
		{
			/// <summary>
			/// Third binder over the same network and cells; it behaves identically apart from its
			/// wrapper type.
			/// </summary>
			public DataflowProcessNetworks.DataflowProcessNetwork dpn;
			public FSharpRef<FSharpSet<int>> nextNodesToSchedule;
			public FSharpRef<FSharpMap<string, int>> bufLevel;
			public FSharpRef<FSharpMap<int, int>> nodLevel;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal NodeArgsSecondBinder(DataflowProcessNetworks.DataflowProcessNetwork dpn, FSharpRef<FSharpSet<int>> nextNodesToSchedule, FSharpRef<FSharpMap<string, int>> bufLevel, FSharpRef<FSharpMap<int, int>> nodLevel)
			{
				this.dpn = dpn;
				this.nextNodesToSchedule = nextNodesToSchedule;
				this.bufLevel = bufLevel;
				this.nodLevel = nodLevel;
			}

			public override FSharpFunc<int, Unit> Invoke(string[] arg00)
			{
				// Eager scheduling call with the bound names; the result is wrapped in
				// IntActionDelegator.
				FSharpFunc<int, Unit> a = DataflowProcessNetworks.ScheduleByLevel(this.dpn, this.nextNodesToSchedule, this.bufLevel, this.nodLevel, arg00);
				return new DataflowProcessNetworks.IntActionDelegator(a);
			}
		}

		[global::System.Serializable]
		internal sealed class IntActionHandler : FSharpFunc<int, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<int, Unit> Inner;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal IntActionHandler(FSharpFunc<int, Unit> inner)
			{
				this.Inner = inner;
			}

			public override Unit Invoke(int arg10)
			{
				return this.Inner.Invoke(arg10);
			}
		}

		[global::System.Serializable]
		internal sealed class NodeArgsThirdBinder : FSharpFunc<string[], FSharpFunc<int, Unit>>
		{
			/// <summary>
			/// Fourth binder with the same captures; it returns an IntActionHandler wrapper.
			/// </summary>
			public DataflowProcessNetworks.DataflowProcessNetwork dpn;
			public FSharpRef<FSharpSet<int>> nextNodesToSchedule;
			public FSharpRef<FSharpMap<string, int>> bufLevel;
			public FSharpRef<FSharpMap<int, int>> nodLevel;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal NodeArgsThirdBinder(DataflowProcessNetworks.DataflowProcessNetwork dpn, FSharpRef<FSharpSet<int>> nextNodesToSchedule, FSharpRef<FSharpMap<string, int>> bufLevel, FSharpRef<FSharpMap<int, int>> nodLevel)
			{
				this.dpn = dpn;
				this.nextNodesToSchedule = nextNodesToSchedule;
				this.bufLevel = bufLevel;
				this.nodLevel = nodLevel;
			}

			public override FSharpFunc<int, Unit> Invoke(string[] arg00)
			{
				// Calls ScheduleByLevel once per string array bound, each time against the current
				// contents of the shared cells.
				FSharpFunc<int, Unit> a = DataflowProcessNetworks.ScheduleByLevel(this.dpn, this.nextNodesToSchedule, this.bufLevel, this.nodLevel, arg00);
				return new DataflowProcessNetworks.IntActionHandler(a);
			}
		}

		[global::System.Serializable]
		[CompilationMapping(SourceConstructFlags.RecordType)]
		public sealed class DataflowToken : global::System.IEquatable<DataflowProcessNetworks.DataflowToken>, IStructuralEquatable, global::System.IComparable<DataflowProcessNetworks.DataflowToken>, global::System.IComparable, IStructuralComparable
		{
			/// <summary>
			/// The four backing ints are set only by the constructor, and the record exposes them
			/// through read-only properties.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int TagValue;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int AdrValue;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int ArgValue;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int DataValue;

			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public int tag
			{
				[global::System.Diagnostics.DebuggerNonUserCode()]
				get
				{
					return this.TagValue;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 1)]
			public int adr
			{
				[global::System.Diagnostics.DebuggerNonUserCode()]
				get
				{
					return this.AdrValue;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 2)]
			public int arg
			{
				[global::System.Diagnostics.DebuggerNonUserCode()]
				get
				{
					return this.ArgValue;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 3)]
			public int data
			{
				[global::System.Diagnostics.DebuggerNonUserCode()]
				get
				{
					return this.DataValue;
				}
			}

			/// <summary>
			/// Stores the four ints in order tag, adr, arg, data; no range checks are made, so any
			/// int value is accepted.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DataflowProcessNetworks.DataflowToken))]
			public DataflowToken(int tag, int adr, int arg, int data)
			{
				this.TagValue = tag;
				this.AdrValue = adr;
				this.ArgValue = arg;
				this.DataValue = data;
			}

			public override string ToString()
			{
				// The %+A format prints the record with its field names and values, so ToString
				// reflects every field.
				FSharpFunc<DataflowProcessNetworks.DataflowToken, string> format = PrintFormatToString<FSharpFunc<DataflowProcessNetworks.DataflowToken, string>>(new PrintfFormat<FSharpFunc<DataflowProcessNetworks.DataflowToken, string>, Unit, string, string, DataflowProcessNetworks.DataflowToken>("%+A"));
				return format.Invoke(this);
			}

			public int CompareTo(DataflowProcessNetworks.DataflowToken obj)
			{
				// A null receiver cannot reach an instance method call, so in practice only the
				// obj null check decides the outcome. A null argument sorts before any token.
				if (this != null)
				{
					if (obj != null)
					{
						// Field ordering is left to CompareTokens; this method only settles the
						// null cases.
						return DataflowProcessNetworks.CompareTokens(this, obj, null);
					}
					// A non-null token compares greater than null.
					return 1;
				}
				if (obj != null)
				{
					return -1;
				}
				return 0;
			}

			public int CompareTo(object obj)
			{
				// The direct cast throws InvalidCastException for a non-token argument, while null
				// casts to null and yields 1 above.
				DataflowProcessNetworks.DataflowToken q = (DataflowProcessNetworks.DataflowToken)obj;
				return this.CompareTo(q);
			}

			public int CompareTo(object obj, IComparer comp)
			{
				// Same cast rule as the single-argument overload; the comparer argument is not
				// passed on, and CompareTokensWith receives null instead.
				DataflowProcessNetworks.DataflowToken m = (DataflowProcessNetworks.DataflowToken)obj;
				if (this != null)
				{
					if (m != null)
					{
						return DataflowProcessNetworks.CompareTokensWith(this, m, null);
					}
					return 1;
				}
				if (m != null)
				{
					return -1;
				}
				return 0;
			}

			public int GetHashCode(IEqualityComparer comp)
			{
				if (this != null)
				{
					int a = 0;
					// Fields are mixed in reverse order, data first and tag last. Starting from a
					// = 0 with data = 5, this step gives -1640531527 + 5 = -1640531522. Each later
					// step shifts that running value before adding the next field.
					a = -1640531527 + (this.DataValue + ((a << 6) + (a >> 2)));
					a = -1640531527 + (this.ArgValue + ((a << 6) + (a >> 2)));
					a = -1640531527 + (this.AdrValue + ((a << 6) + (a >> 2)));
					a = -1640531527 + (this.TagValue + ((a << 6) + (a >> 2)));
					// Equal tokens always produce equal hashes because only the four ints feed the
					// mix. The additions wrap on overflow in an unchecked context instead of
					// throwing.
					return a;
				}
				return 0;
			}

			public sealed override int GetHashCode()
			{
				// Uses the library's generic equality comparer so hashes agree with the structural
				// Equals overloads.
				return this.GetHashCode(GenericEqualityComparer);
			}

			public bool Equals(DataflowProcessNetworks.DataflowToken obj, IEqualityComparer comp)
			{
				if (this != null)
				{
					if (obj != null)
					{
						// Fields are checked in declaration order and the first mismatch returns
						// false. The comparer is not needed because every field is a plain int.
						if (this.TagValue == obj.TagValue)
						{
							if (this.AdrValue == obj.AdrValue)
							{
								if (this.ArgValue == obj.ArgValue)
								{
									return this.DataValue == obj.DataValue;
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return obj == null;
			}

			public bool Equals(object obj, IEqualityComparer comp)
			{
				// The as-cast turns both null and non-token objects into false instead of
				// throwing, unlike CompareTo(object).
				DataflowProcessNetworks.DataflowToken m = obj as DataflowProcessNetworks.DataflowToken;
				if (m != null)
				{
					return this.Equals(m, comp);
				}
				return false;
			}

			public bool Equals(DataflowProcessNetworks.DataflowToken obj)
			{
				// Routes through the comparer overload, so all equality entry points share one
				// field-by-field check.
				return this.Equals(obj, GenericEqualityComparer);
			}

			public sealed override bool Equals(object obj)
			{
				return this.Equals(obj, GenericEqualityComparer);
			}
		}

		[global::System.Serializable]
		[CompilationMapping(SourceConstructFlags.RecordType)]
		public sealed class DataflowInstruction : global::System.IEquatable<DataflowProcessNetworks.DataflowInstruction>, IStructuralEquatable, global::System.IComparable<DataflowProcessNetworks.DataflowInstruction>, global::System.IComparable, IStructuralComparable
		{
			/// <summary>
			/// In the F# option representation, null stands for None, so an instruction may carry
			/// no process.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal FSharpOption<DataflowProcessNetworks.DataflowProcess> ProcessOption;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int OutLValue;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int ArgLValue;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int OutRValue;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int ArgRValue;

			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public FSharpOption<DataflowProcessNetworks.DataflowProcess> Process
			{
				[global::System.Diagnostics.DebuggerNonUserCode()]
				get
				{
					return this.ProcessOption;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 1)]
			public int outL
			{
				[global::System.Diagnostics.DebuggerNonUserCode()]
				get
				{
					return this.OutLValue;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 2)]
			public int argL
			{
				[global::System.Diagnostics.DebuggerNonUserCode()]
				get
				{
					return this.ArgLValue;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 3)]
			public int outR
			{
				[global::System.Diagnostics.DebuggerNonUserCode()]
				get
				{
					return this.OutRValue;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 4)]
			public int argR
			{
				[global::System.Diagnostics.DebuggerNonUserCode()]
				get
				{
					return this.ArgRValue;
				}
			}

			/// <summary>
			/// Stores the optional process and the four ints without validation; passing null for
			/// the option means None.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DataflowProcessNetworks.DataflowInstruction))]
			public DataflowInstruction(FSharpOption<DataflowProcessNetworks.DataflowProcess> opc, int outL, int argL, int outR, int argR)
			{
				this.ProcessOption = opc;
				this.OutLValue = outL;
				this.ArgLValue = argL;
				this.OutRValue = outR;
				this.ArgRValue = argR;
			}

			public override string ToString()
			{
				// Structured %+A output includes the process option, so printing also formats the
				// nested process value.
				FSharpFunc<DataflowProcessNetworks.DataflowInstruction, string> format = PrintFormatToString<FSharpFunc<DataflowProcessNetworks.DataflowInstruction, string>>(new PrintfFormat<FSharpFunc<DataflowProcessNetworks.DataflowInstruction, string>, Unit, string, string, DataflowProcessNetworks.DataflowInstruction>("%+A"));
				return format.Invoke(this);
			}

			public int CompareTo(DataflowProcessNetworks.DataflowInstruction obj)
			{
				if (this != null)
				{
					if (obj != null)
					{
						// The process option is compared first. When None is set against Some, the
						// option ordering decides, and the ints are reached only on a tie.
						int a = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DataflowProcessNetworks.DataflowProcess>>(GenericComparer, this.ProcessOption, obj.ProcessOption);
						if (a < 0)
						{
							return a;
						}
						if (0 < a)
						{
							return a;
						}
						// A tie on the process leaves the four int fields to
						// CompareInstructionsRest.
						return DataflowProcessNetworks.CompareInstructionsRest(this, obj, null);
					}
					return 1;
				}
				if (obj != null)
				{
					return -1;
				}
				return 0;
			}

			public int CompareTo(object obj)
			{
				DataflowProcessNetworks.DataflowInstruction q = (DataflowProcessNetworks.DataflowInstruction)obj;
				return this.CompareTo(q);
			}

			public int CompareTo(object obj, IComparer comp)
			{
				DataflowProcessNetworks.DataflowInstruction m = (DataflowProcessNetworks.DataflowInstruction)obj;
				if (this != null)
				{
					if (m != null)
					{
						// Unlike the single-argument overload, this one compares the process with
						// the caller's comparer, so a custom comparer affects only this first
						// field.
						int b0 = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DataflowProcessNetworks.DataflowProcess>>(comp, this.ProcessOption, m.ProcessOption);
						if (b0 < 0)
						{
							return b0;
						}
						if (0 < b0)
						{
							return b0;
						}
						return DataflowProcessNetworks.CompareInstructionsRestWith(this, m, null);
					}
					return 1;
				}
				if (m != null)
				{
					return -1;
				}
				return 0;
			}

			public int GetHashCode(IEqualityComparer comp)
			{
				if (this != null)
				{
					// Ints are mixed from argR back to outL, and the process hash is folded in
					// last with the supplied comparer.
					int a = 0;
					a = -1640531527 + (this.ArgRValue + ((a << 6) + (a >> 2)));
					a = -1640531527 + (this.OutRValue + ((a << 6) + (a >> 2)));
					a = -1640531527 + (this.ArgLValue + ((a << 6) + (a >> 2)));
					a = -1640531527 + (this.OutLValue + ((a << 6) + (a >> 2)));
					// The process hash comes from the given comparer, so callers using a custom
					// comparer get hashes consistent with their own equality.
					a = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DataflowProcessNetworks.DataflowProcess>>(comp, this.ProcessOption) + ((a << 6) + (a >> 2)));
					return a;
				}
				return 0;
			}

			public sealed override int GetHashCode()
			{
				return this.GetHashCode(GenericEqualityComparer);
			}

			public bool Equals(DataflowProcessNetworks.DataflowInstruction obj, IEqualityComparer comp)
			{
				if (this != null)
				{
					if (obj != null)
					{
						// The process is compared with the supplied comparer before the int fields
						// are checked in declaration order.
						if (HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DataflowProcessNetworks.DataflowProcess>>(comp, this.ProcessOption, obj.ProcessOption))
						{
							if (this.OutLValue == obj.OutLValue)
							{
								if (this.ArgLValue == obj.ArgLValue)
								{
									if (this.OutRValue == obj.OutRValue)
									{
										return this.ArgRValue == obj.ArgRValue;
									}
									return false;
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				// Reached only when the receiver is null, which an ordinary instance call cannot
				// produce.
				return obj == null;
			}

			public bool Equals(object obj, IEqualityComparer comp)
			{
				DataflowProcessNetworks.DataflowInstruction m = obj as DataflowProcessNetworks.DataflowInstruction;
				if (m != null)
				{
					return this.Equals(m, comp);
				}
				return false;
			}

			public bool Equals(DataflowProcessNetworks.DataflowInstruction obj)
			{
				if (this != null)
				{
					if (obj != null)
					{
						// This overload uses the library's equivalence-relation equality for the
						// process instead of a caller-supplied comparer. It then checks the same
						// four ints.
						if (HashCompare.GenericEqualityERIntrinsic<FSharpOption<DataflowProcessNetworks.DataflowProcess>>(this.ProcessOption, obj.ProcessOption))
						{
							if (this.OutLValue == obj.OutLValue)
							{
								if (this.ArgLValue == obj.ArgLValue)
								{
									if (this.OutRValue == obj.OutRValue)
									{
										return this.ArgRValue == obj.ArgRValue;
									}
									return false;
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return obj == null;
			}

			public sealed override bool Equals(object obj)
			{
				// Null and non-instruction objects give false; a match goes through the ER-based
				// typed overload.
				DataflowProcessNetworks.DataflowInstruction m = obj as DataflowProcessNetworks.DataflowInstruction;
				if (m != null)
				{
					return this.Equals(m);
				}
				return false;
			}
		}

		[global::System.Serializable]
		internal sealed class StringEqualsPredicate2 : FSharpFunc<string, bool>
		{
			/// <summary>
			/// String that every input is tested against; it may be null.
			/// </summary>
			public string Target;
			[global::System.Diagnostics.DebuggerNonUserCode()]
			internal StringEqualsPredicate2(string target)
			{
				this.Target = target;
			}

			public override bool Invoke(string b)
			{
				// string.Equals is an ordinal, null-tolerant comparison: two nulls match, and a
				// single null never does.
				return string.Equals(b, this.Target);
			}
		}

		[global::System.Serializable]
		internal sealed partial class StringActionWrapper2 : FSharpFunc<string, Unit>
		{
			/// <summary>
			/// Wrapped string action, hidden from the debugger like the int forwarders' inner
			/// functions.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, Unit> Inner;
		}
	}
}
