/*
 * Parses a text description of a cyclo-static dataflow process network into a CycloStaticDPN
 * record, indexed by the sorted node and buffer names. Each entry has the form (out:r1:r2,...) =
 * Node(in:r1:r2,...), and the first entry supplies the initial tokens. From that record the code
 * can print the network back in the same syntax or as a Graphviz DOT graph. It can also build a
 * buffer-by-node topology matrix whose solved kernel gives per-node period counts, and simulate a
 * periodic schedule that fires sets of nodes phase by phase while tracking token counts and
 * per-buffer peaks. The report writers send that schedule, a sequential program with buffer sizes,
 * and S-invariants as HTML and LaTeX text to the console, while the small closure classes at the
 * end supply the matching, mapping and formatting functions passed to the F# collection modules.
 */
namespace Cyvenia.TeachingTools {
  using System;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.IO;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Cyvenia.Analysis;

  public static partial class DataflowStaticScheduling {

    /// <summary>
    /// Splits one port token on colons into its name and its rates, so "x:1:3" gives ("x", [1,3])
    /// and a bare "x" gives an empty rate array. Doubled colons produce no empty rates because
    /// empty pieces are dropped. A non-numeric rate makes int.Parse throw, and a token made only of
    /// colons leaves no name, so a[0] throws.
    /// </summary>
    internal static Tuple<string, int[]> ParseNodeRates(string s) {
      string[] a = s.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
      string b = a[0];
      // GetSubArray is only reached when at least one piece follows the name; otherwise the rate
      // list is empty.
      string[] c = a.Length - 1 <= 0 ? Array.Empty<string>() : ArrayModule.GetSubArray(a, 1, a.Length - 1);
      int[] sizes = Array.ConvertAll(c, int.Parse);
      return new Tuple<string, int[]>(b, sizes);
    }

    /// <summary>
    /// Returns the one shared, stateless closure that maps a (name, rates) port to its number of
    /// phases; ParseProcessEquation uses it to compare period lengths.
    /// </summary>
    internal static FSharpFunc<Tuple<a, b[]>, int> SelectRateLength<a, b>() {
      return DataflowStaticScheduling.ArrayLengthSelector<a, b>.Instance;
    }

    /// <summary>
    /// Parses one equation "outputs = Node(inputs)". The left side lists the produced ports, and
    /// the right side starts with the node name followed by the consumed ports. For example,
    /// "(y:1:3) = P(x:2:2)" returns ("P", [("x",[2,2])], [("y",[1,3])]). nodeSet and bufSet are
    /// shared by every equation of one text, so the duplicate check spans the whole input, and they
    /// are updated before later checks in this method can fail.
    /// </summary>
    internal static Tuple<string, Tuple<string, int[]>[], Tuple<string, int[]>[]> ParseProcessEquation(FSharpRef<FSharpSet<string>> bufSet, FSharpRef<FSharpSet<string>> nodeSet, string s) {
      string[] a = s.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
      // Parentheses, commas and spaces all act as separators, so "(a:1, b:2)" and "a:1 b:2" give
      // the same tokens. A text without '=' has no a[1] and throws here.
      string[] b = a[0].Split(new char[] { '(', ',', ')', ' ' }, StringSplitOptions.RemoveEmptyEntries);
      string[] c = a[1].Split(new char[] { '(', ',', ')', ' ' }, StringSplitOptions.RemoveEmptyEntries);
      string[] args = c.Length - 1 <= 0 ? Array.Empty<string>() : ArrayModule.GetSubArray(c, 1, c.Length - 1);
      Tuple<string, int[]>[] d = Array.ConvertAll(args, ParseNodeRates);
      Tuple<string, int[]>[] e = Array.ConvertAll(b, ParseNodeRates);
      string message;
      // A node name already seen in an earlier equation is rejected. The message is also written
      // to the console because ParseStaticDPN replaces this exception with one carrying a generic
      // message.
      if (SetModule.Contains(c[0], nodeSet.contents)) {
        message = "process " + c[0] + " has multiple equations";
        Console.Out.Write(message + "\n");
        throw new Cyvenia.Core.Global.TeachingToolFailure(message);
      }
      nodeSet.contents = nodeSet.contents.Add(c[0]);
      // All ports of the equation go into one set and are reduced to their phase counts. The
      // resulting set has at most one element exactly when every port has the same period: [2,2]
      // with [1,3] passes, while [2] with [1,3] fails.
      FSharpSet<Tuple<string, int[]>> ports = SetModule.OfArray(ArrayModule.Append(d, e));
      FSharpSet<int> lengths = SetModule.Map(SelectRateLength<string, int>(), ports);
      if (!(SetModule.Count(lengths) == 0 || SetModule.Count(lengths) == 1)) {
        message = "process " + c[0] + " has periods of different lengths";
        Console.Out.Write(message + "\n");
        throw new Cyvenia.Core.Global.TeachingToolFailure(message);
      }
      // Every buffer named on either side is recorded, so buffers that only the first
      // (initial-token) equation mentions still get an index.
      for (int i = 0; i < d.Length; i++) {
        Tuple<string, int[]> tuple = d[i];
        bufSet.contents = bufSet.contents.Add(tuple.Item1);
      }
      for (int i = 0; i < e.Length; i++) {
        Tuple<string, int[]> tuple = e[i];
        bufSet.contents = bufSet.contents.Add(tuple.Item1);
      }

      return new Tuple<string, Tuple<string, int[]>[], Tuple<string, int[]>[]>(c[0], d, e);
    }

