/*
 * Writes one circuit gate as Graphviz DOT text: first a node labelled with the gate kind, then one
 * edge from each input wire's port to that node. The node name comes from the gate's output wire
 * names. Each input's port is found by getPort, using the wire-to-gate map that is passed straight
 * through.
 */
using System.Linq;
using System.IO;
using System.Collections.Concurrent;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools{
	public static partial class CircuitGenerators {
		internal static void WriteGateToDot(TextWriter ostr, FSharpRef<FSharpMap<string, string>> GateOfWire, CircuitGenerators.CircuitGate g, string[] outputs) {
			// For example, outputs {"s","c"} give the node name "G_s_c", and an empty array gives
			// "G_".
			var connPort = "G_" + string.Join("_", outputs);
			// Any gate that fails the earlier tests gets "SW". Only the NOT and two-input branches
			// use this label; the other branches write their label as literal text.
			var typeOfGate = g.IsNOT ? "¬" :
							g.IsAND ? "∧" :
							g.IsXOR ? "⊕" :
							g.IsOR ? "∨" :
							g.IsHA ? "HA" :
							g.IsFA ? "FA" :
							g.IsPG ? "PG" :
							g.IsMX ? "MX" :
							"SW";
			if (g.IsNOT) {
				var _ = ((CircuitGenerators.CircuitGate.NOT)g);
				var input = _.item;
				ostr.Write("    {0} [label=\"{1}\",{2}];\n", connPort, typeOfGate, "shape=rectangle,color=black,style=\"filled\",fillcolor=bisque");
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input), connPort);
				return;
			}
			// A half adder shares this path because, like AND, XOR and OR, it takes exactly two
			// input wires. The branches differ only in which union case they cast to.
			if (g.IsAND || g.IsXOR || g.IsOR || g.IsHA) {
				string input1; string input2;
				if (g.IsAND) {
					var _ = (CircuitGenerators.CircuitGate.AND)g;
					input2 = _.item2;
					input1 = _.item1;
				} else if (g.IsXOR) {
					var _ = (CircuitGenerators.CircuitGate.XOR)g;
					input2 = _.item2;
					input1 = _.item1;
				} else if (g.IsOR) {
					var _ = (CircuitGenerators.CircuitGate.OrGate)g;
					input2 = _.item2;
					input1 = _.item1;
				} else { 
					var _ = (CircuitGenerators.CircuitGate.HalfAdder)g;
					input2 = _.item2;
					input1 = _.item1;
				}
				ostr.Write("    {0} [label=\"{1}\",{2}];\n", connPort, typeOfGate, "shape=rectangle,color=black,style=\"filled\",fillcolor=bisque");
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input1), connPort);
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input2), connPort);
				return;
			}
			
			// Edges are written in the order item1, item2, item3, so the DOT text lists the inputs
			// in operand order.
			if (g.IsFA) {
				var _ = (CircuitGenerators.CircuitGate.FullAdder)g;
				var input3 = _.item3;
				var input2_ = _.item2;
				var input1_ = _.item1;
				ostr.Write("    {0} [label=\"FA\",{1}];\n", connPort, "shape=rectangle,color=black,style=\"filled\",fillcolor=bisque");
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input1_), connPort);
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input2_), connPort);
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input3), connPort);
				return;
			}
			// The four inputs are written as item1 through item4, even though they are read out of
			// that order.
			if (g.IsPG) {
				var _ = (CircuitGenerators.CircuitGate.FourOperandGate)g;
				var input4 = _.item4;
				var input2_ = _.item2;
				var input3_ = _.item3;
				var input1_ = _.item1;
				ostr.Write("    {0} [label=\"PG\",{1}];\n", connPort, "shape=rectangle,color=black,style=\"filled\",fillcolor=bisque");
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input1_), connPort);
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input2_), connPort);
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input3_), connPort);
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, input4), connPort);
				return;
			}
			// The select signal edge comes first, then every data wire, then every wire in the
			// remaining collection. An empty collection adds no edges.
			if (g.IsMX) {
				var _ = (CircuitGenerators.CircuitGate.MultiplexerGate)g;
				var rest = _.item3;
				var data = _.item2;
				var signal = _.item1;
				ostr.Write("    {0} [label=\"MX\",{1}];\n", connPort, "shape=rectangle,color=black,style=\"filled\",fillcolor=bisque");
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, signal), connPort);
				foreach(var port in data)
					ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, port), connPort);
				foreach(var port in rest)
					ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, port), connPort);
				return;
			}
			// Uses the same edge layout as MX. A gate that matches none of the tests writes
			// nothing.
			if (g.IsSW) {
				var _ = (CircuitGenerators.CircuitGate.SwapGate)g;
				var rest = _.item3;
				var inp = _.item2;
				var signal = _.item1;
				ostr.Write("    {0} [label=\"SW\",{1}];\n", connPort, "shape=rectangle,color=black,style=\"filled\",fillcolor=bisque");
				ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, signal), connPort);
				foreach(var port in inp)
					ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, port), connPort);
				foreach(var port in rest)
					ostr.Write("    {0} -> {1};\n", getPort(GateOfWire, port), connPort);
				return;
			}
		}
	}
}
