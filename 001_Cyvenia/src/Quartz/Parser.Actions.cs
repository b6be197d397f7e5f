// Semantic actions 0-17 of the Quartz grammar (Quartz.y): the start productions 0-3, the module (4) with its
// package, imports, specification and driver sections (5-15), inout flows (16) and the empty macro list (17).
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Text.Parsing;
using QName = Cyvenia.Core.Names.QName;
using Decl = Cyvenia.Core.Declarations.Decl;
using Flow = Cyvenia.Core.Declarations.Flow;

namespace Cyvenia.Quartz
{
  public static partial class Parser
  {

    /// <summary>
    /// Production 0. The start production: the value of the start symbol.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction0 : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Tells the debugger to step over this empty constructor; the action holds no state, so
      /// building it does nothing.
      /// </summary>
      [DebuggerNonUserCode]
      internal ReductionAction0() { }

      /// <summary>
      /// Runs when the parser reduces by production 0 and returns the value as an object, which the
      /// caller that started the parse unboxes to its own result type.
      /// </summary>
      public override object Invoke(IParseState parseState)
      {
        // GetInput counts the right-hand-side symbols from 1, so this is the start symbol's value,
        // passed through unchanged with no check.
        return parseState.GetInput(1);
      }

      /// <summary>
      /// One shared instance; because Invoke reads only its argument, the same object can serve
      /// every parse.
      /// </summary>
      internal static readonly ReductionAction0 Instance = new ReductionAction0();
    }

    /// <summary>
    /// Production 1. The start production: the value of the start symbol.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction1 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction1() { }

      public override object Invoke(IParseState parseState)
      {
        // Same pass-through as production 0; the start productions differ only in which start
        // symbol sits at position 1.
        return parseState.GetInput(1);
      }