    /// <summary>
    /// Cuts the text into entries at line breaks and semicolons, trims each entry and skips blank
    /// ones, then parses them in text order with the same two sets. Text order matters because
    /// ParseStaticDPN treats the first entry as the initial state.
    /// </summary>
    internal static Tuple<string, Tuple<string, int[]>[], Tuple<string, int[]>[]>[] ParseEquations(FSharpRef<FSharpSet<string>> bufSet, FSharpRef<FSharpSet<string>> nodeSet, string s) {
      string[] lines = s.Split(new char[] { '\n', '\r', ';' }, StringSplitOptions.RemoveEmptyEntries);
      string[] trimmed = Array.ConvertAll(lines, line => line.Trim());
      string[] nonEmpty = Array.FindAll(trimmed, line => line.Length > 0);
      return Array.ConvertAll(nonEmpty, line => ParseProcessEquation(bufSet, nodeSet, line));
    }

    /// <summary>
    /// Returns the position of a buffer name in the sorted buffer array, using ordinal string
    /// equality. Array.findIndex throws KeyNotFoundException when the name is absent.
    /// </summary>
    internal static int IndexOfBuffer(string[] buffers, string xbuf) {
      return ArrayModule.FindIndex(new DataflowStaticScheduling.BufferMatcher(xbuf), buffers);
    }

    /// <summary>
    /// Works like IndexOfBuffer over node names; "init" is removed from the node array, so looking
    /// it up throws.
    /// </summary>
    internal static int IndexOfNode(string[] nodes, string p) {
      return ArrayModule.FindIndex(new DataflowStaticScheduling.NodeMatcher(p), nodes);
    }

    /// <summary>
    /// Turns one parsed equation into index form: the node becomes its position in nodes, and each
    /// port becomes the position of its buffer. Rates are dropped here because they are kept per
    /// buffer in Producers and Consumers. map2idx is a type function, so one indexer serves both
    /// the input payload type a and the output payload type b.
    /// </summary>
    internal static Tuple<int, int[], int[]> BuildNodeIndexSets<a, b>(string[] nodes, string[] buffers, FSharpTypeFunc map2idx, Tuple<string, Tuple<string, a>[], Tuple<string, b>[]> tupledArg) {
      string node = tupledArg.Item1;
      Tuple<string, a>[] inputs = tupledArg.Item2;
      Tuple<string, b>[] outputs = tupledArg.Item3;
      int n = IndexOfNode(nodes, node);
      FSharpFunc<Tuple<string, a>, int> inputIndex = (FSharpFunc<Tuple<string, a>, int>)map2idx.Specialize<a>();
      int[] inputIndices = ArrayModule.Map(inputIndex, inputs);
      FSharpFunc<Tuple<string, b>, int> outputIndex = (FSharpFunc<Tuple<string, b>, int>)map2idx.Specialize<b>();
      int[] outputIndices = ArrayModule.Map(outputIndex, outputs);
      return new Tuple<int, int[], int[]>(n, inputIndices, outputIndices);
    }

    /// <summary>
    /// Builds a CycloStaticDPN from equation text whose first entry gives the initial tokens and
    /// whose remaining entries are process equations. Any exception inside, including the specific
    /// TeachingToolFailure raised for duplicates or mismatched periods, is replaced by a
    /// TeachingToolFailure with a generic message. The specific reason therefore appears only on
    /// the console.
    /// </summary>
    public static DataflowStaticScheduling.CycloStaticDPN ParseStaticDPN(string s) {
      DataflowStaticScheduling.CycloStaticDPN dpn;
      try {
        FSharpRef<FSharpSet<string>> bufSet = new FSharpRef<FSharpSet<string>>(SetModule.Empty<string>());
        FSharpRef<FSharpSet<string>> nodeSet = new FSharpRef<FSharpSet<string>>(SetModule.Empty<string>());
        Tuple<string, Tuple<string, int[]>[], Tuple<string, int[]>[]>[] equations = ParseEquations(bufSet, nodeSet, s);
        // Set.toArray yields names in sorted order, so node and buffer indices follow sorted order
        // rather than text order. Removing "init" keeps that entry from getting a node index.
        string[] nodes = SetModule.ToArray(nodeSet.contents.Remove("init"));
        string[] buffers = SetModule.ToArray(bufSet.contents);
        int dimCol = ArrayModule.Length(buffers);
        // A node index of -1 marks a buffer with no producer or consumer yet. The placeholder rate
        // [0] makes its rate sum zero in the topology matrix.
        Tuple<int, int[]>[] producers = ArrayModule.Create(dimCol, new Tuple<int, int[]>(-1, new[] { 0 }));
        Tuple<int, int[]>[] consumers = ArrayModule.Create(dimCol, new Tuple<int, int[]>(-1, new[] { 0 }));
        // Drops the first equation, which is read below as the initial state; with zero or one
        // equations no process equations remain.
        Tuple<string, Tuple<string, int[]>[], Tuple<string, int[]>[]>[] processEquations =
          equations.Length - 1 <= 0
            ? Array.Empty<Tuple<string, Tuple<string, int[]>[], Tuple<string, int[]>[]>>()
            : ArrayModule.GetSubArray(equations, 1, equations.Length - 1);
        for (int i = 0; i < processEquations.Length; i++) {
          var equation = processEquations[i];
          var outputs = equation.Item3;
          var inputs = equation.Item2;
          int node = IndexOfNode(nodes, equation.Item1);
          for (int j = 0; j < inputs.Length; j++) {
            string bufName = inputs[j].Item1;
            int[] rates = inputs[j].Item2;
            int index = IndexOfBuffer(buffers, bufName);
            // Each buffer may have only one consumer, so a second equation reading the same buffer
            // is rejected.
            if (consumers[index].Item1 == -1) {
              consumers[index] = new Tuple<int, int[]>(node, rates);
            } else {
              string message = "buffer " + bufName + " has multiple consumers";
              Console.Out.Write(message + "\n");
              throw new Cyvenia.Core.Global.TeachingToolFailure(message);
            }
          }
          for (int j = 0; j < outputs.Length; j++) {
            string bufName = outputs[j].Item1;
            int[] rates = outputs[j].Item2;
            // The same one-writer rule applies to producers; the first equation's outputs never
            // become producers because that equation is skipped here.
            if (producers[IndexOfBuffer(buffers, bufName)].Item1 == -1) {
              producers[IndexOfBuffer(buffers, bufName)] = new Tuple<int, int[]>(node, rates);
            } else {
              string message = "buffer " + bufName + " has multiple producer";
              Console.Out.Write(message + "\n");
              throw new Cyvenia.Core.Global.TeachingToolFailure(message);
            }
          }
        }
        // the first equation gives the initial number of tokens in the buffers
        Tuple<string, int[]>[] initOutputs = equations[0].Item3;
        // Buffers that the first equation does not name start with zero tokens. For a named buffer
        // only its first rate counts, so "(x:2) = init()" puts 2 tokens in x. An empty text has no
        // equations[0], and that failure becomes the generic parsing error.
        int[] initState = ArrayModule.Create(dimCol, 0);
        for (int i = 0; i < initOutputs.Length; i++) {
          initState[IndexOfBuffer(buffers, initOutputs[i].Item1)] = initOutputs[i].Item2[0];
        }
        // A single indexer over the final sorted buffer array serves every equation.
        FSharpTypeFunc map2idx = new DataflowStaticScheduling.BufferIndexer(buffers);
        Tuple<int, int[], int[]>[] eqs = new Tuple<int, int[], int[]>[processEquations.Length];
        for (int i = 0; i < eqs.Length; i++) {
          eqs[i] = BuildNodeIndexSets<int[], int[]>(nodes, buffers, map2idx, processEquations[i]);
        }
        dpn = new DataflowStaticScheduling.CycloStaticDPN(nodes, buffers, initState, eqs, producers, consumers);
      } catch (Exception) {
        // The original exception, with its type and message, is discarded here.
        throw new Cyvenia.Core.Global.TeachingToolFailure("Parsing Error in ParseStaticDPN");
      }
      return dpn;
    }

