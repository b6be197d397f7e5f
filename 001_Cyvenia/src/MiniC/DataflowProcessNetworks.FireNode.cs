/*
 * Fires one dataflow instruction for an arriving token `tk` and returns three token sets.
 * `tkMatch` holds candidate partner tokens. For each process kind, the method picks any partners
 * it needs from `tkMatch` with `SetModule.Filter` and `MinElement`. It then builds the new tokens,
 * which take the tag of `tk`, and returns the consumed set first and the produced set second. The
 * third set is filled only when the instruction has no process. A kind whose partners cannot be
 * found returns three empty sets, so the caller sees that nothing fired.
 */
namespace Cyvenia.MiniC;

using System;
using System.Collections.Immutable;
using System.Numerics;
using System.Xml.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class DataflowProcessNetworks
{
    /// <summary>
    /// Each token is built as (tag, out, arg, data) from `tk.TagValue` and the instruction's left
    /// or right out/arg pair. Some kinds consume the partner tokens taken from `tkMatch` instead of
    /// `tk` itself. Those kinds put `tk` in the consumed set only if a filter selects it.
    /// </summary>
    public static Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>> FireNode(DataflowInstruction instr, DataflowToken tk, FSharpSet<DataflowToken> tkMatch)
    {
        DataflowToken tk1;
        DataflowToken tk2;
        DataflowToken tk3;
        DataflowToken tk4;
        int result;
        // F# represents `None` as null, so the null check below is the "no process" case.
        FSharpOption<DataflowProcess> op1 = instr.ProcessOption;
        if (op1 == null)
        {
            // With no process, `tk` is consumed and also placed in the third set, and nothing is
            // produced. This is the only branch that fills the third set.
            return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk, FSharpList<DataflowToken>.Empty)));
        }
        DataflowProcess proc = op1.Value;
        switch (proc.Tag)
        {
            case DataflowProcess.Tags.Copy:
                // Copy duplicates the data of `tk` onto both the left and right outputs and
                // consumes `tk`. For example, data 7 yields two tokens with data 7.
                tk1 = new DataflowToken(tk.TagValue, instr.OutLValue, instr.ArgLValue, tk.DataValue);
                tk2 = new DataflowToken(tk.TagValue, instr.OutRValue, instr.ArgRValue, tk.DataValue);
                return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk1, FSharpList<DataflowToken>.Cons(tk2, FSharpList<DataflowToken>.Empty))), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
            case DataflowProcess.Tags.Swap:
                try
                {
                    // `MinElement` throws on an empty set, so a missing left or right partner
                    // jumps to the catch. When several tokens pass a filter, the least one in set
                    // order is chosen, which keeps the choice deterministic.
                    tk1 = SetModule.MinElement(SetModule.Filter(LeftFirstTokenFilter.Instance, tkMatch));
                    tk2 = SetModule.MinElement(SetModule.Filter(RightFirstTokenFilter.Instance, tkMatch));
                    // The data crosses over: the left output gets the right partner's data and the
                    // right output gets the left partner's. For example, partners with data 3
                    // (left) and 9 (right) produce left 9 and right 3.
                    tk3 = new DataflowToken(tk.TagValue, instr.OutLValue, instr.ArgLValue, tk2.DataValue);
                    tk4 = new DataflowToken(tk.TagValue, instr.OutRValue, instr.ArgRValue, tk1.DataValue);
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk1, FSharpList<DataflowToken>.Cons(tk2, FSharpList<DataflowToken>.Empty))), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk3, FSharpList<DataflowToken>.Cons(tk4, FSharpList<DataflowToken>.Empty))), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
                catch (Exception)
                {
                    // Any exception here, including the empty-set case, means no firing: nothing
                    // is consumed or produced, so the partners stay available for a later call.
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
            case DataflowProcess.Tags.Sync:
                try
                {
                    // Sync waits for both a left and a right partner and consumes both.
                    tk1 = SetModule.MinElement(SetModule.Filter(LeftTokenFilter.Instance, tkMatch));
                    tk2 = SetModule.MinElement(SetModule.Filter(RightTokenFilter.Instance, tkMatch));
                    // Sync emits only a signal on the left output, with data fixed at 0; neither
                    // partner's data is carried forward.
                    tk3 = new DataflowToken(tk.TagValue, instr.OutLValue, instr.ArgLValue, 0);
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk1, FSharpList<DataflowToken>.Cons(tk2, FSharpList<DataflowToken>.Empty))), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk3, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
                catch (Exception)
                {
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
            case DataflowProcess.Tags.Sink:
                // Sink consumes `tk` and produces nothing.
                return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
            case DataflowProcess.Tags.Const:
                // Const
                return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
            case DataflowProcess.Tags.Select:
                try
                {
                    // Select needs three operands: the first is the condition and the second and
                    // third are the candidate values. If any of the three is absent, control falls
                    // to the catch.
                    tk1 = SetModule.MinElement(SetModule.Filter(FirstOperandFilter.Instance, tkMatch));
                    tk2 = SetModule.MinElement(SetModule.Filter(SecondOperandFilter.Instance, tkMatch));
                    tk3 = SetModule.MinElement(SetModule.Filter(ThirdOperandFilter.Instance, tkMatch));
                    // A zero condition routes the third operand to the right output, and any
                    // nonzero value routes the second to the left. For example, condition 0 with
                    // operands 4 and 8 gives right 8; condition 2 gives left 4.
                    if (tk1.DataValue == 0)
                    {
                        tk4 = new DataflowToken(tk.TagValue, instr.OutRValue, instr.ArgRValue, tk3.DataValue);
                    }
                    else
                    {
                        tk4 = new DataflowToken(tk.TagValue, instr.OutLValue, instr.ArgLValue, tk2.DataValue);
                    }
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk1, FSharpList<DataflowToken>.Cons(tk2, FSharpList<DataflowToken>.Cons(tk3, FSharpList<DataflowToken>.Empty)))), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk4, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
                catch (Exception)
                {
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
            case DataflowProcess.Tags.Gate:
                try
                {
                    // Gate first picks a left partner. It then picks a second token through a
                    // filter built from that partner, so the second choice depends on the first.
                    tk1 = SetModule.MinElement(SetModule.Filter(LeftMatchFilter.Instance, tkMatch));
                    tk2 = SetModule.MinElement(SetModule.Filter(new MatchedWithLeftFilter(tk1), tkMatch));
                    // Only the second token's data passes to the left output, but both tokens are
                    // consumed.
                    tk3 = new DataflowToken(tk.TagValue, instr.OutLValue, instr.ArgLValue, tk2.DataValue);
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk1, FSharpList<DataflowToken>.Cons(tk2, FSharpList<DataflowToken>.Empty))), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk3, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
                catch (Exception)
                {
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
            case DataflowProcess.Tags.Branch:
                try
                {
                    // Branch pairs a condition token with a value token. If either is missing,
                    // `MinElement` throws and the catch reports no firing.
                    tk1 = SetModule.MinElement(SetModule.Filter(ConditionFilter.Instance, tkMatch));
                    tk2 = SetModule.MinElement(SetModule.Filter(ValueFilter.Instance, tkMatch));
                    // A zero condition sends the value to the right output, and any nonzero
                    // condition sends it to the left. The value's data is unchanged, so condition
                    // 0 with value 5 gives right 5.
                    if (tk1.DataValue == 0)
                    {
                        tk3 = new DataflowToken(tk.TagValue, instr.OutRValue, instr.ArgRValue, tk2.DataValue);
                    }
                    else
                    {
                        tk3 = new DataflowToken(tk.TagValue, instr.OutLValue, instr.ArgLValue, tk2.DataValue);
                    }
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk1, FSharpList<DataflowToken>.Cons(tk2, FSharpList<DataflowToken>.Empty))), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk3, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
                catch (Exception)
                {
                    return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
                }
            case DataflowProcess.Tags.Load:
                // Load
                return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
            case DataflowProcess.Tags.Store:
                // Store
                return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
            case DataflowProcess.Tags.MonOp:
                // MonOp
                Types.UnaryOp unaryOp = ((DataflowProcess.MonOp)proc).item;
                switch (unaryOp.Tag)
                {
                    case Types.UnaryOp.Tags.NotB:
                        // `NotB` computes 1 minus the data, so 1 gives 0 and 0 gives 1, but 5
                        // gives -4. `checked` raises `OverflowException` if the result leaves int
                        // range, for example when data is `int.MinValue`. No catch surrounds this
                        // case, so that exception propagates to the caller.
                        result = checked(1 - tk.DataValue);
                        break;
                    default:
                        // Every other unary operator passes the data through unchanged.
                        result = tk.DataValue;
                        break;
                }
                tk1 = new DataflowToken(tk.TagValue, instr.OutLValue, instr.ArgLValue, result);
                // MonOp consumes `tk` and emits one token on the left output.
                return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk1, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
            case DataflowProcess.Tags.BinOp:
                Types.BinaryOp op = ((DataflowProcess.BinOp)proc).item;
                // Binary operators are handled entirely by `FireBinOp`, which receives the same
                // instruction, token and partner set, plus null as its last argument. Its tuple is
                // returned as is.
                return FireBinOp(instr, tk, tkMatch, op, null);
            case DataflowProcess.Tags.Id:
            default:
                // `Id`, and any tag not listed above, forwards the data of `tk` unchanged to the
                // left output and consumes `tk`.
                tk1 = new DataflowToken(tk.TagValue, instr.OutLValue, instr.ArgLValue, tk.DataValue);
                return new Tuple<FSharpSet<DataflowToken>, FSharpSet<DataflowToken>, FSharpSet<DataflowToken>>(new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Cons(tk1, FSharpList<DataflowToken>.Empty)), new FSharpSet<DataflowToken>(FSharpList<DataflowToken>.Empty));
        }
    }
}
