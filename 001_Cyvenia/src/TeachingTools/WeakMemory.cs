/*
 * Checks small concurrent executions against memory consistency models and prints the verdicts. A
 * text of threads and write-to-read constraints is parsed into (label, kind, variable, value)
 * tuples, validated, and can be printed back in the same format. Each model builds program order,
 * the transitive hull of each thread's sequence, together with the constraint pairs, and restricts
 * them to the actions it considers: all actions, a thread's actions plus every write, the actions
 * on one variable, or both. Sequentialize then searches depth first for a total order in which
 * every read sees the current value, with memory starting at 0, backtracking through exceptions; a
 * search that fails is reported as not consistent. DataOrderOfVariables also derives the write
 * orders the constraints force, repeating until nothing new is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using static Cyvenia.Core.Global;
using Cyvenia.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class WeakMemory
    {
        /// <summary>
        /// Splits on space, colon, parentheses and comma and drops empty pieces, so "a: write(x,1)"
        /// yields ["a","write","x","1"] and the tuple (label "a", kind "write", variable "x", value
        /// 1). Fewer than four pieces throws IndexOutOfRangeException, a non-integer value throws
        /// from int.Parse, and any kind other than read or write throws TeachingToolFailure;
        /// parseExecutionFile turns all of these into its own failure.
        /// </summary>
        static internal Tuple<string, string, string, int> ParseAction(string s) {
            string[] array = s.Split(new string[5] {
                " ",
                ":",
                "(",
                ",",
                ")"
            }, StringSplitOptions.RemoveEmptyEntries);
            string item = array[0];
            string item2 = array[1];
            string item3 = array[2];
            // Pieces after the fourth are ignored, so "a: write(x,1) extra" still parses as the
            // same action.
            int item4 = int.Parse(array[3]);
            if (string.Equals(item2, "read") || string.Equals(item2, "write")) {
                return new Tuple<string, string, string, int>(item, item2, item3, item4);
            }
            throw new TeachingToolFailure("unknown action" + item2);
        }

        /// <summary>
        /// Walks the lines recursively and collects the current thread's actions newest first in
        /// actL, reversing them once when the thread is closed. A line starting with "thread"
        /// closes the current thread and opens one named by its second word; a line starting with
        /// "constraints" closes it and hands every remaining line to parseConstr. The result pairs
        /// the (name, actions) list, in input order, with the constraint list. Recursion depth
        /// grows with the number of lines.
        /// </summary>
        static internal Tuple<FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>, FSharpList<Tuple<string, string>>> ParseThreads(FSharpFunc<string, Tuple<string, string>> parseConstr, string threadName, FSharpList<Tuple<string, string, string, int>> actL, FSharpList<string> lineL) {
            if (!ListModule.IsEmpty(lineL)) {
                FSharpList<string> item = lineL;
                string item2 = ListModule.Head(item);
                FSharpList<string> item3 = ListModule.Tail(item);
                // Blank lines are skipped and do not close the thread.
                if (string.Equals(item2, "")) {
                    return ParseThreads(parseConstr, threadName, actL, item3);
                }
                // Only the start of the line is tested, so a header must begin at column zero, and
                // a line such as "threadX ..." is also taken as a header. A bare "thread" with no
                // name makes array[1] throw.
                if (item2.StartsWith("thread")) {
                    FSharpList<Tuple<string, string, string, int>> item4 = ListModule.Reverse(actL);
                    Tuple<string, FSharpList<Tuple<string, string, string, int>>> item5 = new Tuple<string, FSharpList<Tuple<string, string, string, int>>>(threadName, item4);
                    string[] array = item2.Split(new string[1] {
                        " "
                    }, StringSplitOptions.RemoveEmptyEntries);
                    // The following threads are parsed first and the closed thread is consed onto
                    // their result, which keeps threads in file order; the constraints come back
                    // from the deepest call.
                    Tuple<FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>, FSharpList<Tuple<string, string>>> tuple = ParseThreads(parseConstr, array[1], FSharpList<Tuple<string, string, string, int>>.Empty, item3);
                    return new Tuple<FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>, FSharpList<Tuple<string, string>>>(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>.Cons(item5, tuple.Item1), tuple.Item2);
                }
                // Every line after this header is treated as a constraint, whatever it looks like,
                // and a line with fewer than two pieces makes parseConstr throw.
                if (item2.StartsWith("constraints")) {
                    FSharpList<Tuple<string, string, string, int>> item6 = ListModule.Reverse(actL);
                    Tuple<string, FSharpList<Tuple<string, string, string, int>>> item7 = new Tuple<string, FSharpList<Tuple<string, string, string, int>>>(threadName, item6);
                    FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> empty = FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>.Empty;
                    FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> tail = FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>.Cons(item7, empty);
                    return new Tuple<FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>, FSharpList<Tuple<string, string>>>(tail, ListModule.Map(parseConstr, item3));
                }
                // Any other line is an action; consing it to the front is why actL is reversed
                // when the thread closes.
                Tuple<string, string, string, int> item8 = ParseAction(item2);
                return ParseThreads(parseConstr, threadName, FSharpList<Tuple<string, string, string, int>>.Cons(item8, actL), item3);
            }
            // If the input has no "constraints" line, this base case closes the thread in progress
            // and returns it with an empty constraint list.
            return new Tuple<FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>, FSharpList<Tuple<string, string>>>(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>.Cons(new Tuple<string, FSharpList<Tuple<string, string, string, int>>>(threadName, ListModule.Reverse(actL)), FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>.Empty), FSharpList<Tuple<string, string>>.Empty);
        }

        /// <summary>
        /// Scans threads in order and returns every action with the label from the first thread
        /// that has at least one, so the result holds matches from a single thread only. TailOrNull
        /// is null only for the empty F# list, which ends the loop. Throws TeachingToolFailure when
        /// no thread has the label.
        /// </summary>
        static internal FSharpList<Tuple<string, e, f, g>> FindActionsByLabel<d, e, f, g>(string label, FSharpList<Tuple<d, FSharpList<Tuple<string, e, f, g>>>> thrdL)
        {
            while (thrdL.TailOrNull is not null)
            {
                FSharpList<Tuple<d, FSharpList<Tuple<string, e, f, g>>>> item = thrdL;
                FSharpList<Tuple<d, FSharpList<Tuple<string, e, f, g>>>> tail = item.TailOrNull;
                FSharpList<Tuple<string, e, f, g>> item2 = item.HeadOrDefault.Item2;
                FSharpList<Tuple<string, e, f, g>> filtered = ListModule.Filter(FuncConvert.FromFunc((Tuple<string, e, f, g> p) => string.Equals(p.Item1, label)), item2);
                if (filtered.TailOrNull is not null)
                {
                    return filtered;
                }
                thrdL = tail;
            }
            throw new TeachingToolFailure("action " + label + " not found");
        }

        /// <summary>
        /// Builds the set of first tuple items (the labels, for parsed actions) across all threads
        /// by turning each thread's list into a set and uniting it with the result for the
        /// remaining threads. An empty thread list gives the empty set, and repeated items
        /// collapse.
        /// </summary>
        static internal FSharpSet<e> CollectFirstItems<d, e, f, g, h>(FSharpList<Tuple<d, FSharpList<Tuple<e, f, g, h>>>> thrdL)
        {
            if (thrdL.TailOrNull is not FSharpList<Tuple<d, FSharpList<Tuple<e, f, g, h>>>> tail)
            {
                return new FSharpSet<e>(FSharpList<e>.Empty);
            }
            FSharpList<Tuple<d, FSharpList<Tuple<e, f, g, h>>>> item = thrdL;
            FSharpList<Tuple<e, f, g, h>> item2 = item.HeadOrDefault.Item2;
            FSharpList<e> elementL = ListModule.Map(FuncConvert.FromFunc((Tuple<e, f, g, h> tpl) => tpl.Item1), item2);
            FSharpSet<e> a = new FSharpSet<e>(elementL);
            FSharpSet<e> b = CollectFirstItems(tail);
            return a + b;
        }

        /// <summary>
        /// Checks one constraint w-&gt;r: each label must resolve to exactly one action within the
        /// first thread that holds it, w must be a write and r a read. A missing label throws from
        /// FindActionsByLabel, and any other violation throws TeachingToolFailure. Variables and
        /// values of w and r are not compared, so a constraint may join a write and a read of
        /// different variables.
        /// </summary>
        static internal void CheckConstraint<a, b, c>(FSharpList<Tuple<a, FSharpList<Tuple<string, string, b, c>>>> threadL, string w, string r)
        {
            FSharpList<Tuple<string, string, b, c>> writeActions = FindActionsByLabel(w, threadL);
            FSharpList<Tuple<string, string, b, c>> readActions = FindActionsByLabel(r, threadL);
            if (writeActions.Length != 1)
            {
                throw new TeachingToolFailure("problem with definition of action " + w);
            }
            if (readActions.Length != 1)
            {
                throw new TeachingToolFailure("problem with definition of action " + r);
            }
            Tuple<string, string, b, c> head = ListModule.Head(writeActions);
            string item = head.Item2;
            Tuple<string, string, b, c> head2 = ListModule.Head(readActions);
            string item2 = head2.Item2;
            if (string.Equals(item, "write") && string.Equals(item2, "read"))
            {
                return;
            }
            throw new TeachingToolFailure("problem with constraint " + w + "->" + r);
        }

        /// <summary>
        /// Compares each label with every later one, which is quadratic in the number of labels,
        /// and throws on the first label that occurs again; ["a","b","a"] fails at "a". An empty
        /// list passes.
        /// </summary>
        static internal void CheckDuplicateLabels(FSharpList<string> labL)
        {
            while (labL.TailOrNull is not null)
            {
                FSharpList<string> item = labL;
                FSharpList<string> tail = item.TailOrNull;
                string item2 = item.HeadOrDefault;
                if (ListModule.Exists(FuncConvert.FromFunc((string x) => string.Equals(x, item2)), tail))
                {
                    throw new TeachingToolFailure("duplicate label " + item2);
                }
                labL = tail;
            }
        }

        /// <summary>
        /// Splits the text on '\n' and '\r' and drops empty pieces, so both LF and CRLF endings
        /// work. It then removes comment lines, parses threads and constraints, and validates them
        /// with CheckLabels. Any exception inside, whether from parsing, a lookup or a check, is
        /// replaced by one TeachingToolFailure with a generic parsing message, so the specific
        /// cause is not passed on.
        /// </summary>
        static public Tuple<FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>, FSharpList<Tuple<string, string>>> parseExecutionFile(string testSequence)
        {
            Tuple<FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>, FSharpList<Tuple<string, string>>> result;
            try
            {
                // Splits a constraint line on spaces and "->", so "a -> b" and "a->b" both give
                // ("a","b"). Extra pieces are ignored, and fewer than two throw.
                FSharpFunc<string, Tuple<string, string>> parseConstr = FuncConvert.FromFunc((string s) =>
                    {
                        string[] array = s.Split(new string[2] {
                            " ",
                            "->"
                        }, StringSplitOptions.RemoveEmptyEntries);
                        return new Tuple<string, string>(array[0], array[1]);
                    });
                FSharpList<string> list = ArrayModule.ToList(testSequence.Split(new char[2] {
                    '\n',
                    '\r'
                }, StringSplitOptions.RemoveEmptyEntries));
                FSharpList<string> list2 = ListModule.Filter(FuncConvert.FromFunc((string s) => !string.Equals(s, "")), list);
                // Only lines whose first characters are "//" are dropped; an indented comment line
                // is parsed like any other line.
                FSharpList<string> lineL = ListModule.Filter(FuncConvert.FromFunc((string s) => !s.StartsWith("//")), list2);
                // Parsing starts in a thread named "dummy" that collects any actions before the
                // first "thread" header. Those actions must still parse, but ParseThreads always
                // returns this thread first, and ListModule.Tail below drops it.
                Tuple<FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>, FSharpList<Tuple<string, string>>> tuple = ParseThreads(parseConstr, "dummy", FSharpList<Tuple<string, string, string, int>>.Empty, lineL);
                FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> item = tuple.Item1;
                FSharpList<Tuple<string, string>> item2 = tuple.Item2;
                FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> item3 = ListModule.Tail(item);
                // CheckLabels either throws or returns true.
                if (CheckLabels(item3, item2))
                {
                    result = new Tuple<FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>>, FSharpList<Tuple<string, string>>>(item3, item2);
                    return result;
                }
                throw new TeachingToolFailure("check labels");
            }
            catch (Exception)
            {
                throw new TeachingToolFailure("Parsing Error in parseExecutionFile");
            }
        }

        /// <summary>
        /// Writes one action as "  lbl: act(x,i)", the form ParseAction reads, so the printed text
        /// can be parsed again.
        /// </summary>
        static internal void PrintAction(string lbl, string act, string x, int i)
        {
            Console.Out.Write("  " + lbl + ": " + act + "(" + x + "," + i + ")\n");
        }

        /// <summary>
        /// Prints each thread as an empty line and a "thread name" header at column zero, followed
        /// by its indented actions from writeActList. An empty list prints nothing.
        /// </summary>
        static internal void PrintThreads(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> tL)
        {
            while (tL.TailOrNull is not null)
            {
                FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> item = tL;
                string item2 = item.HeadOrDefault.Item1;
                FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> tail = item.TailOrNull;
                FSharpList<Tuple<string, string, string, int>> item3 = item.HeadOrDefault.Item2;
                Console.Out.Write("\nthread " + item2 + "\n");
                writeActList(item3);
                tL = tail;
            }
        }

        /// <summary>
        /// Prints the threads, then a "constraints" header and each constraint as "  w -&gt; r",
        /// then a blank line. Headers start at column zero and actions and constraints are
        /// indented, which is the layout ParseThreads and parseConstr accept.
        /// </summary>
        static public void writeExecution(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> threadL, FSharpList<Tuple<string, string>> constrL)
        {
            PrintThreads(threadL);
            Console.Out.Write("\nconstraints\n");
            FSharpList<Tuple<string, string>> tail;
            // The loop advances by TailOrNull, which is null only on the empty list, so it stops
            // after the last constraint.
            for (FSharpList<Tuple<string, string>> item = constrL; (tail = item.TailOrNull) is not null; item = tail)
            {
                Tuple<string, string> head = item.HeadOrDefault;
                string item2 = head.Item1;
                string item3 = head.Item2;
                Console.Out.Write("  " + item2 + " -> " + item3 + "\n");
            }
            Console.Out.Write("\n");
        }

        /// <summary>
        /// Computes the transitive closure by removing the smallest pair s-&gt;t, closing the
        /// remaining pairs recursively, and adding every path that uses s-&gt;t once: pred holds
        /// each x with x-&gt;s and succ each y with t-&gt;y, giving x-&gt;t, s-&gt;y, x-&gt;y and
        /// s-&gt;t. One use is enough, because a path through the pair twice can be shortened. For
        /// {(a,b),(b,c)}, (a,b) is removed, the rest closes to {(b,c)}, succ is {c} and pred is
        /// empty, giving {(a,b),(a,c),(b,c)}. Recursion depth equals the number of pairs.
        /// </summary>
        static public FSharpSet<Tuple<a, a>> TransHull<a>(FSharpSet<Tuple<a, a>> rel)
        {
            if (rel.IsEmpty)
            {
                return rel;
            }
            Tuple<a, a> item = SetModule.MinElement(rel);
            // item3 is the source and item2 the target of the removed pair.
            a item2 = item.Item2;
            a item3 = item.Item1;
            FSharpSet<Tuple<a, a>> transRestR = TransHull(rel.Remove(new Tuple<a, a>(item3, item2)));
            FSharpSet<a> succ = SetModule.Map(FuncConvert.FromFunc((Tuple<a, a> tpl) => tpl.Item2), SetModule.Filter(FuncConvert.FromFunc((Tuple<a, a> tpl) => EqualityComparer<a>.Default.Equals(tpl.Item1, item2)), transRestR));
            FSharpSet<a> pred = SetModule.Map(FuncConvert.FromFunc((Tuple<a, a> tpl) => tpl.Item1), SetModule.Filter(FuncConvert.FromFunc((Tuple<a, a> tpl) => EqualityComparer<a>.Default.Equals(tpl.Item2, item3)), transRestR));
            FSharpSet<Tuple<a, a>> toTarget = SetModule.Map(FuncConvert.FromFunc((a x) => new Tuple<a, a>(x, item2)), pred);
            FSharpSet<Tuple<a, a>> fromSource = SetModule.Map(FuncConvert.FromFunc((a y) => new Tuple<a, a>(item3, y)), succ);
            FSharpSet<Tuple<a, a>> across = SetModule.UnionMany(SetModule.Map(FuncConvert.FromFunc((a x) => SetModule.Map(FuncConvert.FromFunc((a y) => new Tuple<a, a>(x, y)), succ)), pred));
            return (toTarget + fromSource + across).Add(new Tuple<a, a>(item3, item2)) + transRestR;
        }

        /// <summary>
        /// Keeps every write and only those reads whose value equals the variable's current value
        /// in mem, so a read can be scheduled only when it would see that value. MapModule.Find
        /// throws for a missing variable; Sequentialize fills mem with every variable its actions
        /// use, so reads found there always have an entry.
        /// </summary>
        static internal FSharpFunc<Tuple<a, string, string, int>, bool> MakeReadsLatestFilter<a>(FSharpMap<string, int> mem)
        {
            return FuncConvert.FromFunc((Tuple<a, string, string, int> tpl) => string.Equals(tpl.Item2, "write") || tpl.Item4 == MapModule.Find(tpl.Item3, mem));
        }

        /// <summary>
        /// Keeps every read and only those writes whose variable is not in blockedVars, so blocking
        /// never holds back a read.
        /// </summary>
        static internal FSharpFunc<Tuple<a, string, string, b>, bool> MakeBlockedVariableFilter<a, b>(FSharpSet<string> blockedVars)
        {
            return FuncConvert.FromFunc((Tuple<a, string, string, b> tpl) => string.Equals(tpl.Item2, "read") || !blockedVars.Contains(tpl.Item3));
        }

        /// <summary>
        /// Schedules act next and continues the search on what remains. A read leaves memory
        /// unchanged and lifts every block that waits on its label, which reopens writes to that
        /// variable; a write stores its value for its variable and leaves blocks unchanged. In both
        /// cases act leaves actions, and every pair starting at act leaves rel. If the rest of the
        /// search throws, the exception reaches SequentializeFrom, which then tries another
        /// candidate.
        /// </summary>
        static internal FSharpList<Tuple<string, string, string, int>> TrySequentialize(FSharpMap<string, int> mem, FSharpSet<Tuple<string, string, string, int>> actions, FSharpSet<Tuple<string, string>> blocked, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> rel, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> constrWR, FSharpSet<Tuple<string, string, string, int>> roots, Tuple<string, string, string, int> act)
        {
            string item = act.Item3;
            string item2 = act.Item1;
            int item3 = act.Item4;
            string item4 = act.Item2;
            if (string.Equals(item4, "read"))
            {
                FSharpSet<Tuple<string, string, string, int>> actions2 = actions.Remove(act);
                // Blocks are (variable, read label) pairs, so filtering on this read's label
                // releases the writes that were waiting for it.
                FSharpSet<Tuple<string, string>> blocked2 = SetModule.Filter(FuncConvert.FromFunc((Tuple<string, string> p) => !string.Equals(item2, p.Item2)), blocked);
                // Pairs are compared field by field. Removing the pairs that start at act lets
                // act's successors become roots in the next step.
                FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> rel2 = SetModule.Filter(FuncConvert.FromFunc((Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>> tpl) => tpl.Item1.Item1 != act.Item1 || tpl.Item1.Item2 != act.Item2 || tpl.Item1.Item3 != act.Item3 || tpl.Item1.Item4 != act.Item4), rel);
                if (actions2.IsEmpty)
                {
                    return FSharpList<Tuple<string, string, string, int>>.Cons(act, FSharpList<Tuple<string, string, string, int>>.Empty);
                }
                return FSharpList<Tuple<string, string, string, int>>.Cons(act, sequentialize(mem, actions2, blocked2, rel2, constrWR));
            }
            // FSharpMap.Add replaces an existing entry, so mem {x:0} and write(x,2) give {x:2}.
            FSharpMap<string, int> mem2 = mem.Add(item, item3);
            FSharpSet<Tuple<string, string, string, int>> actions3 = actions.Remove(act);
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> rel3 = SetModule.Filter(FuncConvert.FromFunc((Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>> tpl) => tpl.Item1.Item1 != act.Item1 || tpl.Item1.Item2 != act.Item2 || tpl.Item1.Item3 != act.Item3 || tpl.Item1.Item4 != act.Item4), rel);
            if (actions3.IsEmpty)
            {
                return FSharpList<Tuple<string, string, string, int>>.Cons(act, FSharpList<Tuple<string, string, string, int>>.Empty);
            }
            return FSharpList<Tuple<string, string, string, int>>.Cons(act, sequentialize(mem2, actions3, blocked, rel3, constrWR));
        }

        /// <summary>
        /// Backtracks over the candidate list: it tries the first candidate with TrySequentialize
        /// and, if that throws anything, recurses on the remaining candidates with the same
        /// arguments. The sets and maps are immutable, so a failed attempt leaves mem, actions,
        /// blocked and rel unchanged for the next try. An empty list throws "no sequentialization",
        /// which makes the caller's own attempt fail in turn. The search is depth first and can
        /// take exponential time.
        /// </summary>
        static internal FSharpList<Tuple<string, string, string, int>> SequentializeFrom(FSharpMap<string, int> mem, FSharpSet<Tuple<string, string, string, int>> actions, FSharpSet<Tuple<string, string>> blocked, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> rel, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> constrWR, FSharpSet<Tuple<string, string, string, int>> roots, FSharpList<Tuple<string, string, string, int>> rL)
        {
            if (rL.TailOrNull is not FSharpList<Tuple<string, string, string, int>> tail)
            {
                throw new TeachingToolFailure("no sequentialization");
            }
            FSharpList<Tuple<string, string, string, int>> item = rL;
            Tuple<string, string, string, int> head = item.HeadOrDefault;
            FSharpList<Tuple<string, string, string, int>> result;
            try
            {
                result = TrySequentialize(mem, actions, blocked, rel, constrWR, roots, head);
            }
            catch (Exception)
            {
                result = SequentializeFrom(mem, actions, blocked, rel, constrWR, roots, tail);
            }
            return result;
        }

        /// <summary>
        /// Starts the search with memory holding 0 for every variable any action uses and nothing
        /// blocked. rel holds the order pairs to respect and constrWR the write-read constraints.
        /// Returns a total order of all actions, or throws when none exists, which callers catch to
        /// report failure. An empty action set gives the empty list.
        /// </summary>
        static public FSharpList<Tuple<string, string, string, int>> Sequentialize(FSharpSet<Tuple<string, string, string, int>> actions, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> rel, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> constrWR)
        {
            FSharpSet<string> varNames = SetModule.Map(FuncConvert.FromFunc((Tuple<string, string, string, int> s) => s.Item3), actions);
            return sequentialize(InitialMemory(SetModule.ToList(varNames)), actions, SetModule.Empty<Tuple<string, string>>(), rel, constrWR);
        }

        /// <summary>
        /// Returns the first action with the label from the first thread that holds it, searching
        /// threads in list order, and throws TeachingToolFailure when none does. Constraint labels
        /// are turned into actions this way.
        /// </summary>
        static internal Tuple<string, f, g, h> FindFirstActionByLabel<e, f, g, h>(string label, FSharpList<Tuple<e, FSharpList<Tuple<string, f, g, h>>>> thrdL)
        {
            while (thrdL.TailOrNull is not null)
            {
                FSharpList<Tuple<e, FSharpList<Tuple<string, f, g, h>>>> item = thrdL;
                FSharpList<Tuple<e, FSharpList<Tuple<string, f, g, h>>>> tail = item.TailOrNull;
                FSharpList<Tuple<string, f, g, h>> item2 = item.HeadOrDefault.Item2;
                FSharpList<Tuple<string, f, g, h>> filtered = ListModule.Filter(FuncConvert.FromFunc((Tuple<string, f, g, h> p) => string.Equals(p.Item1, label)), item2);
                if (filtered.TailOrNull is not null)
                {
                    return ListModule.Head(filtered);
                }
                thrdL = tail;
            }
            throw new TeachingToolFailure("action " + label + " not found");
        }

        /// <summary>
        /// Pairs each element with the next: [a,b,c] gives [(a,b),(b,c)], and lists of fewer than
        /// two elements give the empty list. The Cons call rebuilds the list from the second
        /// element for the recursive step.
        /// </summary>
        static internal FSharpList<Tuple<e, e>> ConsecutivePairs<e>(FSharpList<e> actL)
        {
            if (actL.TailOrNull is not null && actL.TailOrNull.TailOrNull is not null)
            {
                FSharpList<e> item = actL;
                FSharpList<e> rest = item.TailOrNull;
                e item4 = rest.HeadOrDefault;
                e item5 = item.HeadOrDefault;
                return FSharpList<Tuple<e, e>>.Cons(new Tuple<e, e>(item5, item4), ConsecutivePairs(FSharpList<e>.Cons(item4, rest.TailOrNull)));
            }
            return FSharpList<Tuple<e, e>>.Empty;
        }

        /// <summary>
        /// Returns a pair. The first item is program order, the union over threads of the
        /// transitive hull of each thread's consecutive pairs, so a-&gt;c holds whenever a comes
        /// before c in the same thread and no pair crosses threads. The second item holds the
        /// constraint pairs, with each label resolved to its action by FindFirstActionByLabel,
        /// which throws for an unknown label.
        /// </summary>
        static public Tuple<FSharpSet<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>>, FSharpSet<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>>> constructThreadRelations<a, b, c, d>(FSharpList<Tuple<a, FSharpList<Tuple<string, b, c, d>>>> threadL, FSharpList<Tuple<string, string>> constrL)
        {
            FSharpFunc<Tuple<string, string>, Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>> func = FuncConvert.FromFunc((Tuple<string, string> tpl) => new Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>(FindFirstActionByLabel(tpl.Item1, threadL), FindFirstActionByLabel(tpl.Item2, threadL)));
            FSharpList<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>> elementL = ListModule.Map(func, constrL);
            FSharpSet<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>> item = new FSharpSet<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>>(elementL);
            FSharpList<FSharpSet<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>>> elementL2 = ListModule.Map(FuncConvert.FromFunc((Tuple<a, FSharpList<Tuple<string, b, c, d>>> tpl) => TransHull(new FSharpSet<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>>(ConsecutivePairs(tpl.Item2)))), threadL);
            FSharpSet<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>> item2 = SetModule.UnionMany(elementL2);
            return new Tuple<FSharpSet<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>>, FSharpSet<Tuple<Tuple<string, b, c, d>, Tuple<string, b, c, d>>>>(item2, item);
        }

        /// <summary>
        /// Keeps only pairs whose both ends lie in actions; restricting {(a,b),(b,c)} to {a,b}
        /// leaves {(a,b)}.
        /// </summary>
        static public FSharpSet<Tuple<a, a>> restrict<a>(FSharpSet<Tuple<a, a>> rel, FSharpSet<a> actions)
        {
            return SetModule.Filter(FuncConvert.FromFunc((Tuple<a, a> tpl) => actions.Contains(tpl.Item1) && actions.Contains(tpl.Item2)), rel);
        }

        /// <summary>
        /// Returns the actions of the first thread named tname as a set. ListModule.Head throws
        /// when no thread has that name.
        /// </summary>
        static public FSharpSet<b> getActionsOfThread<a, b, c>(FSharpList<Tuple<a, FSharpList<b>>> threadL, c constrL, a tname)
        {
            Tuple<a, FSharpList<b>> item = ListModule.Head(ListModule.Filter(FuncConvert.FromFunc((Tuple<a, FSharpList<b>> tpl) => EqualityComparer<a>.Default.Equals(tpl.Item1, tname)), threadL));
            FSharpList<b> item2 = item.Item2;
            return new FSharpSet<b>(item2);
        }

        /// <summary>
        /// Keeps the actions whose third item, the variable, equals y.
        /// </summary>
        static internal FSharpList<Tuple<g, h, d, i>> FilterActionsOnVariable<d, g, h, i>(d y, FSharpList<Tuple<g, h, d, i>> actL)
        {
            return ListModule.Filter(FuncConvert.FromFunc((Tuple<g, h, d, i> tpl) => EqualityComparer<d>.Default.Equals(tpl.Item3, y)), actL);
        }

        /// <summary>
        /// Collects the actions on variable y from every thread into one set.
        /// </summary>
        static public FSharpSet<Tuple<b, c, d, e>> getActionsOnVariable<a, b, c, d, e, f>(FSharpList<Tuple<a, FSharpList<Tuple<b, c, d, e>>>> threadL, f constrL, d y)
        {
            FSharpList<Tuple<b, c, d, e>> elementL = ListModule.Collect(FuncConvert.FromFunc((Tuple<a, FSharpList<Tuple<b, c, d, e>>> tpl) => FilterActionsOnVariable(y, tpl.Item2)), threadL);
            return new FSharpSet<Tuple<b, c, d, e>>(elementL);
        }

        /// <summary>
        /// Keeps the actions whose kind is "write".
        /// </summary>
        static internal FSharpList<Tuple<f, string, g, h>> FilterWriteActions<f, g, h>(FSharpList<Tuple<f, string, g, h>> actL)
        {
            return ListModule.Filter(FuncConvert.FromFunc((Tuple<f, string, g, h> tpl) => string.Equals(tpl.Item2, "write")), actL);
        }

        /// <summary>
        /// Returns the set of every write of every thread; the per-thread checks add it to a
        /// thread's own actions, so each thread has to fit all writes into its order.
        /// </summary>
        static public FSharpSet<Tuple<b, string, c, d>> getWriteActions<a, b, c, d, e>(FSharpList<Tuple<a, FSharpList<Tuple<b, string, c, d>>>> threadL, e constrL)
        {
            FSharpList<Tuple<b, string, c, d>> elementL = ListModule.Collect(FuncConvert.FromFunc((Tuple<a, FSharpList<Tuple<b, string, c, d>>> i) => FilterWriteActions(i.Item2)), threadL);
            return new FSharpSet<Tuple<b, string, c, d>>(elementL);
        }

        /// <summary>
        /// Searches for one total order of all actions that respects program order and the
        /// constraints and in which each read sees the latest write, or 0. Any exception from
        /// Sequentialize becomes a null option and is reported as not sequentially consistent. An
        /// exception from constructThreadRelations happens outside the try and reaches the caller.
        /// </summary>
        static public void SequentialConsistency<a>(FSharpList<Tuple<a, FSharpList<Tuple<string, string, string, int>>>> threadL, FSharpList<Tuple<string, string>> constrL)
        {
            Tuple<FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>> tuple = constructThreadRelations(threadL, constrL);
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> item = tuple.Item2;
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> item2 = tuple.Item1;
            // sWRP is program order united with the constraints; the constraints also go
            // separately into Sequentialize as constrWR for the blocking rules.
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> sWRP = item2 + item;
            FSharpList<Tuple<string, string, string, int>> elementL = ListModule.Collect(FuncConvert.FromFunc((Tuple<a, FSharpList<Tuple<string, string, string, int>>> i) => i.Item2), threadL);
            // Repeated tuples across threads would collapse in the set; labels are unique after
            // parsing, so parsed input loses nothing.
            FSharpSet<Tuple<string, string, string, int>> set = new FSharpSet<Tuple<string, string, string, int>>(elementL);
            Console.Out.Write("-------------------------------------------------------------\n");
            Console.Out.Write("computing a sequentialization:\n");
            Console.Out.Write("-------------------------------------------------------------\n");
            FSharpOption<FSharpList<Tuple<string, string, string, int>>> seqOption;
            try
            {
                seqOption = FSharpOption<FSharpList<Tuple<string, string, string, int>>>.Some(Sequentialize(set, sWRP, item));
            }
            catch (Exception)
            {
                // A null FSharpOption is how F# represents None, which the test below checks.
                seqOption = null;
            }
            if (seqOption is not null)
            {
                Console.Out.Write("computed the following sequentialization:\n");
                writeActList(seqOption.Value);
                Console.Out.Write("--> the execution is sequentially consistent:\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
            else
            {
                Console.Out.Write("there is no consistent sequentialization\n");
                Console.Out.Write("--> the execution is not sequentially consistent:\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
        }

        /// <summary>
        /// For each thread, searches a sequentialization of that thread's actions together with
        /// every write of every thread, ordered by program order and constraints restricted to that
        /// set; other threads' reads are left out. The execution is reported as PRAM consistent
        /// only when every thread has one. ListModule.ForAll stops at the first thread that fails,
        /// so later threads are neither tried nor printed.
        /// </summary>
        static public void PRAMConsistency(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> threadL, FSharpList<Tuple<string, string>> constrL)
        {
            FSharpList<string> tnames = ListModule.Map(FuncConvert.FromFunc((Tuple<string, FSharpList<Tuple<string, string, string, int>>> th) => th.Item1), threadL);
            FSharpSet<Tuple<string, string, string, int>> act_write = getWriteActions(threadL, constrL);
            Tuple<FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>> tuple = constructThreadRelations(threadL, constrL);
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> item = tuple.Item2;
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> relP = tuple.Item1;
            FSharpFunc<string, bool> func = FuncConvert.FromFunc((string tname) =>
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("sequentialization of thread " + tname + ":\n");
                Console.Out.Write("-------------------------------------------------------------\n");
                FSharpSet<Tuple<string, string, string, int>> threadActions = getActionsOfThread(threadL, constrL, tname);
                // Set union keeps the thread's own writes once, although they are in both sets.
                FSharpSet<Tuple<string, string, string, int>> actions = threadActions + act_write;
                // The constraints go in whole as constrWR. Every write is in this set, so a
                // constraint whose read belongs to another thread has its read absent and neither
                // blocks a variable nor holds back any action here.
                FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> restricted = restrict(relP + item, actions);
                FSharpOption<FSharpList<Tuple<string, string, string, int>>> seqOption;
                try
                {
                    // A failed search is caught here, so this thread reports that it has no
                    // sequentialization and the whole check goes on to its verdict.
                    seqOption = FSharpOption<FSharpList<Tuple<string, string, string, int>>>.Some(Sequentialize(actions, restricted, item));
                }
                catch (Exception)
                {
                    seqOption = null;
                }
                if (seqOption is not null)
                {
                    Console.Out.Write("found consistent sequentialization for " + tname + ":\n");
                    writeActList(seqOption.Value);
                    Console.Out.Write("\n");
                    return true;
                }
                Console.Out.Write("there's no consistent sequentialization for " + tname + "\n");
                return false;
            });
            if (ListModule.ForAll(func, tnames))
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> the entire execution is therefore PRAM consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
            else
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> the entire execution is therefore not PRAM consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
        }

        /// <summary>
        /// Maps each action to its third item, which for parsed actions is the variable.
        /// </summary>
        static internal FSharpList<d> ExtractValues<b, c, d, e>(FSharpList<Tuple<b, c, d, e>> actL)
        {
            return ListModule.Map(FuncConvert.FromFunc((Tuple<b, c, d, e> tpl) => tpl.Item3), actL);
        }

        /// <summary>
        /// For each variable used by any action, searches a sequentialization of all actions on
        /// that variable from every thread, respecting program order and constraints restricted to
        /// them. The execution is reported as cache consistent only when every variable has one.
        /// SetModule.ForAll stops once a variable fails, so variables not yet visited are not
        /// printed.
        /// </summary>
        static public void CacheConsistency<a>(FSharpList<Tuple<a, FSharpList<Tuple<string, string, string, int>>>> threadL, FSharpList<Tuple<string, string>> constrL)
        {
            FSharpList<string> elementL = ListModule.Collect(FuncConvert.FromFunc((Tuple<a, FSharpList<Tuple<string, string, string, int>>> i) => ExtractValues(i.Item2)), threadL);
            FSharpSet<string> varNames = new FSharpSet<string>(elementL);
            Tuple<FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>> tuple = constructThreadRelations(threadL, constrL);
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> item = tuple.Item2;
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> relP = tuple.Item1;
            FSharpFunc<string, bool> func = FuncConvert.FromFunc((string y) =>
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("sequentialization for variable " + y + ":\n");
                Console.Out.Write("-------------------------------------------------------------\n");
                FSharpSet<Tuple<string, string, string, int>> actions = getActionsOnVariable(threadL, constrL, y);
                // Program order is already transitively closed, so a->c survives the restriction
                // even when the action between them in the thread is on another variable.
                FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> restricted = restrict(relP + item, actions);
                FSharpOption<FSharpList<Tuple<string, string, string, int>>> seqOption;
                try
                {
                    // A failed search for this variable is caught and reported as false, so the
                    // loop can end with a verdict.
                    seqOption = FSharpOption<FSharpList<Tuple<string, string, string, int>>>.Some(Sequentialize(actions, restricted, item));
                }
                catch (Exception)
                {
                    seqOption = null;
                }
                if (seqOption is not null)
                {
                    Console.Out.Write("found consistent sequentialization for " + y + ":\n");
                    writeActList(seqOption.Value);
                    Console.Out.Write("\n");
                    return true;
                }
                Console.Out.Write("there's no consistent sequentialization for " + y + "\n");
                return false;
            });
            if (SetModule.ForAll(func, varNames))
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> the entire execution is therefore cache consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
            else
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> the entire execution is therefore not cache consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
        }

        /// <summary>
        /// Maps each action to its third item, the variable for parsed actions; SlowConsistency
        /// uses it to list the variables.
        /// </summary>
        static internal FSharpList<c> ExtractLabels<a, b, c, d>(FSharpList<Tuple<a, b, c, d>> actL)
        {
            return ListModule.Map(FuncConvert.FromFunc((Tuple<a, b, c, d> x) => x.Item3), actL);
        }

        /// <summary>
        /// Builds the per-variable check for one thread. For variable y it takes the actions on y
        /// that are the thread's own or any thread's writes, restricts program order and
        /// constraints to them, searches a sequentialization, prints the outcome, and returns
        /// whether one exists. Each call reads the thread's actions and the variable's actions
        /// again from threadL.
        /// </summary>
        static internal FSharpFunc<string, bool> MakeThreadVariableChecker(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> threadL, FSharpList<Tuple<string, string>> constrL, FSharpSet<Tuple<string, string, string, int>> act_write, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> relR, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> relP, string tname)
        {
            return FuncConvert.FromFunc((string y) =>
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("sequentialization for thread " + tname + " and variable " + y + ":\n");
                Console.Out.Write("-------------------------------------------------------------\n");
                FSharpSet<Tuple<string, string, string, int>> threadActions = getActionsOfThread(threadL, constrL, tname);
                FSharpSet<Tuple<string, string, string, int>> varActions = getActionsOnVariable(threadL, constrL, y);
                // With tname's read r of x, tname's write w1 of x and another thread's write w2 of
                // x, the set is {r, w1, w2}; another thread's reads of x are excluded.
                FSharpSet<Tuple<string, string, string, int>> actions = SetModule.Intersect(varActions, threadActions + act_write);
                FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> restricted = restrict(relP + relR, actions);
                FSharpOption<FSharpList<Tuple<string, string, string, int>>> seqOption;
                try
                {
                    seqOption = FSharpOption<FSharpList<Tuple<string, string, string, int>>>.Some(Sequentialize(actions, restricted, relR));
                }
                catch (Exception)
                {
                    seqOption = null;
                }
                if (seqOption is not null)
                {
                    Console.Out.Write("found consistent sequentialization for " + tname + " and " + y + ":\n");
                    writeActList(seqOption.Value);
                    Console.Out.Write("\n");
                    return true;
                }
                Console.Out.Write("there's no sequentialization for " + tname + " and " + y + ":\n");
                return false;
            });
        }

        /// <summary>
        /// Requires a sequentialization for every pair of thread and variable, where the variables
        /// come from all actions, writes included. The two ForAll calls nest, so the first failing
        /// pair stops both loops and later pairs are not printed.
        /// </summary>
        static public void SlowConsistency(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> threadL, FSharpList<Tuple<string, string>> constrL)
        {
            FSharpList<string> tnames = ListModule.Map(FuncConvert.FromFunc((Tuple<string, FSharpList<Tuple<string, string, string, int>>> i) => i.Item1), threadL);
            FSharpList<string> elementL = ListModule.Collect(FuncConvert.FromFunc((Tuple<string, FSharpList<Tuple<string, string, string, int>>> i) => ExtractLabels(i.Item2)), threadL);
            FSharpSet<string> readVarNames = new FSharpSet<string>(elementL);
            // The variable list is computed once and shared by every thread's checker.
            FSharpList<string> readVarNameL = SetModule.ToList(readVarNames);
            FSharpSet<Tuple<string, string, string, int>> act_write = getWriteActions(threadL, constrL);
            Tuple<FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>> tuple = constructThreadRelations(threadL, constrL);
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> relR = tuple.Item2;
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> item = tuple.Item1;
            // A fresh checker is built for each thread and run over all variables; a thread passes
            // only when every variable does.
            FSharpFunc<string, bool> func = FuncConvert.FromFunc((string tname) => ListModule.ForAll(MakeThreadVariableChecker(threadL, constrL, act_write, relR, item, tname), readVarNameL));
            if (ListModule.ForAll(func, tnames))
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> the entire execution is therefore slow consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
            else
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> the entire execution is therefore not slow consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
        }

        /// <summary>
        /// Returns an action that prints a pair as "  label -&gt; label", using the first item of
        /// each action.
        /// </summary>
        static internal FSharpFunc<Tuple<Tuple<string, a, b, c>, Tuple<string, d, e, f>>, Unit> PrintCausalEdgeAction<a, b, c, d, e, f>()
        {
            return FuncConvert.FromAction((Tuple<Tuple<string, a, b, c>, Tuple<string, d, e, f>> tpl) => Console.Out.Write("  " + tpl.Item1.Item1 + " -> " + tpl.Item2.Item1 + "\n"));
        }

        /// <summary>
        /// Causal order is the transitive hull of program order and constraints together, so it
        /// also runs across threads: a-&gt;b in one thread, constraint b-&gt;c and c-&gt;d in
        /// another give a-&gt;d. The order is printed, then for each thread it is restricted to the
        /// thread's actions plus all writes and searched with the constraints as constrWR. The
        /// execution is reported as causal consistent only when every thread succeeds, and the
        /// first failure stops the loop.
        /// </summary>
        static public void CausalConsistency(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> threadL, FSharpList<Tuple<string, string>> constrL)
        {
            FSharpList<string> tnames = ListModule.Map(FuncConvert.FromFunc((Tuple<string, FSharpList<Tuple<string, string, string, int>>> i) => i.Item1), threadL);
            FSharpSet<Tuple<string, string, string, int>> act_write = getWriteActions(threadL, constrL);
            Tuple<FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>> tuple = constructThreadRelations(threadL, constrL);
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> item = tuple.Item2;
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> item2 = tuple.Item1;
            FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> causal_rel = TransHull(item2 + item);
            Console.Out.Write("causal order relation:\n");
            SetModule.Iterate(PrintCausalEdgeAction<string, string, int, string, string, int>(), causal_rel);
            FSharpFunc<string, bool> func = FuncConvert.FromFunc((string tname) =>
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("sequentialization for thread " + tname + ":\n");
                Console.Out.Write("-------------------------------------------------------------\n");
                FSharpSet<Tuple<string, string, string, int>> threadActions = getActionsOfThread(threadL, constrL, tname);
                FSharpSet<Tuple<string, string, string, int>> actions = threadActions + act_write;
                // causal_rel is already transitive, so the restriction keeps orders that pass
                // through dropped actions such as other threads' reads.
                FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> restricted = restrict(causal_rel, actions);
                Console.Out.Write("restricted causal order relation:\n");
                // The restricted relation is printed before the search, which shows the order this
                // thread is held to.
                SetModule.Iterate(PrintCausalEdgeAction<string, string, int, string, string, int>(), restricted);
                FSharpOption<FSharpList<Tuple<string, string, string, int>>> seqOption;
                try
                {
                    seqOption = FSharpOption<FSharpList<Tuple<string, string, string, int>>>.Some(Sequentialize(actions, restricted, item));
                }
                catch (Exception)
                {
                    seqOption = null;
                }
                if (seqOption is not null)
                {
                    Console.Out.Write("found consistent sequentialization for " + tname + ":\n");
                    writeActList(seqOption.Value);
                    Console.Out.Write("\n");
                    return true;
                }
                Console.Out.Write("there's no consistent sequentialization for " + tname + "\n");
                return false;
            });
            if (ListModule.ForAll(func, tnames))
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> the entire execution is therefore causal consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
            else
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> the entire execution is therefore not causal consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
        }

        /// <summary>
        /// Pairs each element with the next, as ConsecutivePairs does: [a,b,c] gives [(a,b),(b,c)],
        /// and shorter lists give nothing.
        /// </summary>
        static internal FSharpList<Tuple<b, b>> ConsecutiveActionPairs<b>(FSharpList<b> actL)
        {
            if (actL.TailOrNull is not null && actL.TailOrNull.TailOrNull is not null)
            {
                FSharpList<b> item = actL;
                FSharpList<b> rest = item.TailOrNull;
                b item4 = rest.HeadOrDefault;
                b item5 = item.HeadOrDefault;
                return FSharpList<Tuple<b, b>>.Cons(new Tuple<b, b>(item5, item4), ConsecutiveActionPairs(FSharpList<b>.Cons(item4, rest.TailOrNull)));
            }
            return FSharpList<Tuple<b, b>>.Empty;
        }

        /// <summary>
        /// Checks a model given by the relation relX, named cname in the messages. For each thread
        /// it restricts relX to the thread's actions plus all writes, adds the thread's consecutive
        /// pairs, and searches a sequentialization with no write-read constraints. With constrWR
        /// empty, sequentialize neither blocks writes nor waits for a constraint's write, so only
        /// the order pairs and the rule that reads see the current value apply. The first failing
        /// thread stops the loop.
        /// </summary>
        static public void SteinkeNuttConsistency<a>(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> threadL, a constrL, string cname, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> relX)
        {
            FSharpList<string> tnames = ListModule.Map(FuncConvert.FromFunc((Tuple<string, FSharpList<Tuple<string, string, string, int>>> i) => i.Item1), threadL);
            FSharpSet<Tuple<string, string, string, int>> act_write = getWriteActions(threadL, constrL);
            FSharpFunc<string, bool> func = FuncConvert.FromFunc((string tname) =>
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("sequentialization of thread " + tname + ":\n");
                Console.Out.Write("-------------------------------------------------------------\n");
                FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> threadsOfName = ListModule.Filter(FuncConvert.FromFunc((Tuple<string, FSharpList<Tuple<string, string, string, int>>> tpl) => string.Equals(tpl.Item1, tname)), threadL);
                // tname comes from threadL, so a matching thread exists; the first match is used.
                FSharpList<Tuple<string, string, string, int>> threadActL = ListModule.Head(threadsOfName).Item2;
                FSharpSet<Tuple<string, string, string, int>> threadActions = new FSharpSet<Tuple<string, string, string, int>>(threadActL);
                FSharpSet<Tuple<string, string, string, int>> actions = threadActions + act_write;
                FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> restricted = restrict(relX, actions);
                // Consecutive pairs are enough, because an action becomes a root only after its
                // direct predecessor is scheduled, so the chain still fixes the thread's order.
                FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> threadOrder = new FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>(ConsecutiveActionPairs(threadActL));
                FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> rel = restricted + threadOrder;
                FSharpOption<FSharpList<Tuple<string, string, string, int>>> seqOption;
                try
                {
                    seqOption = FSharpOption<FSharpList<Tuple<string, string, string, int>>>.Some(Sequentialize(actions, rel, SetModule.Empty<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>>()));
                }
                catch (Exception)
                {
                    seqOption = null;
                }
                if (seqOption is not null)
                {
                    Console.Out.Write("found consistent sequentialization for " + tname + ":\n");
                    writeActList(seqOption.Value);
                    Console.Out.Write("\n");
                    return true;
                }
                Console.Out.Write("there's no consistent sequentialization for " + tname + "\n");
                return false;
            });
            if (ListModule.ForAll(func, tnames))
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> execution is therefore " + cname + " consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
            else
            {
                Console.Out.Write("-------------------------------------------------------------\n");
                Console.Out.Write("--> execution is therefore not " + cname + " consistent\n");
                Console.Out.Write("-------------------------------------------------------------\n");
            }
        }

        /// <summary>
        /// Predicate on a pair of actions: true when the first is a write, the second a read, and
        /// both share variable and value, as in (a: write(x,1), b: read(x,1)).
        /// </summary>
        static internal FSharpFunc<Tuple<Tuple<d, string, e, f>, Tuple<g, string, e, f>>, bool> MatchWriteRead<d, e, f, g>()
        {
            return FuncConvert.FromFunc((Tuple<Tuple<d, string, e, f>, Tuple<g, string, e, f>> tpl) => string.Equals(tpl.Item1.Item2, "write") && string.Equals(tpl.Item2.Item2, "read") && EqualityComparer<e>.Default.Equals(tpl.Item1.Item3, tpl.Item2.Item3) && EqualityComparer<f>.Default.Equals(tpl.Item1.Item4, tpl.Item2.Item4));
        }

        /// <summary>
        /// Predicate for pairs x-&gt;r whose target is this read r and whose source x is on w's
        /// variable with a value other than w's. The kind of x is not tested, so x may be a read or
        /// a write.
        /// </summary>
        static internal FSharpFunc<Tuple<Tuple<i, j, f, g>, h>, bool> MakeReadFromMatcher<d, e, f, g, h, i, j>(Tuple<d, e, f, g> w, h r)
        {
            return FuncConvert.FromFunc((Tuple<Tuple<i, j, f, g>, h> tpl) => EqualityComparer<h>.Default.Equals(r, tpl.Item2) && EqualityComparer<f>.Default.Equals(tpl.Item1.Item3, w.Item3) && !EqualityComparer<g>.Default.Equals(tpl.Item1.Item4, w.Item4));
        }

        /// <summary>
        /// For each constraint pair (w, r) in wrL, finds every x-&gt;r in relP accepted by
        /// MakeReadFromMatcher and yields x-&gt;w, which places x before the write r reads from.
        /// With x0: write(y,2) before r: read(y,1) and constraint w: write(y,1)-&gt;r, this gives
        /// x0-&gt;w. Results for all constraints are united, and an empty list gives the empty set.
        /// </summary>
        static internal FSharpSet<Tuple<Tuple<a, string, b, c>, Tuple<d, e, b, c>>> ReadFromRelations<b, c, a, d, e>(FSharpSet<Tuple<Tuple<a, string, b, c>, Tuple<a, string, b, c>>> relP, FSharpList<Tuple<Tuple<d, e, b, c>, Tuple<a, string, b, c>>> wrL)
        {
            if (wrL.TailOrNull is not null)
            {
                FSharpList<Tuple<Tuple<d, e, b, c>, Tuple<a, string, b, c>>> item = wrL;
                FSharpList<Tuple<Tuple<d, e, b, c>, Tuple<a, string, b, c>>> tail = item.TailOrNull;
                Tuple<d, e, b, c> item2 = item.HeadOrDefault.Item1;
                Tuple<a, string, b, c> item3 = item.HeadOrDefault.Item2;
                FSharpSet<Tuple<Tuple<a, string, b, c>, Tuple<a, string, b, c>>> srcL = SetModule.Filter(MakeReadFromMatcher<d, e, b, c, Tuple<a, string, b, c>, a, string>(item2, item3), relP);
                FSharpSet<Tuple<Tuple<a, string, b, c>, Tuple<d, e, b, c>>> item4 = SetModule.Map(FuncConvert.FromFunc((Tuple<Tuple<a, string, b, c>, Tuple<a, string, b, c>> tpl) => new Tuple<Tuple<a, string, b, c>, Tuple<d, e, b, c>>(tpl.Item1, item2)), srcL);
                FSharpSet<Tuple<Tuple<a, string, b, c>, Tuple<d, e, b, c>>> item5 = ReadFromRelations(relP, tail);
                return item4 + item5;
            }
            return SetModule.Empty<Tuple<Tuple<a, string, b, c>, Tuple<d, e, b, c>>>();
        }

        /// <summary>
        /// Maps actions to their third item, the variable for parsed actions.
        /// </summary>
        static internal FSharpList<e> ExtractValueList<c, d, e, f>(FSharpList<Tuple<c, d, e, f>> actL)
        {
            return ListModule.Map(FuncConvert.FromFunc((Tuple<c, d, e, f> tpl) => tpl.Item3), actL);
        }

        /// <summary>
        /// Returns an action that prints a pair as "  label -&gt; label".
        /// </summary>
        static internal FSharpFunc<Tuple<Tuple<string, c, d, e>, Tuple<string, f, g, h>>, Unit> PrintEdgePair<c, d, e, f, g, h>()
        {
            return FuncConvert.FromAction((Tuple<Tuple<string, c, d, e>, Tuple<string, f, g, h>> tpl) => Console.Out.Write("  " + tpl.Item1.Item1 + " -> " + tpl.Item2.Item1 + "\n"));
        }

        /// <summary>
        /// Builds program order and constraints for the threads and passes them to
        /// DataOrderOfVariables with every variable any action uses, so the result covers all
        /// variables.
        /// </summary>
        static public FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>> computeDataOrder<a, b>(FSharpList<Tuple<a, FSharpList<Tuple<string, string, string, b>>>> threadL, FSharpList<Tuple<string, string>> constrL)
        {
            FSharpList<string> elementL = ListModule.Collect(FuncConvert.FromFunc((Tuple<a, FSharpList<Tuple<string, string, string, b>>> i) => ExtractValueList(i.Item2)), threadL);
            // The set removes repeated variable names before they become the list of variables to
            // keep.
            FSharpList<string> writeVarNameL = SetModule.ToList(new FSharpSet<string>(elementL));
            Tuple<FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>>, FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>>> tuple = constructThreadRelations(threadL, constrL);
            FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>> item = tuple.Item2;
            FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>> item2 = tuple.Item1;
            return DataOrderOfVariables<a, b>(threadL, constrL, item, item2, writeVarNameL);
        }

        /// <summary>
        /// Predicate for pairs r-&gt;y whose source is this read r and whose target y is a write of
        /// any variable; the caller filters the results for the same variable afterwards.
        /// </summary>
        static internal FSharpFunc<Tuple<h, Tuple<i, string, j, k>>, bool> MakeRelationMatcher<g, h, i, j, k>(g w, h r)
        {
            return FuncConvert.FromFunc((Tuple<h, Tuple<i, string, j, k>> tpl) => EqualityComparer<h>.Default.Equals(r, tpl.Item1) && string.Equals(tpl.Item2.Item2, "write"));
        }

        /// <summary>
        /// For each constraint (w, r), takes every write y with r-&gt;y in relP and yields w-&gt;y,
        /// so the write r reads from comes before writes ordered after r. With constraint w:
        /// write(x,1)-&gt;r and r-&gt;y for y: write(x,3), this gives w-&gt;y. Pairs are not
        /// limited to w's variable here; DataOrderOfVariables filters them with sameVar.
        /// </summary>
        static internal FSharpSet<Tuple<g, Tuple<string, string, b, c>>> ReadFromRelationsOf<a, b, c, g>(FSharpSet<Tuple<a, Tuple<string, string, b, c>>> relP, FSharpList<Tuple<g, a>> wrL)
        {
            if (wrL.TailOrNull is not null)
            {
                FSharpList<Tuple<g, a>> item = wrL;
                FSharpList<Tuple<g, a>> tail = item.TailOrNull;
                g item2 = item.HeadOrDefault.Item1;
                a item3 = item.HeadOrDefault.Item2;
                FSharpSet<Tuple<a, Tuple<string, string, b, c>>> srcSet = SetModule.Filter(MakeRelationMatcher<g, a, string, b, c>(item2, item3), relP);
                FSharpSet<Tuple<g, Tuple<string, string, b, c>>> item4 = SetModule.Map(FuncConvert.FromFunc((Tuple<a, Tuple<string, string, b, c>> tpl) => new Tuple<g, Tuple<string, string, b, c>>(item2, tpl.Item2)), srcSet);
                FSharpSet<Tuple<g, Tuple<string, string, b, c>>> item5 = ReadFromRelationsOf(relP, tail);
                return item4 + item5;
            }
            return SetModule.Empty<Tuple<g, Tuple<string, string, b, c>>>();
        }

        /// <summary>
        /// Returns an action that prints a pair as "  label -&gt; label".
        /// </summary>
        static internal FSharpFunc<Tuple<Tuple<string, g, h, i>, Tuple<string, j, k, l>>, Unit> PrintRelationLine<g, h, i, j, k, l>()
        {
            return FuncConvert.FromAction((Tuple<Tuple<string, g, h, i>, Tuple<string, j, k, l>> tpl) => Console.Out.Write("  " + tpl.Item1.Item1 + " -> " + tpl.Item2.Item1 + "\n"));
        }

        /// <summary>
        /// The labels must be unique over all threads, and every constraint must lead from a write
        /// to a read; a violation throws, otherwise the result is true.
        /// </summary>
        static internal bool CheckLabels(FSharpList<Tuple<string, FSharpList<Tuple<string, string, string, int>>>> threadL, FSharpList<Tuple<string, string>> constrL)
        {
            // The labels of all threads are flattened into one list, so a label reused in two
            // threads is caught as a duplicate.
            CheckDuplicateLabels(ListModule.Collect(FuncConvert.FromFunc((Tuple<string, FSharpList<Tuple<string, string, string, int>>> th) => ListModule.Map(FuncConvert.FromFunc((Tuple<string, string, string, int> act) => act.Item1), th.Item2)), threadL));
            // Constraints are checked in order, and the first bad one throws.
            for (FSharpList<Tuple<string, string>> l = constrL; !l.IsEmpty; l = l.Tail)
            {
                CheckConstraint(threadL, l.Head.Item1, l.Head.Item2);
            }
            return true;
        }

        /// <summary>
        /// Prints each action in list order through PrintAction; an empty list prints nothing.
        /// </summary>
        static internal void writeActList(FSharpList<Tuple<string, string, string, int>> actL)
        {
            for (FSharpList<Tuple<string, string, string, int>> l = actL; !l.IsEmpty; l = l.Tail)
            {
                PrintAction(l.Head.Item1, l.Head.Item2, l.Head.Item3, l.Head.Item4);
            }
        }

        /// <summary>
        /// Every variable starts with value 0.
        /// </summary>
        static internal FSharpMap<string, int> InitialMemory(FSharpList<string> varNames)
        {
            // Names come from a set in Sequentialize, so no variable occurs twice.
            return MapModule.OfList(ListModule.Map(FuncConvert.FromFunc((string x) => new Tuple<string, int>(x, 0)), varNames));
        }

        /// <summary>
        /// One step of the search for a sequentialization of actions: a write w with constraint
        /// w-&gt;r that has been done blocks further writes to its variable until r is done; the
        /// candidates are the actions without predecessor in rel that are not blocked writes and
        /// not reads of another value than the current one (and whose constraint write is done).
        /// </summary>
        static internal FSharpList<Tuple<string, string, string, int>> sequentialize(FSharpMap<string, int> mem, FSharpSet<Tuple<string, string, string, int>> actions, FSharpSet<Tuple<string, string>> blocked, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> rel, FSharpSet<Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>>> constrWR)
        {
            // No actions left means the order is complete.
            if (actions.IsEmpty)
            {
                return FSharpList<Tuple<string, string, string, int>>.Empty;
            }
            // Adds a (variable of w, label of r) pair for each constraint whose write is already
            // scheduled and whose read is still pending. After a: write(x,1) runs with constraint
            // a->b and b pending, (x,"b") blocks other writes to x until b runs.
            FSharpSet<Tuple<string, string>> blocked1 = blocked + SetModule.Map(FuncConvert.FromFunc((Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>> wr) => new Tuple<string, string>(wr.Item1.Item3, wr.Item2.Item1)), SetModule.Filter(FuncConvert.FromFunc((Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>> wr) => !actions.Contains(wr.Item1) && actions.Contains(wr.Item2)), constrWR));
            FSharpSet<string> blockedVars = SetModule.Map(FuncConvert.FromFunc((Tuple<string, string> p) => p.Item1), blocked1);
            // A root has no predecessor in rel that is still pending; a pair whose source is
            // outside actions, whether already scheduled or never in the set, does not hold its
            // target back.
            FSharpSet<Tuple<string, string, string, int>> roots = SetModule.Filter(FuncConvert.FromFunc((Tuple<string, string, string, int> a) => !SetModule.Exists(FuncConvert.FromFunc((Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>> e) => e.Item2.Equals(a) && actions.Contains(e.Item1)), rel)), actions);
            // Rejects any action that is the target of a constraint whose write is still pending,
            // so a constrained read waits for its own write even when another write has already
            // produced the same value.
            FSharpFunc<Tuple<string, string, string, int>, bool> writerDone = FuncConvert.FromFunc((Tuple<string, string, string, int> a) => !SetModule.Exists(FuncConvert.FromFunc((Tuple<Tuple<string, string, string, int>, Tuple<string, string, string, int>> wr) => wr.Item2.Equals(a) && actions.Contains(wr.Item1)), constrWR));
            // Candidates keep the order of SetModule.ToList, which sorts actions by tuple
            // comparison with the label first, so roots are tried in label order.
            FSharpList<Tuple<string, string, string, int>> rL = ListModule.Filter(writerDone, ListModule.Filter(MakeBlockedVariableFilter<string, int>(blockedVars), ListModule.Filter(MakeReadsLatestFilter<string>(mem), SetModule.ToList(roots))));
            return SequentializeFrom(mem, actions, blocked1, rel, constrWR, roots, rL);
        }

        /// <summary>
        /// The data order: program order and the write-read constraints, closed transitively
        /// together with the write orders they force (a write x to the variable of w that precedes
        /// a read r of w's value precedes w, and w precedes every write after r), restricted to
        /// pairs of actions on the same variable of varNames.
        /// </summary>
        static internal FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>> DataOrderOfVariables<a, b>(FSharpList<Tuple<a, FSharpList<Tuple<string, string, string, b>>>> threadL, FSharpList<Tuple<string, string>> constrL, FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>> constrWR, FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>> relP, FSharpList<string> varNames)
        {
            // The constraint pairs, as a list, drive both derivation rules in every round.
            FSharpList<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>> wrL = SetModule.ToList(constrWR);
            // sameVar limits the pairs from ReadFromRelationsOf to writes on the same variable as
            // the constraint's write.
            FSharpFunc<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>, bool> sameVar = FuncConvert.FromFunc((Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>> e) => string.Equals(e.Item1.Item3, e.Item2.Item3));
            // Starts from program order and constraints closed transitively.
            FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>> rel = TransHull(relP + constrWR);
            while (true)
            {
                // Each round adds the pairs derived from the current relation and closes again.
                // rel is part of relNew, so the relation only grows, and because it holds pairs of
                // a fixed finite set of actions, the loop stops once a round adds nothing.
                FSharpSet<Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>>> relNew = TransHull(rel + ReadFromRelations(rel, wrL) + SetModule.Filter(sameVar, ReadFromRelationsOf(rel, wrL)));
                if (relNew.Equals(rel))
                {
                    break;
                }
                rel = relNew;
            }
            FSharpSet<string> vars = new FSharpSet<string>(varNames);
            // Only pairs between actions on the same variable, and only for variables in varNames,
            // are returned. Pairs across variables are kept during the loop because transitivity
            // can turn them into same-variable pairs.
            return SetModule.Filter(FuncConvert.FromFunc((Tuple<Tuple<string, string, string, b>, Tuple<string, string, string, b>> e) => string.Equals(e.Item1.Item3, e.Item2.Item3) && vars.Contains(e.Item1.Item3)), rel);
        }
    }
}