    /// <summary>
    /// Creates a two-argument closure that formats a buffer index and a value as "name:value"; it
    /// is used with MapIndexed over a per-buffer array.
    /// </summary>
    internal static FSharpFunc<int, FSharpFunc<a, string>> CreateBufferValueFormatter<a>(DataflowStaticScheduling.CycloStaticDPN dpn) {
      return new DataflowStaticScheduling.BufferValueFormatter<a>(dpn);
    }

    /// <summary>
    /// Input ports read their rates from Consumers and output ports from Producers. Because each
    /// buffer has a single consumer and a single producer, these are the rates of the node in the
    /// equation being printed.
    /// </summary>
    internal static FSharpFunc<int, string> CreatePortFormatter(DataflowStaticScheduling.CycloStaticDPN dpn, bool isInput) {
      return new DataflowStaticScheduling.PortFormatter(dpn, isInput);
    }

    /// <summary>
    /// Formats a list of buffer indices as a parenthesized port list such as "(x:2:2,y:1)".
    /// </summary>
    internal static string FormatPorts(DataflowStaticScheduling.CycloStaticDPN dpn, bool isInput, int[] args) {
      FSharpFunc<int, string> formatter = CreatePortFormatter(dpn, isInput);
      string[] ports = ArrayModule.Map(formatter, args);
      return "(" + string.Join(",", ports) + ")";
    }

    /// <summary>
    /// Writes the network back in the parser's own syntax. The first line is an init entry listing
    /// every buffer with its initial tokens, such as "(x:0,y:2) = init();". Each process equation
    /// then gets a line such as "(y:1:3) = P(x:2:2);". Equations holds only process equations, so
    /// the init line is written once.
    /// </summary>
    public static void PrintStaticDPN(TextWriter ostr, DataflowStaticScheduling.CycloStaticDPN dpn) {
      string initial = "(" + string.Join(",", ArrayModule.MapIndexed(CreateBufferValueFormatter<int>(dpn), dpn.InitialState)) + ")";
      ostr.Write(initial + " = init();\n");
      var equations = dpn.Equations;
      for (int i = 0; i < equations.Length; i++) {
        var equation = equations[i];
        string inputs = FormatPorts(dpn, true, equation.Item2);
        string outputs = FormatPorts(dpn, false, equation.Item3);
        string nodeName = dpn.NodeNames[equation.Item1];
        ostr.Write(outputs + " = " + nodeName + inputs + ";\n");
      }
    }

    /// <summary>
    /// Writes one DOT node: the id prefixes the name with ProcNode, and the label shows the bare
    /// name.
    /// </summary>
    internal static void WriteDotNode(TextWriter ostr, string s) {
      ostr.Write("  ProcNode" + s + " [label=\"" + s + "\"]\n");
    }

    /// <summary>
    /// Writes the network as a Graphviz digraph: default node and edge styles, one node per
    /// process, then one edge per buffer from its producer to its consumer. Each edge is labelled
    /// "name:pushRates/popRates", for example "x:1:3/2:2".
    /// </summary>
    public static void DataflowProcessNetwork2Dot(TextWriter ostr, DataflowStaticScheduling.CycloStaticDPN dpn) {
      FSharpFunc<int, FSharpFunc<string, Unit>> edgeWriter = new DataflowStaticScheduling.DataflowEdgeWriter(ostr, dpn);
      ostr.Write("digraph G {\n");
      ostr.Write("  node[" + "shape=circle,color=black,style=\"filled\",fillcolor=bisque" + "," + "fontname=Courier,fontsize=10,fontcolor=blue" + "];\n");
      ostr.Write("  edge[" + "arrowsize=0.5,color=black" + "," + "fontname=Courier,fontsize=10,fontcolor=blue" + "];\n");
      string[] nodes = dpn.NodeNames;
      for (int i = 0; i < nodes.Length; i++) {
        WriteDotNode(ostr, nodes[i]);
      }
      // The edge writer receives each buffer's index and name.
      ArrayModule.IterateIndexed(edgeWriter, dpn.BufferNames);
      ostr.Write("}\n");
    }

