/*
 * Writes HTML list fragments to a text writer through F# printf formats. One routine renders each
 * BDD assertion in the array three ways: as a state set, as a DNF disjunction and as a CNF
 * conjunction. The other renders each state of a counterexample path as a cube string. Both write
 * a heading and a <ul> first and a </ul> last, so the list stays balanced even when it has no
 * items.
 */
using System;
using System.Linq;
using System.IO;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

using Cyvenia.Analysis;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.TeachingTools {
  public static partial class ModelCheckingInduction {
    internal static void PrintAssertions(global::System.IO.TextWriter ostr, global::Cyvenia.TeachingTools.ModelCheckingInduction.KripkeStructureBDD kripke, FSharpRef<int[]> asrtL, Unit unitVar0) {
      PrintfModule.PrintFormatToTextWriter<Unit>(ostr, (new PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, Unit>("Current assertions are:\n")));
      PrintfModule.PrintFormatToTextWriter<Unit>(ostr, (new PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, Unit>("  <ul>\n")));
      {
        int n = 0;
        // The loop reads the array through the ref cell's contents, so it prints whatever array
        // the cell holds when the method runs.
        while (n < asrtL.contents.Length) {
          // The DNF cubes are mapped into a set of strings, so identical strings merge and the
          // set's ordering decides the join order.
          FSharpSet<string> source = SetModule.Map<FSharpSet<BoolExpr>, string>(CubeStringFunc.Instance, global::Cyvenia.Analysis.BDD.CanonicalDNFofBDD(asrtL.contents[n]));
          string text = String.Join(" | ", source);
          FSharpSet<string> source2 = SetModule.Map<FSharpSet<BoolExpr>, string>(ClauseStringFunc.Instance, global::Cyvenia.Analysis.BDD.CanonicalCNFofBDD(asrtL.contents[n]));
          // The CNF clauses are joined with " ; " and wrapped as CNF{...} so they read apart from
          // the " | " DNF text.
          string str = "CNF{" + String.Join(" ; ", source2) + "}";
          string text2 = bdd2StateSetStr(kripke.StateIndexMaps, asrtL.contents[n]);
          FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> formatter8 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>(ostr, (new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>, global::System.IO.TextWriter, Unit, Unit, Tuple<int, string, string, string>>("    <li>ψ[%d] = %s = %s = %s</li>\n")));
          // The curried formatter is applied to the index, state set, DNF and CNF in the order of
          // %d %s %s %s; n = 0 yields "ψ[0] = ...".
          FSharpFunc<int, string>.InvokeFast<string, string, Unit>(new AssertionLinePrinter(formatter8), n, text2, text, str);
          n = checked(n + 1);
        }
      }
      PrintfModule.PrintFormatToTextWriter<Unit>(ostr, (new PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, Unit>("  </ul>\n")));
    }

    internal static void PrintCounterexample(global::System.IO.TextWriter ostr, FSharpList<FSharpList<BoolExpr>> m) {
      PrintfModule.PrintFormatToTextWriter<Unit>(ostr, (new PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, Unit>("Counterexample:\n")));
      PrintfModule.PrintFormatToTextWriter<Unit>(ostr, (new PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, Unit>("  <ul>\n")));
      {
        int num = 0;
        // num2 is the last index; an empty list gives -1, which skips the do-while and leaves an
        // empty <ul>.
        int num2 = checked(m.Length - 1);
        if (num2 >= num) {
          do {
            // Each m[num] walks the F# list from its head to reach that state.
            FSharpFunc<int, string>.InvokeFast<Unit>(new IntStringActionFunc(PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, Unit>>>(ostr, (new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, global::System.IO.TextWriter, Unit, Unit, Tuple<int, string>>("    <li>state[%d] = %s</li>\n")))), num, cube2Str(m[num]));
            num = checked(num + 1);
          }
          while (num != num2 + 1);
        }
      }
      PrintfModule.PrintFormatToTextWriter<Unit>(ostr, (new PrintfFormat<Unit, global::System.IO.TextWriter, Unit, Unit, Unit>("  </ul>\n")));
    }
  }
}
