/*
 * Emits C source for the threads of a MiniCProgram: a fixed prelude of standard headers and two
 * unsigned long globals, then one declaration per global variable, then a main function per thread
 * whose body is the thread statement with function calls expanded. PrintThread2C writes only
 * threads whose id equals the given name, while PrintThreads2C writes every thread into the same
 * stream. The remaining classes are small closures over FSharpMap environments: two that forward
 * to SubstituteExpr, a filter on a type's Tag, a holder of shared ref cells, and wrappers that
 * apply curried rewriters one environment at a time.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.IO;
using static Cyvenia.MiniC.Types;

namespace Cyvenia.MiniC {

  public static partial class CodeTransformations {

    // Translate thrd
    public static void PrintThread2C(System.IO.TextWriter ostr, MiniCProgram mcp, string thrdName) {
      // The prelude is written before anything else and does not depend on thrdName, so a name
      // that matches no thread still yields headers and global declarations, but no main.
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <stdbool.h>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <stdio.h>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <assert.h>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <unistd.h>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <limits.h>\n\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("unsigned long _tmplu;\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("unsigned long _tmpls;\n\n"));

      // Each global is printed as the first part of Type2C's pair, a space, the name, then the
      // second part with no space between. For example, a pair ("int", "") for name "n" gives "int
      // n;". A null name prints as an empty string.
      foreach (var decl in mcp.GlobalVars) {
        var t2 = Type2C(decl.Item2);
        var x = t2.Item1;
        var declType = t2.Item2;
        // Globals whose first type part is exactly "fun" get no declaration at all.
        if (string.Equals(x, "fun")) continue;
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<string, string, string>>("%s %s%s;\n")).Invoke(x).Invoke(string.Equals(decl.Item1, null) ? "" : decl.Item1).Invoke(declType);
      }

      // The whole of Mains is scanned rather than stopping at the first match, so two threads
      // sharing thrdName would both be printed, each with its own main.
      foreach (var tmpl in mcp.Mains) {
        var stmtC = tmpl.Item2;
        var id = tmpl.Item1;
        // string.Equals here is ordinal and case-sensitive, and a null thrdName matches only a
        // null id.
        if (string.Equals(id, thrdName)) {
          PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("// ------------------------------------------------\n"));
          PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("// thread %s \n")).Invoke(id);
          PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("// ------------------------------------------------\n"));
          PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("int main() {\n"));
          // Calls are expanded against mcp.Functions before printing, so the emitted body needs no
          // function definitions. Every statement is indented by four spaces.
          PrintStmtC2C("    ", ostr, ExpandFunCallsInStmtC(mcp.Functions, stmtC));
          PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("}\n\n\n"));
        }
      }
    }

    // Translate
    public static void PrintThreads2C(System.IO.TextWriter ostr, MiniCProgram mcp) {
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <stdbool.h>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <stdio.h>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <assert.h>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <unistd.h>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("#include <limits.h>\n\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("unsigned long _tmplu;\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("unsigned long _tmpls;\n\n"));

      foreach (var decl in mcp.GlobalVars) {
        var t2 = Type2C(decl.Item2);
        var x = t2.Item1;
        var declType = t2.Item2;
        // The == operator on strings compares values, so this skips the same globals as the
        // string.Equals test in PrintThread2C.
        if (x == "fun") continue;
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<string, string, string>>("%s %s%s;\n")).Invoke(x).Invoke(string.Equals(decl.Item1, null) ? "" : decl.Item1).Invoke(declType);
      }

      // Every thread in mcp.Mains is emitted in list order, each under its own banner and its own
      // main block.
      foreach (var tmpl in mcp.Mains) {
        var stmtC = tmpl.Item2;
        var id = tmpl.Item1;
        // Two or more threads give two or more definitions of main in one stream, and C allows
        // only one main per program, so the whole text cannot be compiled as a single unit.
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("// ------------------------------------------------\n"));
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("// thread %s \n")).Invoke(id);
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("// ------------------------------------------------\n"));
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("int main() {\n"));
        PrintStmtC2C("    ", ostr, ExpandFunCallsInStmtC(mcp.Functions, stmtC));
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("}\n\n\n"));
      }
    }

    [Serializable]
    internal sealed class NotFunctionFilter<TName> : FSharpFunc<Tuple<TName, TypeC>, bool> {
      internal NotFunctionFilter() {
      }

      /// <summary>
      /// Keeps a (name, type) pair only when the type's Tag differs from 5. The name is never read,
      /// so any TName works.
      /// </summary>
      public override bool Invoke(Tuple<TName, TypeC> tupledArg) {
        return tupledArg.Item2.Tag != 5;
      }

      /// <summary>
      /// The class holds no fields, so this one instance serves every call.
      /// </summary>
      internal static readonly NotFunctionFilter<TName> Instance = new NotFunctionFilter<TName>();
    }

    [Serializable]
    internal sealed class EnvExprRewriterOne : OptimizedClosures.FSharpFunc<FSharpMap<string, ExprC>, ExprC, ExprC> {
      internal EnvExprRewriterOne() {
      }

      /// <summary>
      /// Takes the environment first and the expression second, matching the two-argument optimized
      /// closure form, and returns SubstituteExpr's result unchanged.
      /// </summary>
      public override ExprC Invoke(FSharpMap<string, ExprC> rho, ExprC e) {
        return SubstituteExpr(rho, e);
      }

      internal static readonly EnvExprRewriterOne Instance = new EnvExprRewriterOne();
    }

    [Serializable]
    internal sealed class EnvExprRewriterTwo : OptimizedClosures.FSharpFunc<FSharpMap<string, ExprC>, ExprC, ExprC> {
      internal EnvExprRewriterTwo() {
      }

      /// <summary>
      /// Same arguments and same call as EnvExprRewriterOne.Invoke, so the two closures give
      /// identical results.
      /// </summary>
      public override ExprC Invoke(FSharpMap<string, ExprC> rho, ExprC e) {
        return SubstituteExpr(rho, e);
      }

      internal static readonly EnvExprRewriterTwo Instance = new EnvExprRewriterTwo();
    }

    [Serializable]
    internal sealed partial class DeclarationRewriteState : OptimizedClosures.FSharpFunc<ExprC, FSharpMap<string, ExprC>, FSharpMap<string, ExprC>, FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> {
      /// <summary>
      /// These ref cells are shared with whoever built this object. An assignment to a cell's
      /// contents by either side is seen by the other, which is how updated counters and
      /// declaration maps flow back out.
      /// </summary>
      public FSharpRef<int> abbrvVarIdx;
      public FSharpRef<FSharpMap<string, TypeC>> allDeclarations;
      public FSharpRef<FSharpList<Tuple<string, TypeC>>> newDeclarations;
      /// <summary>
      /// writeS is a plain sequence, not a ref cell, so it is read as given. If it is lazy, each
      /// enumeration reruns its producer.
      /// </summary>
      public IEnumerable<Tuple<string, TypeC>> writeS;

      internal DeclarationRewriteState(FSharpRef<int> abbrvVarIdx, FSharpRef<FSharpMap<string, TypeC>> allDeclarations, FSharpRef<FSharpList<Tuple<string, TypeC>>> newDeclarations, IEnumerable<Tuple<string, TypeC>> writeS) {
        this.abbrvVarIdx = abbrvVarIdx;
        this.allDeclarations = allDeclarations;
        this.newDeclarations = newDeclarations;
        this.writeS = writeS;
      }
    }

    [Serializable]
    internal sealed class SingleStepRewriter : FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> {
      public FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> InnerFunction;

      internal SingleStepRewriter(FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> innerFunction) {
        this.InnerFunction = innerFunction;
      }

      /// <summary>
      /// Adds no behavior of its own: the environment goes straight to InnerFunction, and its
      /// (environment, statement) pair comes back as is.
      /// </summary>
      public override Tuple<FSharpMap<string, ExprC>, Statement> Invoke(FSharpMap<string, ExprC> env) {
        return InnerFunction.Invoke(env);
      }
    }

    [Serializable]
    internal sealed class TwoStepRewriter : FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> {
      public FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> InnerFunction;

      internal TwoStepRewriter(FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>> innerFunction) {
        this.InnerFunction = innerFunction;
      }

      /// <summary>
      /// Applies the first environment now and defers the second by wrapping the partial result in
      /// a SingleStepRewriter. So f.Invoke(env1).Invoke(env2) runs InnerFunction with env1, then
      /// env2.
      /// </summary>
      public override FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>> Invoke(FSharpMap<string, ExprC> env) {
        var next = InnerFunction.Invoke(env);
        return new SingleStepRewriter(next);
      }
    }

    [Serializable]
    internal sealed partial class PartialApplyMapSecond : FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> {
      /// <summary>
      /// A curried function over three environments, applied one at a time before the (environment,
      /// statement) pair is produced.
      /// </summary>
      public FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, FSharpFunc<FSharpMap<string, ExprC>, Tuple<FSharpMap<string, ExprC>, Statement>>>> InnerFunction;
    }
  }
}