    /// <summary>
    /// Builds the topology matrix, with one row per buffer and one column per node, then reads a
    /// per-node period count from what Matrices.SolveLinearEquationSystem returns. Arithmetic is
    /// checked, so an overflowing rate sum throws OverflowException.
    /// </summary>
    public static Tuple<Matrices.Rational[,], FSharpOption<int[]>> GetTopologyMatrixAndRateVector(DataflowStaticScheduling.CycloStaticDPN dpn) {
      checked {
        int dimRow = ArrayModule.Length(dpn.NodeNames);
        int dimCol = ArrayModule.Length(dpn.BufferNames);
        // The matrix is indexed [buffer, node] from zero, and every entry starts as 0/1.
        Matrices.Rational[,] top = Array2DModule.CreateBased(0, 0, dimCol, dimRow, new Matrices.Rational(0, 1));
        for (int i = 0; i < dimCol; i++) {
          var producer = dpn.Producers[i];
          var consumer = dpn.Consumers[i];
          int[] pushRates = producer.Item2;
          int pushNode = producer.Item1;
          int[] popRates = consumer.Item2;
          int popNode = consumer.Item1;
          // For a cyclo-static port, the tokens moved per complete period are the sum over its
          // phases: a push of [1,3] moves 4 and a pop of [2,2] moves 4.
          int produced = 0;
          for (int j = 0; j < pushRates.Length; j++) {
            produced = produced + pushRates[j];
          }
          int consumed = 0;
          for (int j = 0; j < popRates.Length; j++) {
            consumed = consumed + popRates[j];
          }
          for (int j = 0; j < dimRow; j++) {
            Matrices.Rational entry;
            // The producer's column gets +produced and the consumer's column gets -consumed. A
            // node that both writes and reads the buffer gets the net difference. With the sums
            // above, row x holds 4 under P and -4 under Q. For a buffer whose producer is -1, no
            // column matches, so only the consumer entry is set.
            if (j == pushNode)
              if (j == popNode)
                entry = new Matrices.Rational(produced - consumed, 1);
              else entry = new Matrices.Rational(produced, 1);
            else if (j == popNode)
              entry = new Matrices.Rational(-consumed, 1);
            else entry = new Matrices.Rational(0, 1);
            top[i, j] = entry;
          }
        }
        // The solver receives a copy, so the returned matrix stays as built whatever the solver
        // does with its argument; the solver's output goes to the console.
        Matrices.Rational[,] topCopy = Array2DModule.Copy(top);
        TextWriter output = Console.Out;
        var solution = Matrices.SolveLinearEquationSystem(false, output, topCopy);
        Matrices.Rational[,] kernel = solution.Item3;
        FSharpOption<int[]> rateVector;
        // When Item3 has no columns the result is None, which F# represents as null. Otherwise the
        // numerator of row i in column 0 becomes node i's count, and denominators are not read.
        if (kernel.GetLength(1) == 0) {
          rateVector = null;
        } else {
          int[] rates = new int[dimRow];
          for (int i = 0; i < rates.Length; i++) {
            rates[i] = kernel[i, 0].numerator;
          }
          rateVector = FSharpOption<int[]>.Some(rates);
        }
        return new Tuple<Matrices.Rational[,], FSharpOption<int[]>>(top, rateVector);
      }
    }

    /// <summary>
    /// Rotates an array one place to the left, in place, so [1,3,5] becomes [3,5,1]; an empty array
    /// returns at once and a single element stays put. After each firing this keeps element 0
    /// holding the rate of the next phase.
    /// </summary>
    internal static void RotateLeft<a>(a[] b) {
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(b, Array.Empty<a>())) {
        return;
      }
      checked {
        int c = ArrayModule.Length(b);
        a d = b[0];
        for (int i = 0; i <= c - 2; i++) {
          b[i] = b[i + 1];
        }
        b[c - 1] = d;
      }
    }

