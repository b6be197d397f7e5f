/*
 * Builds a fixed catalogue of small named logic programs once, when the class is first used, and
 * exposes it as an immutable F# list. Each entry pairs a program name with a map from an atom to
 * the set of rules that define it, and each rule holds two atom sets. Four small helpers build
 * these pieces from the innermost outwards: Atoms, then Rule, then Definition, then Program.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using LogicRule = Cyvenia.TeachingTools.LogicPrograms.rule;

namespace App.Configuration
{
	internal static class LogicProgramData
	{
		/// <summary>
		/// Hidden from debugger variable windows; the list keeps the entries in the order they are
		/// written in the static constructor.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly FSharpList<Tuple<string, FSharpMap<string, FSharpSet<LogicRule>>>> Programs;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static int ProgramCount;

		static LogicProgramData()
		{
			// ListModule.OfArray keeps array order, so P01a comes first and Punf last. Nothing
			// checks that names are unique. Within one program the rule sets are keyed by atom, so
			// the order of the definitions in the source has no effect. A definition with no
			// rules, such as "i" in P01b, still adds its atom as a key but with an empty rule set.
			// This differs from P01a, where "i" has one rule whose two atom sets are both empty.
			Programs = ListModule.OfArray(new[]
			{
				Program("P01a",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("i", Rule(Atoms("st"), Atoms())),
					Definition("o1", Rule(Atoms("i", "st"), Atoms())),
					Definition("o2", Rule(Atoms("st"), Atoms("o1"))),
					Definition("o3", Rule(Atoms("o2", "st"), Atoms()))),
				Program("P01b",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("i"),
					Definition("o1", Rule(Atoms("i", "st"), Atoms())),
					Definition("o2", Rule(Atoms("st"), Atoms("o1"))),
					Definition("o3", Rule(Atoms("o2", "st"), Atoms()))),
				Program("P02",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o1", Rule(Atoms("st"), Atoms("o1", "o2"))),
					Definition("o2", Rule(Atoms("st"), Atoms()))),
				Program("P03",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o", Rule(Atoms("st"), Atoms("o")))),
				Program("P04",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o", Rule(Atoms("o", "st"), Atoms()))),
				Program("P05",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o1", Rule(Atoms("o1", "st"), Atoms())),
					Definition("o2", Rule(Atoms("st"), Atoms("o2")))),
				Program("P06",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o1", Rule(Atoms("o2", "st"), Atoms())),
					Definition("o2", Rule(Atoms("o1", "st"), Atoms()))),
				Program("P07a",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o", Rule(Atoms("st"), Atoms("o")))),
				Program("P07b",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o", Rule(Atoms("o", "st"), Atoms()))),
				Program("P08a",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("i", Rule(Atoms(), Atoms())),
					Definition("o1", Rule(Atoms("i", "st"), Atoms()), Rule(Atoms("o2", "st"), Atoms())),
					Definition("o2", Rule(Atoms("o1", "st"), Atoms()))),
				Program("P08b",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("i"),
					Definition("o1", Rule(Atoms("i", "st"), Atoms()), Rule(Atoms("o2", "st"), Atoms())),
					Definition("o2", Rule(Atoms("o1", "st"), Atoms()))),
				Program("P09",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o1", Rule(Atoms("o1", "st"), Atoms())),
					Definition("o2", Rule(Atoms("o1", "st"), Atoms("o2")))),
				Program("P10seq",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o", Rule(Atoms("o", "st"), Atoms()), Rule(Atoms("st"), Atoms("o")))),
				Program("P10par",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o", Rule(Atoms("o", "st"), Atoms()), Rule(Atoms("st"), Atoms("o")), Rule(Atoms("st"), Atoms()))),
				Program("P11",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o1", Rule(Atoms("o1", "st"), Atoms("o2"))),
					Definition("o2", Rule(Atoms("o1", "st"), Atoms()))),
				Program("P12seq",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o", Rule(Atoms("o", "st"), Atoms()), Rule(Atoms("st"), Atoms("o")))),
				Program("P12par",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("o", Rule(Atoms("o", "st"), Atoms()), Rule(Atoms("st"), Atoms("o")), Rule(Atoms("st"), Atoms()))),
				Program("P13a",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("i", Rule(Atoms(), Atoms())),
					Definition("o1", Rule(Atoms("o2", "st"), Atoms()), Rule(Atoms(), Atoms("i"))),
					Definition("o2", Rule(Atoms("o1", "i", "st"), Atoms()))),
				Program("P13b",
					Definition("st", Rule(Atoms(), Atoms())),
					Definition("i"),
					Definition("o1", Rule(Atoms("o2", "st"), Atoms()), Rule(Atoms(), Atoms("i"))),
					Definition("o2", Rule(Atoms("o1", "i", "st"), Atoms()))),
				Program("Punf",
					Definition("x1", Rule(Atoms(), Atoms())),
					Definition("x2", Rule(Atoms("x4", "x1"), Atoms("x5")), Rule(Atoms("x5"), Atoms("x6"))),
					Definition("x3", Rule(Atoms(), Atoms("x2"))),
					Definition("x4", Rule(Atoms("x2"), Atoms())),
					Definition("x5", Rule(Atoms("x4"), Atoms())),
					Definition("x6"))
			});
		}

		/// <summary>
		/// Wraps the given names in an F# set, so repeats collapse, and an empty call gives the
		/// empty set. For example, Atoms("st", "st") holds one element.
		/// </summary>
		private static FSharpSet<string> Atoms(params string[] atoms)
		{
			return new FSharpSet<string>(atoms);
		}

		/// <summary>
		/// The first set is passed to the rule's constructor as positive and the second as
		/// negative, so call sites must keep that order.
		/// </summary>
		private static LogicRule Rule(FSharpSet<string> positive, FSharpSet<string> negative)
		{
			return new LogicRule(positive, negative);
		}

		/// <summary>
		/// Puts the rules into an F# set, so two identical rules given for one atom are stored
		/// once, and zero rules give an empty set.
		/// </summary>
		private static Tuple<string, FSharpSet<LogicRule>> Definition(string atom, params LogicRule[] rules)
		{
			return new Tuple<string, FSharpSet<LogicRule>>(atom, new FSharpSet<LogicRule>(rules));
		}

		/// <summary>
		/// MapModule.OfList keys each definition by its atom. If one atom is defined twice, the
		/// later definition replaces the earlier one and the two rule sets are not merged.
		/// </summary>
		private static Tuple<string, FSharpMap<string, FSharpSet<LogicRule>>> Program(string name, params Tuple<string, FSharpSet<LogicRule>>[] definitions)
		{
			return new Tuple<string, FSharpMap<string, FSharpSet<LogicRule>>>(name, MapModule.OfList(ListModule.OfArray(definitions)));
		}
	}
}
