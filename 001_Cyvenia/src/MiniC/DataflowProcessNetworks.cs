/*
 * Simulates dataflow process networks token by token, and names and writes out their node classes.
 * Both simulators take an instruction array indexed by each token's adr field and first give
 * constant nodes their start state. Each step picks a token, collects its partner tokens through a
 * filter and passes them to FireNode, whose triple (consumed, produced, third set) drives the
 * updates. Each simulator returns its state history oldest first, capped by maxSteps. The
 * sequential variant keeps two sets and always fires the smallest token; the queue variant fires
 * the first firstN tokens of an ordered list each step and parks unfired tokens in a set it shares
 * with ConsumeInput. ClassCAL names each process class, and WritePackageCAL uses that name for one
 * .cal file per class, filled by dpnNode2CAL.
 */
namespace Cyvenia.MiniC {
using System;
using Microsoft.FSharp.Core;


using Microsoft.FSharp.Collections;
public static partial class DataflowProcessNetworks
{
  /// <summary>
  /// Returns a (current, nextTokQ) snapshot for the start and for each firing that removed its
  /// selected token, oldest first. Tokens that cannot fire yet move to nextTokQ and are retried
  /// once current drains, so a network that never fires again stops only at maxSteps.
  /// </summary>
  public static FSharpList<Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>> SimulateSequentialDataflowProcessor<a>(a ostr, int maxSteps, FSharpSet<DataflowToken> tokQ, DataflowInstruction[] dpnP)
  {
    var current = tokQ;
    var nextTokQ = new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty);
    var consumedTokens = new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty);
    var stepNr = 0;
    // The first snapshot is taken before the constant tokens below are added, so it holds only
    // tokQ.
    var history = FSharpList<Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>>.Cons(new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(current, nextTokQ), FSharpList<Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>>.Empty);
    for (int i = 0; i < dpnP.Length; i++) {
        DataflowInstruction ins = dpnP[i];
        FSharpOption<DataflowProcess> process = ins.Process;
        if (process != null) {
          if (process.Value.Tag == DataflowProcess.Tags.Const) {
            // Constant has zero inputs. Hence it is always ready to produce a token
            var token = new DataflowToken(0, i, 0, 0);
            current = current.Add(token);
          }
        }
    }
    // Runs while any token is pending in either set; maxSteps caps the loop even when the same
    // token keeps being deferred.
    while ((!current.IsEmpty || !nextTokQ.IsEmpty) && stepNr < maxSteps)
    {
      stepNr++;
      // The loop condition means that an empty current implies a non-empty nextTokQ, so after the
      // swap MinElement below always has an element.
      if (current.IsEmpty)
      {
        // Synchronous behaviour: move token from nextTokQ to current after each step
        current = (nextTokQ);
        nextTokQ = new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty);
      }
        // Select and fire next active node based on sorting of token queue
        var token1 = Microsoft.FSharp.Collections.SetModule.MinElement<DataflowToken>(current);
        // The token's adr field indexes dpnP, so every token must carry an address inside the
        // array or this throws IndexOutOfRangeException.
        var node_Pos = dpnP[(token1.adr)];
        var tokenFilter = new FiringTokenFilter(token1);
        // Partners come from both sets, so a token already deferred to nextTokQ can still be
        // consumed by a firing in this round.
        var ctoken1 = Microsoft.FSharp.Collections.SetModule.Filter<DataflowToken>(tokenFilter, current + nextTokQ);
        var tuple = FireNode(node_Pos, token1, ctoken1);
        var newtokQ_token3 = tuple.Item2;
        var consumedTokens1_token3 = tuple.Item3;
        var consumedtokens_Pos = tuple.Item1;
        // Consumed tokens leave both sets before produced tokens join current, so a token that is
        // both consumed and produced stays in current.
        current = current - consumedtokens_Pos;
        nextTokQ = nextTokQ - consumedtokens_Pos;
        current = current + newtokQ_token3;
        consumedTokens = consumedTokens1_token3 + consumedTokens;
        // If token1 is still in current, the firing left it in place or produced it again. It is
        // then moved to nextTokQ and no snapshot is recorded, so history grows only on firings
        // that remove the selected token.
        if (Microsoft.FSharp.Collections.SetModule.Contains<DataflowToken>(token1, current))
        {
            nextTokQ = nextTokQ.Add(token1);
            current = current.Remove(token1);
        }
        else
        {
            history = FSharpList<Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>>.Cons(new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(current, nextTokQ), history);
        }
    }
    // history is built by prepending, so it is reversed to run from the first state to the last.
    return (Microsoft.FSharp.Collections.ListModule.Reverse<Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>>(history));
  }
  /// <summary>
  /// Returns a (queue, waiting set) snapshot after setup and after each step, oldest first. Each
  /// step fires the first firstN queued tokens, and produced tokens are appended to the end of the
  /// queue, so they wait for a later step.
  /// </summary>
  public static FSharpList<Tuple<FSharpList<DataflowToken>, FSharpSet<DataflowToken>>> SimulateTokenQueueDataflowProcessor<a>(a ostr, int maxSteps, int firstN, FSharpSet<DataflowToken> tokS, DataflowInstruction[] dpnP)
  {
    // SetModule.ToList yields tokS in ascending order, which fixes the starting queue order.
    var nextTokQ = Microsoft.FSharp.Collections.SetModule.ToList<DataflowToken>(tokS);
    var current = FSharpList<DataflowToken>.Empty;
    // Held in FSharpRef cells so ConsumeInput and this method work on the same sets.
    // consumedTokens gathers tokens whose firing did not remove them, and these stay visible to
    // later partner filters.
    var consumedTokens = new FSharpRef<FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
    var consumedTokensWithoutParentToken = new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty);
    // Holds instruction indices, not tokens; the loop below adds the index of every constant
    // instruction.
    var consumableOutputs = new FSharpRef<FSharpSet<int>>(new FSharpSet<int>(FSharpList<int>.Empty));
    var stepNr = 0;
    var history = FSharpList<Tuple<FSharpList<DataflowToken>, FSharpSet<DataflowToken>>>.Empty;

    for (int i = 0; i < dpnP.Length; i++) {
        DataflowInstruction ins = dpnP[i];
        FSharpOption<DataflowProcess> process = ins.Process;
        if (process != null) {
          if (process.Value.Tag == DataflowProcess.Tags.Const) {
            // Constant has zero inputs. Hence it is always ready to produce a token
            consumableOutputs.contents = consumableOutputs.contents.Add(i);
          }
        }
    }
    // Runs once before the first snapshot, so the first history entry already reflects it.
    ConsumeInput(dpnP, consumedTokens, consumableOutputs, null);
    history = FSharpList<Tuple<FSharpList<DataflowToken>, FSharpSet<DataflowToken>>>.Cons(new Tuple<FSharpList<DataflowToken>, FSharpSet<DataflowToken>>(nextTokQ, consumedTokens.contents), FSharpList<Tuple<FSharpList<DataflowToken>, FSharpSet<DataflowToken>>>.Empty);
    while (!nextTokQ.Equals((FSharpList<DataflowToken>.Empty), LanguagePrimitives.GenericEqualityComparer)
      && stepNr < maxSteps)
    {
        stepNr = checked(stepNr + 1); 
        // Splits the queue: for queue [a;b;c;d;e] and firstN = 2, current is [a;b] and nextTokQ
        // becomes [c;d;e]. firstN - 1 is checked, so firstN = int.MinValue throws
        // OverflowException.
        current = nextTokQ.GetSlice(FSharpOption<int>.Some(0), FSharpOption<int>.Some(checked(firstN - 1)));
        nextTokQ = nextTokQ.GetSlice(FSharpOption<int>.Some(firstN), null);
        // Each pass removes the head token from current, either through ExcludeTokensFilter when
        // it was consumed or through the slice at the end. The loop therefore ends after at most
        // as many passes as current had tokens.
        while (!current.Equals((FSharpList<DataflowToken>.Empty), LanguagePrimitives.GenericEqualityComparer))
        {
            var token = current[0];
            DataflowInstruction node = dpnP[token.adr];
            var cons = new SameNodeTokenFilter(token);
            // Partners for token are sought in the rest of this step's tokens, the remaining queue
            // and the waiting set, all merged into one set, so duplicate tokens collapse.
            var ctoken = Microsoft.FSharp.Collections.SetModule.Filter<DataflowToken>(cons, new FSharpSet<DataflowToken>(Microsoft.FSharp.Core.Operators.op_Append<DataflowToken>(current, nextTokQ)) + consumedTokens.contents);
            var tuple = FireNode(node, token, ctoken);
            var newtokQ_token3 = tuple.Item2;
            var consumedTokens1_token3 = tuple.Item3;
            var consumedtokens = tuple.Item1;
            // Tokens consumed by this firing leave both the waiting set and current.
            consumedTokens.contents = consumedTokens.contents - consumedtokens;
            current = Microsoft.FSharp.Collections.ListModule.Filter<DataflowToken>(new ExcludeTokensFilter(consumedtokens), current);
            // Produced tokens join the end of the queue in ascending set order.
            nextTokQ = Microsoft.FSharp.Core.Operators.op_Append<DataflowToken>(nextTokQ, Microsoft.FSharp.Collections.SetModule.ToList<DataflowToken>(newtokQ_token3));
            consumedTokensWithoutParentToken = consumedTokens1_token3 + consumedTokensWithoutParentToken;

            // A token the firing did not consume is still the head of current, because
            // ListModule.Filter keeps order. It is moved into the waiting set and sliced off
            // current.
            if (!Microsoft.FSharp.Collections.SetModule.Contains<DataflowToken>(token, consumedtokens))
            {
                consumedTokens.contents = consumedTokens.contents.Add(token);
                current = current.GetSlice(Microsoft.FSharp.Core.FSharpOption<int>.Some(1), null);
            }
        }
        // Runs after every step, before that step's snapshot is recorded.
        ConsumeInput(dpnP, consumedTokens, consumableOutputs, null);
        history = FSharpList<Tuple<FSharpList<DataflowToken>, FSharpSet<DataflowToken>>>.Cons(new Tuple<FSharpList<DataflowToken>, FSharpSet<DataflowToken>>(nextTokQ, consumedTokens.contents), history);
    }
    
    return Microsoft.FSharp.Collections.ListModule.Reverse<Tuple<FSharpList<DataflowToken>, FSharpSet<DataflowToken>>>(history);
  }

  /// <summary>
  /// Maps a process to its processing-unit kind. Multiplies go to AluMul; divisions and modulo go
  /// to AluDiv; AndB, OrB and every unary op go to AluFix; every other binary op, such as SubN or
  /// LesZ, goes to AluAdd. Select and Switch map to CntrU, Load and Store to LSUnt, and any other
  /// tag, such as Copy or Const, to TokMv.
  /// </summary>
  public static ProcUnitKind ProcUnitKindOfDataflowProcess(DataflowProcess p)
  {
    switch (p.Tag)
    {
      case DataflowProcess.Tags.Select:
      case DataflowProcess.Tags.Switch:
        {
          return ProcUnitKind.CntrU;
        }
      case DataflowProcess.Tags.Load:
      case DataflowProcess.Tags.Store:
        {
          return ProcUnitKind.LSUnt;
        }
      case DataflowProcess.Tags.MonOp:
        {
          return ProcUnitKind.AluFix;
        }
      case DataflowProcess.Tags.BinOp:
        {
          var binOp = (DataflowProcess.BinOp)p;
          switch (binOp.item.Tag)
          {
            case Types.BinaryOp.Tags.MulN:
            case Types.BinaryOp.Tags.MulZ:
              {
                return ProcUnitKind.AluMul;
              }
            case Types.BinaryOp.Tags.DivN:
            case Types.BinaryOp.Tags.ModN:
            case Types.BinaryOp.Tags.DivZ:
            case Types.BinaryOp.Tags.ModZ:
              {
                return ProcUnitKind.AluDiv;
              }
            case Types.BinaryOp.Tags.AndB:
            case Types.BinaryOp.Tags.OrB:
              {
                return ProcUnitKind.AluFix;
              }
          }
          
          return ProcUnitKind.AluAdd;
        }
    }

    return ProcUnitKind.TokMv;
  }
  /// <summary>
  /// Gives each process class a short name that WritePackageCAL uses as a file name. Const includes
  /// its value, so Const 0 gives CONST0. Unary and binary ops take their name from getName, and any
  /// tag not listed, such as Dup, yields DUP.
  /// </summary>
  internal static string ClassCAL(DataflowProcess node)
  {
    switch (node.Tag)
    {
      case DataflowProcess.Tags.Swap:
        {
          return "SWAP";
        }
      case DataflowProcess.Tags.Join:
        {
          return "JOIN";
        }
      case DataflowProcess.Tags.Copy:
        {
          return "COPY";
        }
      case DataflowProcess.Tags.Kill:
        {
          return "KILL";
        }
      case DataflowProcess.Tags.Const:
        {
          var constNode = (DataflowProcess.Const)node;
          var value = constNode.item;
          // InvariantCulture keeps the digits the same whatever the machine's locale.
          return "CONST" + value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
      case DataflowProcess.Tags.ParITE:
        {
          return "ITE";
        }
      case DataflowProcess.Tags.Select:
        {
          return "SEL";
        }
      case DataflowProcess.Tags.Switch:
        {
          return "SWT";
        }
      case DataflowProcess.Tags.Load:
        {
          return "LD";
        }
      case DataflowProcess.Tags.Store:
        {
          return "ST";
        }
      case DataflowProcess.Tags.MonOp:
        {
          var monOp = (DataflowProcess.MonOp)node;
          return monOp.item.getName();
        }
      case DataflowProcess.Tags.BinOp:
        {
          var binOp = (DataflowProcess.BinOp)node;
          return binOp.item.getName();
        }
    }
    
    return "DUP";
  }
  /// <summary>
  /// Writes one .cal file per process class into dirName and creates the directory when it is
  /// missing. For dirName out, the constant class lands in out/CONST0.cal; StreamWriter replaces an
  /// existing file of that name.
  /// </summary>
  public static void WritePackageCAL(string dirName)
  {
    if (System.IO.Directory.Exists(dirName))
    {
    }
    else
    {
      System.IO.Directory.CreateDirectory(dirName);
    }
    
    // Nine structural classes; Const is included once, with value 0.
    var dpnDefs = Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.Dup, Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.Swap, Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.Join, Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.Copy, Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.Kill, Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.NewConst(0), Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.ParITE, Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.Select, Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.Switch, Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Empty)))))))));
    
    // Load and Store are built with an empty name, which ClassCAL ignores, giving LD.cal and
    // ST.cal.
    var dpnMemChans = Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.NewLoad(""), Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Cons(DataflowProcess.NewStore(""), Microsoft.FSharp.Collections.FSharpList<DataflowProcess>.Empty));
    
    var dpnArity1 = Microsoft.FSharp.Collections.ListModule.Map<Types.UnaryOp, DataflowProcess>(UnaryOpConverter.Instance, Microsoft.FSharp.Collections.FSharpList<Types.UnaryOp>.Cons(Types.UnaryOp.NotB, Microsoft.FSharp.Collections.FSharpList<Types.UnaryOp>.Empty));
    
    // Twenty-two binary operators; together with the 9, 2 and 1 entries above, 34 files are
    // written.
    var dpnArity2 = Microsoft.FSharp.Collections.ListModule.Map<Types.BinaryOp, DataflowProcess>(BinaryOpConverter.Instance, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.AddN, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.SubN, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.MulN, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.DivN, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.ModN, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.LesN, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.LeqN, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.EqqN, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.NeqN, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.AddZ, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.SubZ, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.MulZ, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.DivZ, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.ModZ, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.LesZ, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.LeqZ, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.EqqZ, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.NeqZ, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.AndB, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.OrB, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.EqqB, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Cons(Types.BinaryOp.NeqB, Microsoft.FSharp.Collections.FSharpList<Types.BinaryOp>.Empty)))))))))))))))))))))));
    
    var dpnAllClasses = Microsoft.FSharp.Core.Operators.op_Append<DataflowProcess>(dpnDefs, Microsoft.FSharp.Core.Operators.op_Append<DataflowProcess>(dpnMemChans, Microsoft.FSharp.Core.Operators.op_Append<DataflowProcess>(dpnArity1, dpnArity2)));
    // The loop tests the tail rather than the list itself. TailOrNull of a one-element list is the
    // empty list, not null, so the last class is still written; only the empty list's TailOrNull
    // is null, which ends the loop.
    var rest = dpnAllClasses.TailOrNull;
    while (rest != null)
    {
      var n = dpnAllClasses.HeadOrDefault;
      var fileName = dirName + "/" + ClassCAL(n) + ".cal";
      var sw = new System.IO.StreamWriter(fileName);
      dpnNode2CAL(sw, n);
      sw.Close();
      dpnAllClasses = rest;
      rest = dpnAllClasses.TailOrNull;
    }
  }
  [System.Serializable]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class DataflowProcess : System.IEquatable<DataflowProcess>, System.Collections.IStructuralEquatable, System.IComparable<DataflowProcess>, System.IComparable, System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Case tag of the union value, hidden from debugger views by DebuggerBrowsableState.Never.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
  }
}
}