    // tries to compute a periodic schedule
    public static Tuple<bool, FSharpList<Tuple<FSharpSet<int>, int[]>>, int[]> PeriodicSchedule(DataflowStaticScheduling.CycloStaticDPN dpn, FSharpOption<int[]> rv, int[] s) {
      // Simulates firings from token state s, with rv giving how many periods each node must run.
      // It returns whether every firing happened, the steps in order as (nodes fired together,
      // token state afterwards), and each buffer's peak over s and the states after every step. rv
      // must be Some, because Option.get throws on None.
      checked {
        // dimCol is the last buffer index, and dimColP is the buffer count.
        int dimCol = ArrayModule.Length(dpn.BufferNames) - 1;
        int dimColP = dimCol + 1;
        int numberTransitions = 0;
        // The counts are copied because they are decremented below, which leaves rv's array as
        // given.
        int[] rvVector = ArrayModule.Copy(OptionModule.GetValue(rv));
        // ar and consumerRates hold the very arrays stored in dpn.Producers and dpn.Consumers, so
        // the RotateLeft calls below also reorder the network's rates.
        int[][] ar = new int[dimColP][];
        for (int i = 0; i < ar.Length; i++) {
          ar[i] = dpn.Producers[i].Item2;
        }
        int[][] consumerRates = new int[dimColP][];
        for (int i = 0; i < consumerRates.Length; i++) {
          consumerRates[i] = dpn.Consumers[i].Item2;
        }
        int[] initStateMulti = ArrayModule.Copy(s);
        FSharpList<Tuple<FSharpSet<int>, int[]>> schedule = FSharpList<Tuple<FSharpSet<int>, int[]>>.Empty;
        Tuple<int, int[], int[]>[] equations = dpn.Equations;
        for (int i = 0; i < equations.Length; i++) {
          var equation = equations[i];
          int[] outputs = equation.Item3;
          int[] inputs = equation.Item2;
          int node = equation.Item1;
          // A node's period length comes from its first input's consumer rates, or from its first
          // output's producer rates if it has no inputs. The parser ensures every port of a node
          // shares this length. An equation with no ports fails on outputs[0].
          Tuple<int, int[]> port = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(inputs, Array.Empty<int>())
            ? dpn.Producers[outputs[0]]
            : dpn.Consumers[inputs[0]];
          int periodLength = ArrayModule.Length(port.Item2);
          // Converts periods into single firings: a count of 1 with a period of 2 means 2 firings.
          // numberTransitions is the total number of firings still owed.
          rvVector[node] = rvVector[node] * periodLength;
          numberTransitions += rvVector[node];
        }
        bool firable = true;
        // The loop ends when every owed firing is done, or when SelectFirableNodes, given the
        // remaining counts, current consumer rates and tokens, returns no node. The second case is
        // reported as an incomplete schedule.
        while (numberTransitions > 0 && firable) {
          FSharpSet<int> active = SetModule.OfArray(SelectFirableNodes(dpn, rvVector, consumerRates, initStateMulti));
          if (active.IsEmpty) {
            firable = false;
          } else {
            firable = true;
            equations = dpn.Equations;
            for (int i = 0; i < equations.Length; i++) {
              var equation = equations[i];
              int[] outputs = equation.Item3;
              int[] inputs = equation.Item2;
              int node = equation.Item1;
              // Every node in the active set fires in this step. It takes the current-phase rate
              // from each input buffer, adds the current-phase rate to each output buffer and
              // lowers its owed count. For example, if x holds 0 and P produces [1,3] on x, the
              // first firing leaves 1 token and ar[x] becomes [3,1], so the next firing adds 3.
              if (SetModule.Contains(node, active)) {
                for (int idVal = 0; idVal < inputs.Length; idVal++) {
                  int buf = inputs[idVal];
                  initStateMulti[buf] -= consumerRates[buf][0];
                }
                for (int idVal = 0; idVal < outputs.Length; idVal++) {
                  int buf = outputs[idVal];
                  initStateMulti[buf] += ar[buf][0];
                }
                rvVector[node] -= 1;
                numberTransitions -= 1;
                // Rotating only after the token update makes the next firing read the following
                // phase in element 0.
                for (int idVal = 0; idVal < inputs.Length; idVal++) {
                  int buf = inputs[idVal];
                  RotateLeft(consumerRates[buf]);
                }
                for (int idVal = 0; idVal < outputs.Length; idVal++) {
                  int buf = outputs[idVal];
                  RotateLeft(ar[buf]);
                }
              }
            }
            // Steps are prepended and reversed on return. The state is copied because
            // initStateMulti keeps changing in later steps.
            schedule = FSharpList<Tuple<FSharpSet<int>, int[]>>.Cons(new Tuple<FSharpSet<int>, int[]>(active, ArrayModule.Copy(initStateMulti)), schedule);
          }
        }
        // Peaks start from s and take the maximum over the state after each step, so only states
        // between steps are seen.
        int[] maxBuf = ArrayModule.Copy(s);
        foreach (var step in schedule) {
          int[] state = step.Item2;
          for (int lo = 0; lo <= dimCol; lo++) {
            if (state[lo] > maxBuf[lo])
              maxBuf[lo] = state[lo];
          }
        }
        // The schedule counts as complete only if the owed firings reached zero.
        return new Tuple<bool, FSharpList<Tuple<FSharpSet<int>, int[]>>, int[]>(numberTransitions == 0, ListModule.Reverse(schedule), maxBuf);
      }
    }

    /// <summary>
    /// Returns the shared formatter that renders a value with the invariant culture, or as an empty
    /// string for null.
    /// </summary>
    internal static FSharpFunc<b, string> CreateInvariantFormatter<b>() {
      return DataflowStaticScheduling.InvariantStringFormatter<b>.Instance;
    }

    /// <summary>
    /// Renders a state as a tuple, so [1,0,2] becomes "(1,0,2)".
    /// </summary>
    internal static string FormatState<a>(a[] state) {
      FSharpFunc<a, string> formatter = CreateInvariantFormatter<a>();
      string[] values = ArrayModule.Map(formatter, state);
      return "(" + string.Join(",", values) + ")";
    }

    /// <summary>
    /// Node indices come out of the F# set in ascending order, so names are listed that way, for
    /// example "{P,Q}".
    /// </summary>
    internal static string FormatActivation(DataflowStaticScheduling.CycloStaticDPN dpn, FSharpSet<int> act) {
      int[] a = SetModule.ToArray(act);
      string[] names = new string[a.Length];
      for (int i = 0; i < names.Length; i++) {
        names[i] = dpn.NodeNames[a[i]];
      }
      return "{" + string.Join(",", names) + "}";
    }

