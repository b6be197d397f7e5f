/*
 * Maps each MiniC command variant to three facts: the variable names it reads, the variable names
 * it writes, and the indices of the commands that can run after it. Each method picks the runtime
 * CmdType case through a chain of type tests and falls back to a default branch for any case it
 * does not test. The methods hold no state and can be called in any order. Each builds a fresh
 * immutable F# set from the command's fields. The successor method also takes the command's own
 * position i, because most successors are relative to it.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.MiniC
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Types
    {
        /// <summary>
        /// Variables that are read by the given command.
        /// </summary>
        public static FSharpSet<string> MustReadByCmd(CmdType cmd)
        {
            // Each branch puts the relevant field names in an F# list and turns it into an
            // FSharpSet. It then filters with a predicate that accepts every listed name, so the
            // result is exactly those names with duplicates merged.
            if (cmd is CmdType.CmdAssert)
            {
                string assertedVar = ((CmdType.CmdAssert)cmd).item; 
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == assertedVar), new FSharpSet<string>(FSharpList<string>.Cons(assertedVar, FSharpList<string>.Empty)));
            }
            else if (cmd is CmdType.CmdCopy)
            {
                var source = ((CmdType.CmdCopy)cmd).item2; 
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == source), new FSharpSet<string>(FSharpList<string>.Cons(source, FSharpList<string>.Empty)));
            }
            else if (cmd is CmdType.CmdSglAssign)
            {
                string rightOperand = ((CmdType.CmdSglAssign)cmd).item4;
                string leftOperand = ((CmdType.CmdSglAssign)cmd).item2;
                // Both operands are read. When item2 and item4 are both x, the set collapses to
                // {x}.
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => (var == leftOperand || var == rightOperand)), new FSharpSet<string>(FSharpList<string>.Cons(leftOperand, FSharpList<string>.Cons(rightOperand, FSharpList<string>.Empty))));
            }
            else if (cmd is CmdType.CmdDblAssign)
            {
                string rightOperand = ((CmdType.CmdDblAssign)cmd).item5;
                string leftOperand = ((CmdType.CmdDblAssign)cmd).item3;
                // Only item3 and item5 count as reads here. The names in item1 and item2 are
                // returned by WrittenByCmd instead.
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => (var == leftOperand || var == rightOperand)), new FSharpSet<string>(FSharpList<string>.Cons(leftOperand, FSharpList<string>.Cons(rightOperand, FSharpList<string>.Empty))));
            }
            else if (cmd is CmdType.CmdAccessArr)
            {
                var index = ((CmdType.CmdAccessArr)cmd).item3;
                var array = ((CmdType.CmdAccessArr)cmd).item2;
                // Reading from an array reads both the array name item2 and the index name item3.
                // The destination item1 is not added here and is reported as a write instead.
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => (var == array || var == index)), new FSharpSet<string>(FSharpList<string>.Cons(array, FSharpList<string>.Cons(index, FSharpList<string>.Empty))));
            }
            else if (cmd is CmdType.CmdAssignArr)
            {
                var index = ((CmdType.CmdAssignArr)cmd).item3;
                var array = ((CmdType.CmdAssignArr)cmd).item2;
                // Storing into an array reads item2 and item3. The written name item1 appears here
                // only if it equals one of those two.
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => (var == array || var == index)), new FSharpSet<string>(FSharpList<string>.Cons(array, FSharpList<string>.Cons(index, FSharpList<string>.Empty))));
            }
            else if (cmd is CmdType.CmdAssignCnd)
            {
                var source = ((CmdType.CmdAssignCnd)cmd).item2; 
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == source), new FSharpSet<string>(FSharpList<string>.Cons(source, FSharpList<string>.Empty)));
            }
            else if (cmd is CmdType.CmdIfGoto)
            {
                var condition = ((CmdType.CmdIfGoto)cmd).item1;
                // A conditional jump reads only its condition name item1. Its item2 is a command
                // index, not a variable, and is used by SuccOfCmd.
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == condition), new FSharpSet<string>(FSharpList<string>.Cons(condition, FSharpList<string>.Empty)));
            }
            else if (cmd is CmdType.CmdReturn)
            {
                // The returned name counts as read, even though the command has no successors.
                var returned = ((CmdType.CmdReturn)cmd).item; 
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == returned), new FSharpSet<string>(FSharpList<string>.Cons(returned, FSharpList<string>.Empty)));
            }
            else 
            {
                // rest (CmdGoto, CmdHavoc) 
                return SetModule.Empty<string>();
            }
        }

        /// <summary>
        /// Variables that are written by the given command.
        /// </summary>
        public static FSharpSet<string> WrittenByCmd(CmdType cmd)
        {
            // Write sets are built with the same list, set and filter steps. A command with one
            // destination yields a one-element set.
            if (cmd is CmdType.CmdCopy)
            {
                var target = ((CmdType.CmdCopy)cmd).item1;
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == target), new FSharpSet<string>(FSharpList<string>.Cons(target, FSharpList<string>.Empty)));
            }
            else if (cmd is CmdType.CmdSglAssign)
            {
                var target = ((CmdType.CmdSglAssign)cmd).item1;
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == target), new FSharpSet<string>(FSharpList<string>.Cons(target, FSharpList<string>.Empty)));
            }
            else if (cmd is CmdType.CmdDblAssign)
            {
                var secondTarget = ((CmdType.CmdDblAssign)cmd).item2;
                var firstTarget = ((CmdType.CmdDblAssign)cmd).item1;
                // This command has two destinations. If item1 and item2 are the same name, the set
                // has one element.
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => (var == firstTarget || var == secondTarget)), new FSharpSet<string>(FSharpList<string>.Cons(firstTarget, FSharpList<string>.Cons(secondTarget, FSharpList<string>.Empty))));
            }
            else if (cmd is CmdType.CmdAccessArr)
            {
                var target = ((CmdType.CmdAccessArr)cmd).item1;
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == target), new FSharpSet<string>(FSharpList<string>.Cons(target, FSharpList<string>.Empty)));
            }
            else if (cmd is CmdType.CmdAssignArr)
            {
                var target = ((CmdType.CmdAssignArr)cmd).item1;
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == target), new FSharpSet<string>(FSharpList<string>.Cons(target, FSharpList<string>.Empty)));
            }
            else if (cmd is CmdType.CmdAssignCnd)
            {
                var target = ((CmdType.CmdAssignCnd)cmd).item1;
                return SetModule.Filter<string>(FSharpFunc<string, bool>.FromConverter(var => var == target), new FSharpSet<string>(FSharpList<string>.Cons(target, FSharpList<string>.Empty)));
            }
            else 
            {
                // rest (CmdGoto, CmdHavoc, CmdAssert, CmdIfGoto, CmdReturn) 
                return SetModule.Empty<string>();
            }
        }

        /// <summary>
        /// Indices of the commands that may follow the command at index i.
        /// </summary>
        public static FSharpSet<int> SuccOfCmd(int i, CmdType cmd)
        {
            // Straight-line commands continue at the next index. i + 1 is computed with checked
            // arithmetic, so a command at index int.MaxValue throws OverflowException instead of
            // wrapping to a negative index.
            if (cmd is CmdType.CmdAssert)
            {
                return new FSharpSet<int>(FSharpList<int>.Cons(checked(i + 1), FSharpList<int>.Empty));
            }
            else if (cmd is CmdType.CmdAssignCnd)
            {
                return new FSharpSet<int>(FSharpList<int>.Cons(checked(i + 1), FSharpList<int>.Empty));
            }
            else if (cmd is CmdType.CmdAssignArr)
            {
                return new FSharpSet<int>(FSharpList<int>.Cons(checked(i + 1), FSharpList<int>.Empty));
            }
            else if (cmd is CmdType.CmdAccessArr)
            {
                return new FSharpSet<int>(FSharpList<int>.Cons(checked(i + 1), FSharpList<int>.Empty));
            }
            else if (cmd is CmdType.CmdDblAssign)
            {
                return new FSharpSet<int>(FSharpList<int>.Cons(checked(i + 1), FSharpList<int>.Empty));
            }
			else if (cmd is CmdType.CmdSglAssign)
			{
				return new FSharpSet<int>(FSharpList<int>.Cons(checked(i + 1), FSharpList<int>.Empty));
			}
			else if (cmd is CmdType.CmdCopy)
			{
				return new FSharpSet<int>(FSharpList<int>.Cons(checked(i + 1), FSharpList<int>.Empty));
			}
			else if (cmd is CmdType.CmdGoto)
            {
                // An unconditional jump has only its target as successor. The target is used as
                // given, with no check that it lies within the command list.
                var target = ((CmdType.CmdGoto)cmd).item;
                return new FSharpSet<int>(FSharpList<int>.Cons(target, FSharpList<int>.Empty));
            }
            else if (cmd is CmdType.CmdIfGoto)
            {
                var target = ((CmdType.CmdIfGoto)cmd).item2;
                // A conditional jump may fall through or jump. For example, i = 4 with target 9
                // gives {5, 9}, while a target of 5 gives just {5}.
                return new FSharpSet<int>(FSharpList<int>.Cons(checked(i + 1), FSharpList<int>.Cons(target, FSharpList<int>.Empty)));
            }
            else if (cmd is CmdType.CmdReturn)
            {
                // Return ends control flow, so it has no successor at all.
                return SetModule.Empty<int>();
            }
            else
            {
                // rest (CmdHavoc) 
                return new FSharpSet<int>(FSharpList<int>.Cons(checked(i + 1), FSharpList<int>.Empty));
            }
        }
    }
}
