/*
 * Renders one circuit gate as Graphviz dot text. It writes a node statement for the gate, then one
 * edge statement per input wire. The node id comes from GateNodeId applied to the gate's output
 * wires. Each edge's source comes from WireSourceNode, which receives the GateOfWire reference as
 * passed in. Each line is indented four spaces and uses the -> edge operator, so the lines only
 * parse inside a digraph body.
 */
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Transform
{
    public static partial class CircuitSynthesis
    {
        /// Writes a circuit gate as a graph node in dot syntax, together with the edges from its input wires.
        internal static void WriteGateGraph(TextWriter ostr, FSharpRef<FSharpMap<BoolExpr, string>> GateOfWire, CircuitGate g, FSharpList<BoolExpr> outputs)
        {
            // The id is computed from the outputs list alone; the gate value g plays no part in
            // it.
            string node = GateNodeId(outputs);
            // Scalar gates and their bit-vector counterparts share a symbol, so AND and BvAND both
            // get ∧. Any kind not listed falls through to ¬.
            string label = g switch
            {
                CircuitGate.NOT or CircuitGate.BvNOT => "¬",
                CircuitGate.AND or CircuitGate.BvAND => "∧",
                CircuitGate.XOR or CircuitGate.BvXOR => "⊕",
                CircuitGate.OR or CircuitGate.BvOR => "∨",
                CircuitGate.HalfAdderGate or CircuitGate.BvHA => "HA",
                CircuitGate.FullAdderGate or CircuitGate.BvFA => "FA",
                CircuitGate.PropagateGate => "PG",
                CircuitGate.MultiplexerGate => "MX",
                CircuitGate.SwitchGate => "SW",
                _ => "¬"
            };

            // Every gate is drawn with the same filled rectangle style; only the label text
            // differs between kinds.
            void Node(string text) =>
                ostr.Write($"    {node} [label=\"{text}\",shape=rectangle,color=black,style=\"filled\",fillcolor=bisque];\n");

            // The source end of each edge is resolved through WireSourceNode using the GateOfWire
            // map, so it reflects whatever that map holds at the time of the call.
            void Edge(BoolExpr wire) =>
                ostr.Write($"    {WireSourceNode(GateOfWire, wire)} -> {node};\n");

            // An empty wire list writes no edges.
            void Edges(FSharpList<BoolExpr> wires)
            {
                foreach (BoolExpr wire in wires)
                {
                    Edge(wire);
                }
            }

            // Edges are written in operand order, item1 first. A gate kind with no case here
            // writes neither a node nor any edges.
            switch (g)
            {
                case CircuitGate.NOT notGate:
                    Node(label);
                    Edge(notGate.item);
                    break;
                case CircuitGate.AND andGate:
                    Node(label);
                    Edge(andGate.item1);
                    Edge(andGate.item2);
                    break;
                case CircuitGate.XOR xorGate:
                    Node(label);
                    Edge(xorGate.item1);
                    Edge(xorGate.item2);
                    break;
                case CircuitGate.OR orGate:
                    Node(label);
                    Edge(orGate.item1);
                    Edge(orGate.item2);
                    break;
                case CircuitGate.HalfAdderGate halfAdder:
                    Node(label);
                    Edge(halfAdder.item1);
                    Edge(halfAdder.item2);
                    break;
                case CircuitGate.FullAdderGate fullAdder:
                    Node("FA");
                    Edge(fullAdder.item1);
                    Edge(fullAdder.item2);
                    Edge(fullAdder.item3);
                    break;
                case CircuitGate.PropagateGate propagate:
                    Node("PG");
                    Edge(propagate.item1);
                    Edge(propagate.item2);
                    Edge(propagate.item3);
                    Edge(propagate.item4);
                    break;
                // Bit-vector gates take lists of wires and draw one edge per bit, so a BvAND over
                // two 4-bit vectors yields 8 edges.
                case CircuitGate.BvNOT bvNot:
                    Node(label);
                    Edges(bvNot.item);
                    break;
                case CircuitGate.BvAND bvAnd:
                    Node(label);
                    Edges(bvAnd.item1);
                    Edges(bvAnd.item2);
                    break;
                case CircuitGate.BvXOR bvXor:
                    Node(label);
                    Edges(bvXor.item1);
                    Edges(bvXor.item2);
                    break;
                case CircuitGate.BvOR bvOr:
                    Node(label);
                    Edges(bvOr.item1);
                    Edges(bvOr.item2);
                    break;
                case CircuitGate.BvHA bvHalfAdder:
                    Node(label);
                    Edges(bvHalfAdder.item1);
                    Edges(bvHalfAdder.item2);
                    break;
                // The third operand is a single wire, unlike the two vector operands, so it gets
                // exactly one edge.
                case CircuitGate.BvFA bvFullAdder:
                    Node("FA");
                    Edges(bvFullAdder.item1);
                    Edges(bvFullAdder.item2);
                    Edge(bvFullAdder.item3);
                    break;
                // item1 is a single wire while item2 and item3 are lists, so a multiplexer over
                // two 3-bit vectors draws 1 + 3 + 3 = 7 edges.
                case CircuitGate.MultiplexerGate mux:
                    Node("MX");
                    Edge(mux.item1);
                    Edges(mux.item2);
                    Edges(mux.item3);
                    break;
                // Same operand shape as the multiplexer: one single wire followed by two wire
                // lists.
                case CircuitGate.SwitchGate sw:
                    Node("SW");
                    Edge(sw.item1);
                    Edges(sw.item2);
                    Edges(sw.item3);
                    break;
            }
        }
    }
}