      internal static readonly ReductionAction1 Instance = new ReductionAction1();
    }

    /// <summary>
    /// Production 2. The start production: the value of the start symbol.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction2 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction2() { }

      public override object Invoke(IParseState parseState)
      {
        // Position 1 again holds the start symbol, so its value is returned as is.
        return parseState.GetInput(1);
      }

      internal static readonly ReductionAction2 Instance = new ReductionAction2();
    }

    /// <summary>
    /// Production 3. The start production: the value of the start symbol.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction3 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction3() { }

      public override object Invoke(IParseState parseState)
      {
        // Pass-through like productions 0 to 2; nothing is unboxed here, so the caller's unboxing
        // alone fixes the result type.
        return parseState.GetInput(1);
      }

      internal static readonly ReductionAction3 Instance = new ReductionAction3();
    }

    /// <summary>
    /// Production 4. QrzModule: Package Imports Macros MODULE Ident ( InterfaceList ) Stmt Satisfies DrivenBy EOF.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction4 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction4() { }

      /// <summary>
      /// Runs once per module, after every section beneath it has been reduced, so each input read
      /// here is already a finished value.
      /// </summary>
      public override object Invoke(IParseState parseState)
      {
        // Positions follow the rule: 1 Package, 2 Imports, 3 Macros, 5 Ident, 7 InterfaceList, 9
        // Stmt, 10 Satisfies, 11 DrivenBy. Positions 4, 6, 8 and 12 are the MODULE keyword, the
        // brackets and EOF, which the module does not keep. Each UnboxGeneric must name the exact
        // type that the child action boxed, because a mismatch fails at run time with a cast error
        // rather than at compile time.
        return new UtyStmts.UtyQModule(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<int>>(parseState.GetInput(1)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<FSharpList<int>, bool>>>(parseState.GetInput(2)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpMap<QName, Tuple<FSharpList<QName>, UtyExprs.UtyExpr>>>(parseState.GetInput(3)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<int>(parseState.GetInput(5)),
          LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<QName, Decl>>>(parseState.GetInput(7)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyStmts.UtyStmt>(parseState.GetInput(9)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<UtyStmts.UtyDeclStmt, FSharpList<UtyStmts.UtyProofGoal>>>>(parseState.GetInput(10)), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<UtyStmts.UtyDeclStmt>>(parseState.GetInput(11)));
      }

      internal static readonly ReductionAction4 Instance = new ReductionAction4();
    }

    /// <summary>
    /// Production 5. Package: no package clause.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction5 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction5() { }

      public override object Invoke(IParseState parseState)
      {
        // An absent package clause gives the empty list, not null, so later code can handle both
        // cases in the same way.
        return FSharpList<int>.Empty;
      }

      internal static readonly ReductionAction5 Instance = new ReductionAction5();
    }

    /// <summary>
    /// Production 6. Package: PACKAGE PkgPath ;
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction6 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction6() { }

      public override object Invoke(IParseState parseState)
      {
        // Position 2 skips the PACKAGE keyword; the semicolon at position 3 is dropped.
        return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<int>>(parseState.GetInput(2));
      }

      internal static readonly ReductionAction6 Instance = new ReductionAction6();
    }

    /// <summary>
    /// Production 7. PkgPath: Ident
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction7 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction7() { }

      public override object Invoke(IParseState parseState)
      {
        // Starts a path with one element, the identifier as the int that the Ident rule produced.
        return FSharpList<int>.Cons(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<int>(parseState.GetInput(1)), FSharpList<int>.Empty);
      }

      internal static readonly ReductionAction7 Instance = new ReductionAction7();
    }

    /// <summary>
    /// Production 8. PkgPath: PkgPath . Ident
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction8 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction8() { }

      public override object Invoke(IParseState parseState)
      {
        // Left recursion builds the path from the front, so appending the identifier at position 3
        // keeps source order: a.b.c gives [a], then [a; b], then [a; b; c]. Append copies the
        // earlier list on each step, so a path of n parts costs about n²/2 element copies.
        return ListModule.Append<int>(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<int>>(parseState.GetInput(1)), FSharpList<int>.Cons(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<int>(parseState.GetInput(3)), FSharpList<int>.Empty));
      }

      internal static readonly ReductionAction8 Instance = new ReductionAction8();
    }

    /// <summary>
    /// Production 9. Imports: none.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction9 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction9() { }

      public override object Invoke(IParseState parseState)
      {
        // No imports yields the empty list, which also ends the right-recursive Imports chain.
        return FSharpList<Tuple<FSharpList<int>, bool>>.Empty;
      }

      internal static readonly ReductionAction9 Instance = new ReductionAction9();
    }

    /// <summary>
    /// Production 10. Imports: IMPORT PkgPath ; Imports
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction10 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction10() { }

      public override object Invoke(IParseState parseState)
      {
        // The flag false marks a plain import of the path itself; consing it before the rest at
        // position 4 keeps imports in source order, since the chain recurses to the right.
        return FSharpList<Tuple<FSharpList<int>, bool>>.Cons(new Tuple<FSharpList<int>, bool>(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<int>>(parseState.GetInput(2)), false), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<FSharpList<int>, bool>>>(parseState.GetInput(4)));
      }

      internal static readonly ReductionAction10 Instance = new ReductionAction10();
    }

    /// <summary>
    /// Production 11. Imports: IMPORT PkgPath . * ; Imports
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction11 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction11() { }

      public override object Invoke(IParseState parseState)
      {
        // Same as production 10 but with the flag true for the .* form; the rest of the imports
        // now sits at position 6 because the point and the star take positions 3 and 4.
        return FSharpList<Tuple<FSharpList<int>, bool>>.Cons(new Tuple<FSharpList<int>, bool>(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<int>>(parseState.GetInput(2)), true), LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<FSharpList<int>, bool>>>(parseState.GetInput(6)));
      }

      internal static readonly ReductionAction11 Instance = new ReductionAction11();
    }

    /// <summary>
    /// Production 12. Satisfies: no observers.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction12 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction12() { }

      public override object Invoke(IParseState parseState)
      {
        // No SATISFIES section gives an empty list of observers, where each entry would pair a
        // declaration with its list of proof goals.
        return FSharpList<Tuple<UtyStmts.UtyDeclStmt, FSharpList<UtyStmts.UtyProofGoal>>>.Empty;
      }

      internal static readonly ReductionAction12 Instance = new ReductionAction12();
    }

    /// <summary>
    /// Production 13. Satisfies: SATISFIES { Observers }
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction13 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction13() { }

      public override object Invoke(IParseState parseState)
      {
        // Position 3 is the list between the braces; the SATISFIES keyword and the braces carry no
        // value.
        return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<UtyStmts.UtyDeclStmt, FSharpList<UtyStmts.UtyProofGoal>>>>(parseState.GetInput(3));
      }

      internal static readonly ReductionAction13 Instance = new ReductionAction13();
    }

    /// <summary>
    /// Production 14. DrivenBy: no drivers.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction14 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction14() { }

      public override object Invoke(IParseState parseState)
      {
        // Without DRIVENBY the module gets an empty list of driver declarations, not null.
        return FSharpList<UtyStmts.UtyDeclStmt>.Empty;
      }

      internal static readonly ReductionAction14 Instance = new ReductionAction14();
    }

    /// <summary>
    /// Production 15. DrivenBy: DRIVENBY { Drivers }
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction15 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction15() { }

      public override object Invoke(IParseState parseState)
      {
        // As in production 13, the value at position 3 is the Drivers list itself.
        return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<UtyStmts.UtyDeclStmt>>(parseState.GetInput(3));
      }

      internal static readonly ReductionAction15 Instance = new ReductionAction15();
    }

    /// <summary>
    /// Production 16. FlowName: INOUT QName
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction16 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction16() { }

      public override object Invoke(IParseState parseState)
      {
        // The INOUT keyword at position 1 becomes the Flow value, which is paired with the name
        // read at position 2.
        return new Tuple<Flow, QName>(Flow.InOut, LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(2)));
      }

      internal static readonly ReductionAction16 Instance = new ReductionAction16();
    }

    /// <summary>
    /// Production 17. Macros: none.
    /// </summary>
    [Serializable]
    internal sealed class ReductionAction17 : FSharpFunc<IParseState, object>
    {
      [DebuggerNonUserCode]
      internal ReductionAction17() { }

      public override object Invoke(IParseState parseState)
      {
        // An empty map from macro name to its parameter names and body; the module action unboxes
        // position 3 with exactly this key and value type, so the two must stay in step.
        return MapModule.Empty<QName, Tuple<FSharpList<QName>, UtyExprs.UtyExpr>>();
      }

      internal static readonly ReductionAction17 Instance = new ReductionAction17();
    }

  }
}