    /// <summary>
    /// Writes an HTML-preformatted pseudo-program. It first declares buffers, each sized by its
    /// peak, such as "x:val[4];", then writes a loop that lists each step's node set in order.
    /// dimRow bounds the declaration loop and indexes BufferNames and maxBuf. The closing sentence
    /// introduces the trace that WriteScheduleReport writes next.
    /// </summary>
    internal static void WriteSequentialProgram(DataflowStaticScheduling.CycloStaticDPN dpn, int dimRow, FSharpList<Tuple<FSharpSet<int>, int[]>> schedule, int[] maxBuf, Unit unitVar) {
      TextWriter output = Console.Out;
      output.Write("The following is a sequential program that ensures ");
      output.Write("boundedness for the DPN (see declarations):\n");
      output.Write("<pre>\n");
      output.Write("    // declaration of buffers with max. size\n");
      for (int i = 0; i < dimRow; i++) {
        output.Write("    " + dpn.BufferNames[i] + ":val[" + maxBuf[i].ToString(CultureInfo.InvariantCulture) + "];\n");
      }
      output.Write("    // periodic schedule in the loop\n");
      output.Write("    loop {\n");
      foreach (var step in schedule) {
        output.Write("        " + FormatActivation(dpn, step.Item1) + ";\n");
      }
      output.Write("    }\n");
      output.Write("</pre>\n");
      output.Write("A run through one period is as follows:\n");
    }

    /// <summary>
    /// Runs PeriodicSchedule from the network's initial state and writes the report: the program
    /// when the schedule completes, otherwise a notice. In both cases the step trace follows, one
    /// line per step such as "---{P,Q}--&gt; (1,0,2)", so an incomplete run shows the steps up to
    /// the stall. rv must be Some.
    /// </summary>
    internal static void WriteScheduleReport(DataflowStaticScheduling.CycloStaticDPN dpn, FSharpOption<int[]> rv, int dimRow, Unit unitVar) {
      TextWriter output = Console.Out;
      var result = PeriodicSchedule(dpn, rv, dpn.InitialState);
      bool complete = result.Item1;
      FSharpList<Tuple<FSharpSet<int>, int[]>> schedule = result.Item2;
      int[] maxBuf = result.Item3;
      output.Write("<h3>Computing Periodic Schedule</h3>\n");
      if (complete) {
        WriteSequentialProgram(dpn, dimRow, schedule, maxBuf, null);
      } else {
        output.Write("The initial state does not have enough tokens:\n");
      }
      output.Write("<pre>\n");
      output.Write(FormatState(dpn.InitialState) + "\n");
      foreach (var step in schedule) {
        output.Write("---" + FormatActivation(dpn, step.Item1) + "--> " + FormatState(step.Item2) + "\n");
      }
      output.Write("</pre>\n");
    }

    /// <summary>
    /// Writes a LaTeX display equating the column vector s_0..s_(n-1) with the column vector of
    /// solution entries, where n is the column count of k. solutionFound must be Some, and the
    /// solution needs at least n entries. The sentences about positive S-invariants are written
    /// without looking at the values, so the caller decides when they apply.
    /// </summary>
    internal static void WriteSInvariants(Matrices.Rational[,] k, FSharpOption<Matrices.Rational[]> solutionFound, Unit unitVar) {
      TextWriter output = Console.Out;
      Matrices.Rational[] solution = OptionModule.GetValue(solutionFound);
      output.Write("There are positive S-invariants:\n");
      output.Write("\\[\n");
      output.Write("\\left(\\begin{array}{c}");
      // The C# literal "\\\\" writes a double backslash, which is LaTeX's row break inside the
      // array.
      for (int i = 0; i < k.GetLength(1); i++) {
        output.Write("s_" + i.ToString(CultureInfo.InvariantCulture) + "\\\\");
      }
      output.Write("\\end{array}\\right)\n");
      output.Write("=\n");
      output.Write("\\left(\\begin{array}{c}");
      for (int i = 0; i < k.GetLength(1); i++)
        output.Write(Matrices.Rational.toLatex(solution[i]) + " \\\\ ");
      output.Write("\\end{array}\\right)\n");
      output.Write("\\]\n");
      output.Write("Since there are positive S-invariants, there are no unbounded executions.\n");
    }

    /// <summary>
    /// Holds a network in index form. NodeNames and BufferNames are sorted; InitialState gives
    /// tokens per buffer; Equations gives (node index, input buffer indices, output buffer indices)
    /// per process equation; and Producers and Consumers give (node index or -1, rates per phase)
    /// per buffer. The lower-case public properties return these same arrays, so changes made
    /// through them affect the record.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CycloStaticDPN : IEquatable<CycloStaticDPN>, System.Collections.IStructuralEquatable, IComparable<CycloStaticDPN>, IComparable, System.Collections.IStructuralComparable {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string[] NodeNames;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string[] BufferNames;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int[] InitialState;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tuple<int, int[], int[]>[] Equations;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tuple<int, int[]>[] Producers;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tuple<int, int[]>[] Consumers;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string[] nodes {
        [DebuggerNonUserCode] get {
          return NodeNames;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string[] buffers {
        [DebuggerNonUserCode] get {
          return BufferNames;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int[] initState {
        [DebuggerNonUserCode] get {
          return InitialState;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public Tuple<int, int[], int[]>[] eqs {
        [DebuggerNonUserCode] get {
          return Equations;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public Tuple<int, int[]>[] prod {
        [DebuggerNonUserCode] get {
          return Producers;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public Tuple<int, int[]>[] cons {
        [DebuggerNonUserCode] get {
          return Consumers;
        }
      }
      /// <summary>
      /// Stores the six arrays as given, without copying or checking that the per-buffer arrays
      /// match BufferNames in length.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DataflowStaticScheduling.CycloStaticDPN))]
      public CycloStaticDPN(string[] nodes, string[] buffers, int[] initState, Tuple<int, int[], int[]>[] eqs, Tuple<int, int[]>[] prod, Tuple<int, int[]>[] cons) {
        this.NodeNames = nodes;
        this.BufferNames = buffers;
        this.InitialState = initState;
        this.Equations = eqs;
        this.Producers = prod;
        this.Consumers = cons;
      }
      public override string ToString() {
        // Formats the record with F#'s %+A structured layout.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CycloStaticDPN, string>>((PrintfFormat<FSharpFunc<CycloStaticDPN, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<CycloStaticDPN, string>, Unit, string, string, CycloStaticDPN>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Orders records by their NodeNames arrays first, compared element by element, and passes
      /// ties to CompareRecordTail. A non-null record sorts after null.
      /// </summary>
      public int CompareTo(CycloStaticDPN obj) {
        var tmp_obj = obj;
        if (this != null) {
          if (tmp_obj != null) {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string[]>(LanguagePrimitives.GenericComparer,
            (NodeNames), (tmp_obj.NodeNames));
            if ((c) < 0) {
              return (c);
            }
            if ((c) > 0) {
              return (c);
            }
            return DataflowStaticScheduling.CompareRecordTail(this, tmp_obj, null);
          } else {
            return 1;
          }
        } else {
          if (tmp_obj != null) {
            return (-1);
          } else {
            return 0;
          }
        }
      }
      /// <summary>
      /// A non-null argument of another type fails the cast with InvalidCastException.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((CycloStaticDPN)obj);
      }
      /// <summary>
      /// Works like the typed CompareTo, except that the supplied comparer is used for NodeNames
      /// and passed on to CompareRecordTailWith.
      /// </summary>
      public int CompareTo(object obj, System.Collections.IComparer comp) {
        var tmp_obj = (CycloStaticDPN)obj;
        if (this != null) {
          if ((CycloStaticDPN)obj != null) {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic
            <string[]>
            (comp,
            (NodeNames),
            (tmp_obj.NodeNames));
            if ((c) < 0) {
              return (c);
            }
            if ((c) > 0) {
              return (c);
            }
            return DataflowStaticScheduling.CompareRecordTailWith(comp, this, tmp_obj, null);
          } else {
            return 1;
          }
        } else {
          if ((CycloStaticDPN)obj != null) {
            return (-1);
          } else {
            return 0;
          }
        }
      }
      /// <summary>
      /// Folds the field hashes from Consumers back to NodeNames, each step computing z =
      /// -1640531527 + (h + (z &lt;&lt; 6) + (z &gt;&gt; 2)) with wraparound. The hash is built
      /// from array contents, so records that are equal under Equals hash equally.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (this != null) {
          int z = 0;
          unchecked {
            z = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<int, int[]>[]>(comp,
              (Consumers)) + ((z << 6) + (z >> 2)));
            z = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<int, int[]>[]>(comp,
              (Producers)) + ((z << 6) + (z >> 2)));
            z = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<int, int[], int[]>[]>(comp,
              (Equations)) + ((z << 6) + (z >> 2)));
            z = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp,
              (InitialState)) + ((z << 6) + (z >> 2)));
            z = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string[]>(comp,
              (BufferNames)) + ((z << 6) + (z >> 2)));
            z = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string[]>(comp,
              (NodeNames)) + ((z << 6) + (z >> 2)));
          }
          return z;
        } else {
          return 0;
        }
      }
      /// <summary>
      /// Uses F#'s structural equality comparer, matching Equals(CycloStaticDPN).
      /// </summary>
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Compares all six fields in declaration order and stops at the first mismatch; arrays match
      /// when their elements match.
      /// </summary>
      public bool Equals(CycloStaticDPN obj, System.Collections.IEqualityComparer comp) {
        var tmp_obj = obj;
        if (this != null) {
          if (tmp_obj != null) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string[]>(comp, (NodeNames),
            (tmp_obj.NodeNames))) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string[]>(comp, (BufferNames),
              (tmp_obj.BufferNames))) {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, (InitialState),
                (tmp_obj.InitialState))) {
                  if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, int[], int[]>[]>(comp, (Equations),
                  (tmp_obj.Equations))) {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, int[]>[]>(comp, (Producers),
                    (tmp_obj.Producers))) {
                      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, int[]>[]>(comp, (Consumers),
                      (tmp_obj.Consumers));
                    } else {
                      return false;
                    }
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return tmp_obj == null;
        }
      }
      /// <summary>
      /// Any object that is not a CycloStaticDPN, including null, is unequal.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        var tmp_obj = obj as CycloStaticDPN;
        if (tmp_obj != null) {
          return this.Equals(tmp_obj, comp);
        } else {
          return false;
        }
      }
      /// <summary>
      /// Performs the same field-by-field content comparison as the comparer overload, using F#'s
      /// default structural equality.
      /// </summary>
      public bool Equals(CycloStaticDPN obj) {
        var tmp_obj = obj;
        if (this != null) {
          if (tmp_obj != null) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string[]>((NodeNames),
            (tmp_obj.NodeNames))) {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string[]>((BufferNames),
              (tmp_obj.BufferNames))) {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>((InitialState),
                (tmp_obj.InitialState))) {
                  if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<int, int[], int[]>[]>((Equations),
                  (tmp_obj.Equations))) {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<int, int[]>[]>((Producers),
                    (tmp_obj.Producers))) {
                      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<int, int[]>[]>((Consumers),
                      (tmp_obj.Consumers));
                    } else {
                      return false;
                    }
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return tmp_obj == null;
        }
      }
      /// <summary>
      /// Any object that is not a CycloStaticDPN, including null, is unequal.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var tmp_obj = obj as CycloStaticDPN;
        if (tmp_obj != null) {
          return this.Equals(tmp_obj);
        } else {
          return false;
        }
      }
    }

    [Serializable]
    internal sealed class ArrayLengthSelector<a, b> : FSharpFunc<Tuple<a, b[]>, int> {
      [DebuggerNonUserCode] internal ArrayLengthSelector() { }
      public override int Invoke(Tuple<a, b[]> tupledArg) {
        return ArrayModule.Length<b>(tupledArg.Item2);
      }
      internal static readonly DataflowStaticScheduling.ArrayLengthSelector<a, b> Instance = new DataflowStaticScheduling.ArrayLengthSelector<a, b>();
    }

    [Serializable]
    internal sealed class BufferMatcher : FSharpFunc<string, bool> {
      public string BufferName;
      [DebuggerNonUserCode] internal BufferMatcher(string xbuf) {
        this.BufferName = xbuf;
      }
      public override bool Invoke(string x) {
        return string.Equals(x, BufferName);
      }
    }

    [Serializable]
    internal sealed class NodeMatcher : FSharpFunc<string, bool> {
      public string NodeName;
      [DebuggerNonUserCode] internal NodeMatcher(string p) {
        this.NodeName = p;
      }
      public override bool Invoke(string x) {
        return string.Equals(x, NodeName);
      }
    }

    [Serializable]
    internal sealed class BufferIndexer : FSharpTypeFunc {
      public string[] buffers;
      [DebuggerNonUserCode] internal BufferIndexer(string[] buffers) {
        this.buffers = buffers;
      }
      [DebuggerNonUserCode]
      public override object Specialize<a>() {
        return new DataflowStaticScheduling.BufferIndexSelector<a>(buffers, this);
      }
    }

    [Serializable]
    internal sealed class BufferIndexSelector<a> : FSharpFunc<Tuple<string, a>, int> {
      public string[] buffers;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public DataflowStaticScheduling.BufferIndexer Parent;
      [DebuggerNonUserCode] internal BufferIndexSelector(string[] buffers, DataflowStaticScheduling.BufferIndexer parent) {
        this.buffers = buffers;
        this.Parent = parent;
      }
      public override int Invoke(Tuple<string, a> tupledArg) {
        // Looks names up in Parent.buffers, which is the same array as this selector's own buffers
        // field.
        return DataflowStaticScheduling.IndexOfBuffer(Parent.buffers, tupledArg.Item1);
      }
    }

    [Serializable]
    internal sealed class BufferValueFormatter<a> : OptimizedClosures.FSharpFunc<int, a, string> {
      public DataflowStaticScheduling.CycloStaticDPN dpn;
      [DebuggerNonUserCode] internal BufferValueFormatter(DataflowStaticScheduling.CycloStaticDPN dpn) {
        this.dpn = dpn;
      }
      /// <summary>
      /// Produces "name:value" for buffer i, such as "x:2"; formattable values use the invariant
      /// culture and null becomes an empty text.
      /// </summary>
      public override string Invoke(int i, a n) {
        string x1 = dpn.BufferNames[i];
        object value = n;
        string text;
        if (value is IFormattable formattable) {
          text = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
        } else if (value == null) {
          text = "";
        } else {
          text = n.ToString() ?? "";
        }
        return x1 + ":" + text;
      }
    }

    [Serializable]
    internal sealed class PortFormatter : FSharpFunc<int, string> {
      public DataflowStaticScheduling.CycloStaticDPN dpn;
      public bool isInput;
      [DebuggerNonUserCode] internal PortFormatter(DataflowStaticScheduling.CycloStaticDPN dpn, bool isInput) {
        this.dpn = dpn;
        this.isInput = isInput;
      }
      /// <summary>
      /// Produces the parser's port form, such as "x:2:2", using the consumer's rates for an input
      /// and the producer's rates for an output.
      /// </summary>
      public override string Invoke(int xi) {
        var port = isInput
          ? dpn.Consumers[xi]
          : dpn.Producers[xi];
        int[] arr = port.Item2;
        string[] rates = ArrayModule.Map(DataflowStaticScheduling.CreateInvariantFormatter<int>(), arr);
        return string.Concat(dpn.BufferNames[xi], ":", string.Join(":", rates));
      }
    }

    [Serializable]
    internal sealed class DataflowEdgeWriter : OptimizedClosures.FSharpFunc<int, string, Unit> {
      public TextWriter ostr;
      public DataflowStaticScheduling.CycloStaticDPN Network;
      [DebuggerNonUserCode] internal DataflowEdgeWriter(TextWriter ostr, DataflowStaticScheduling.CycloStaticDPN dpn) {
        this.ostr = ostr;
        this.Network = dpn;
      }
      /// <summary>
      /// A buffer whose producer or consumer index is -1 gets no edge. The method returns null,
      /// which is how F# represents unit.
      /// </summary>
      public override Unit Invoke(int b, string bName) {
        var producer = Network.Producers[b];
        var push = producer.Item2;
        var pushNode = producer.Item1;
        var consumer = Network.Consumers[b];
        var pop = consumer.Item2;
        var popNode = consumer.Item1;
        if (pushNode < 0 || popNode < 0) {
          return null;
        }
        string pushNodeName = Network.NodeNames[pushNode];
        string popNodeName = Network.NodeNames[popNode];
        string strPush = string.Join(":", ArrayModule.Map(DataflowStaticScheduling.CreateInvariantFormatter<int>(), push));
        string strPop = string.Join(":", ArrayModule.Map(DataflowStaticScheduling.CreateInvariantFormatter<int>(), pop));
        ostr.Write("  ProcNode" + pushNodeName + " -> ProcNode" + popNodeName + " [label=\"" + bName + ":" + strPush + "/" + strPop + "\"]\n");
        return null;
      }
    }

    [Serializable]
    internal sealed class InvariantStringFormatter<b> : FSharpFunc<b, string> {
      [DebuggerNonUserCode] internal InvariantStringFormatter() { }
      /// <summary>
      /// Formattable values use the invariant culture, so numbers print the same under every
      /// locale; null becomes an empty string.
      /// </summary>
      public override string Invoke(b i) {
        object value = i;
        if (value is IFormattable formattable) {
          return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
        } else if (value == null) {
          return "";
        } else {
          return i.ToString() ?? "";
        }
      }
      internal static readonly DataflowStaticScheduling.InvariantStringFormatter<b> Instance = new DataflowStaticScheduling.InvariantStringFormatter<b>();
    }
  }
}
