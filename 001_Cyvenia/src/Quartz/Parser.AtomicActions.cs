/*
 * Holds the semantic actions for one group of productions in a parser built on
 * FSharp.Text.Parsing. Each nested class is an FSharpFunc from IParseState to object, and its
 * Invoke runs when the parser reduces the matching production. Invoke reads the values of chosen
 * right-hand-side symbols with GetInput, which counts positions from 1, unboxes them to QName,
 * QType, UtyExpr, UtyAction or list types, and returns a new node boxed as object. The quantifier
 * rules build UtyExpr nodes; the assign, assume, assert and constrain rules build UtyAction cases;
 * the list rules build F# lists from an empty base case and a cons step. Every class except
 * CaseListConsBuilder exposes one static readonly instance, and each Invoke reads only its
 * argument.
 */
namespace Cyvenia.Quartz;

public static partial class Parser
{
    internal sealed partial class ForallRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// Builds a UtyForall node from the values at positions 2, 4 and 6: a QName, then a QType,
        /// then the body UtyExpr. Positions 1, 3 and 5 are matched by the parser, but their values
        /// are never read. Each UnboxGeneric throws if the value at its position is not of the
        /// expected type, so these indices must match the production's symbol order. Those
        /// positions are checked only at run time.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(2));
            global::Cyvenia.Core.Types.QType item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Types.QType>(parseState.GetInput(4));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(6));
            // The tuple order (name, type, body) is the order NewUtyForall takes. The result is
            // boxed to object, because every action in this table has the same
            // FSharpFunc<IParseState, object> signature.
            return global::Cyvenia.Quartz.UtyExprs.UtyExpr.NewUtyForall(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Types.QType, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, item2, item3));
        }

        /// <summary>
        /// One shared instance, created when the class is initialized. Invoke depends only on the
        /// parse state it is given, so the same object can be reused for every reduction of this
        /// production.
        /// </summary>
        internal static readonly ForallRule ForallRuleInstance = new global::Cyvenia.Quartz.Parser.ForallRule();
    }

    /// <summary>
    /// Uses exactly the same positions and types as ForallRule (QName at 2, QType at 4, UtyExpr at
    /// 6). It differs only in building the UtyExists case, so the two quantifier productions have
    /// the same shape from this code's point of view.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExistsRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// The constructor sets nothing up, because Invoke works from its parseState argument
        /// alone. DebuggerNonUserCode makes debuggers that are set to Just My Code step over it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ExistsRule()
        {
        }

        /// <summary>
        /// Unboxes the three values in the same order as the forall action and wraps them in a
        /// three-element tuple for NewUtyExists. Changing one quantifier production's symbol order
        /// means checking both actions.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(2));
            global::Cyvenia.Core.Types.QType item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Types.QType>(parseState.GetInput(4));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(6));
            return global::Cyvenia.Quartz.UtyExprs.UtyExpr.NewUtyExists(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Types.QType, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, item2, item3));
        }

        /// <summary>
        /// The shared instance that callers use instead of constructing a new ExistsRule per
        /// reduction.
        /// </summary>
        internal static readonly ExistsRule ExistsRuleInstance = new global::Cyvenia.Quartz.Parser.ExistsRule();
    }

    /// <summary>
    /// A pass-through action: it returns the UtyExpr found at position 2 and builds no new node.
    /// The other symbols in the production contribute nothing to the result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExprRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ExprRule()
        {
        }

        /// <summary>
        /// UnboxGeneric on a reference type returns the same object the parser stored at position
        /// 2, so the result is that exact UtyExpr instance, not a copy.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(2));
        }

        internal static readonly ExprRule ExprRuleInstance = new global::Cyvenia.Quartz.Parser.ExprRule();
    }

    /// <summary>
    /// A shorthand assignment that names only a target. The second element of the pair is always
    /// UtyExpr.UtyTrue, so the result equals what AssignNowRule would build if its right-hand
    /// expression were UtyTrue.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssignNowTrueRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssignNowTrueRule()
        {
        }

        /// <summary>
        /// The target is read from position 3, while AssignNowRule reads its target from position
        /// 1. The two productions therefore differ in what comes before the target, and the indices
        /// cannot be shared between them.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            // The pair is (target, UtyTrue) in the same order NewUtyAssignNow uses for an explicit
            // value, so code that consumes these nodes cannot tell the shorthand from a
            // written-out true value.
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssignNow(new global::System.Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, global::Cyvenia.Quartz.UtyExprs.UtyExpr.UtyTrue));
        }

        internal static readonly AssignNowTrueRule AssignNowTrueRuleInstance = new global::Cyvenia.Quartz.Parser.AssignNowTrueRule();
    }

    /// <summary>
    /// The same shorthand as AssignNowTrueRule, but it produces the NewUtyAssignNxt case, with
    /// UtyTrue as the fixed second element.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssignNextTrueRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssignNextTrueRule()
        {
        }

        /// <summary>
        /// The target sits at position 4, one later than AssignNextRule's target at 3. The
        /// shorthand production has one more symbol ahead of the target than the full form does.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(4));
            // Builds (target, UtyTrue) for NewUtyAssignNxt. No value symbol is read, because the
            // production supplies none.
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssignNxt(new global::System.Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, global::Cyvenia.Quartz.UtyExprs.UtyExpr.UtyTrue));
        }

        internal static readonly AssignNextTrueRule AssignNextTrueRuleInstance = new global::Cyvenia.Quartz.Parser.AssignNextTrueRule();
    }

    /// <summary>
    /// The full form of the NewUtyAssignNow case, carrying an explicit value expression.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssignNowRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssignNowRule()
        {
        }

        /// <summary>
        /// Reads the target at position 1 and the value at position 3; position 2 is matched but
        /// not read. For right-hand-side values [e1, s, e2], the result is NewUtyAssignNow((e1,
        /// e2)).
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            // Order matters: item1 is the target and item2 is the value. Both are UtyExpr, so
            // swapping them would still compile but would reverse the assignment.
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssignNow(new global::System.Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, item2));
        }

        internal static readonly AssignNowRule AssignNowRuleInstance = new global::Cyvenia.Quartz.Parser.AssignNowRule();
    }

    /// <summary>
    /// The full form of the NewUtyAssignNxt case, with its two expressions spread further apart in
    /// the production.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssignNextRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssignNextRule()
        {
        }

        /// <summary>
        /// Reads the target at position 3 and the value at position 6. Positions 1, 2, 4 and 5 are
        /// not read. Both values are UtyExpr, so a wrong index fails only at run time, or is not
        /// caught at all if the wrong position also holds a UtyExpr.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(6));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssignNxt(new global::System.Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, item2));
        }

        internal static readonly AssignNextRule AssignNextRuleInstance = new global::Cyvenia.Quartz.Parser.AssignNextRule();
    }

    /// <summary>
    /// An assume whose source text gives no name. The QName comes from Names.NewAssumeName, which
    /// is called once each time this production is reduced.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssumeAnonymousRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssumeAnonymousRule()
        {
        }

        /// <summary>
        /// The expression is at position 3. NewAssumeName is called while the tuple is being built,
        /// so its calls happen in the order the parser reduces these productions.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            // Builds the (QName, UtyExpr) pair that NewUtyAssume takes. The named form below
            // builds the same shape from a parsed name.
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssume(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(global::Cyvenia.Core.Names.NewAssumeName(), item1));
        }

        internal static readonly AssumeAnonymousRule AssumeAnonymousRuleInstance = new global::Cyvenia.Quartz.Parser.AssumeAnonymousRule();
    }

    /// <summary>
    /// The assert counterpart of AssumeAnonymousRule. It has the same expression position (3) but
    /// takes its name from Names.NewAssertName and builds NewUtyAssert.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssertAnonymousRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssertAnonymousRule()
        {
        }

        /// <summary>
        /// Calls NewAssertName once per reduction and pairs the result with the expression at
        /// position 3.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssert(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(global::Cyvenia.Core.Names.NewAssertName(), item1));
        }

        internal static readonly AssertAnonymousRule AssertAnonymousRuleInstance = new global::Cyvenia.Quartz.Parser.AssertAnonymousRule();
    }

    /// <summary>
    /// An assume that carries its own name. The QName is read from the input, and no name generator
    /// is called.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssumeNamedRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssumeNamedRule()
        {
        }

        /// <summary>
        /// The name is at position 1 and the expression at position 5. The anonymous form has its
        /// expression at 3, so the named production has two extra symbols before the expression.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(5));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssume(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, item2));
        }

        internal static readonly AssumeNamedRule AssumeNamedRuleInstance = new global::Cyvenia.Quartz.Parser.AssumeNamedRule();
    }

    /// <summary>
    /// The assert counterpart of AssumeNamedRule, with the same positions (QName at 1, UtyExpr at
    /// 5). It builds NewUtyAssert.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssertNamedRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssertNamedRule()
        {
        }

        /// <summary>
        /// Reads the parsed name and expression and returns them as the pair for NewUtyAssert.
        /// Apart from the case constructor, it matches the named assume action.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(5));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssert(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, item2));
        }

        internal static readonly AssertNamedRule AssertNamedRuleInstance = new global::Cyvenia.Quartz.Parser.AssertNamedRule();
    }

    /// <summary>
    /// Reads the same positions as AssignNowRule (1 and 3) but builds the NewUtyAssignFlw case. The
    /// parser tells the two productions apart by their tokens; nothing here distinguishes them.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssignFlowRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssignFlowRule()
        {
        }

        /// <summary>
        /// Reads the target at 1 and the value at 3 and returns (target, value) for
        /// NewUtyAssignFlw.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssignFlw(new global::System.Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, item2));
        }

        internal static readonly AssignFlowRule AssignFlowRuleInstance = new global::Cyvenia.Quartz.Parser.AssignFlowRule();
    }

    /// <summary>
    /// Reads the same positions as AssignNextRule (3 and 6) but builds NewUtyAssignDrv. A change to
    /// one of these two productions' layout does not change the other's indices.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssignDriveRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AssignDriveRule()
        {
        }

        /// <summary>
        /// Reads two UtyExpr values at positions 3 and 6 and passes them in that order as (target,
        /// value).
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(6));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyAssignDrv(new global::System.Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, item2));
        }

        internal static readonly AssignDriveRule AssignDriveRuleInstance = new global::Cyvenia.Quartz.Parser.AssignDriveRule();
    }

    /// <summary>
    /// The first of seven anonymous constrain actions. Each builds NewUtyConstrain from a (QName,
    /// (bool, bool, bool), UtyExpr) tuple, reads its expression at position 3 and takes its name
    /// from Names.NewAssertName, not NewAssumeName. Only the fixed flag triple differs between
    /// them, and this one passes (true, false, false).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainAnonymousFirstRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainAnonymousFirstRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Position 3 is the only input read, the same as in every anonymous constrain action.
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            // The flag triple is a constant of this class, so the choice of flags is made entirely
            // by which production the parser reduced.
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(global::Cyvenia.Core.Names.NewAssertName(), new global::System.Tuple<bool, bool, bool>(true, false, false), item));
        }

        internal static readonly ConstrainAnonymousFirstRule ConstrainAnonymousFirstRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainAnonymousFirstRule();
    }

    /// <summary>
    /// Passes the flags (false, true, false). Otherwise it matches the other anonymous constrain
    /// actions: the expression at 3 and a name from NewAssertName.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainAnonymousSecondRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainAnonymousSecondRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the expression at position 3 and builds a new flag tuple on each call.
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(global::Cyvenia.Core.Names.NewAssertName(), new global::System.Tuple<bool, bool, bool>(false, true, false), item));
        }

        internal static readonly ConstrainAnonymousSecondRule ConstrainAnonymousSecondRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainAnonymousSecondRule();
    }

    /// <summary>
    /// Passes the flags (false, false, true), setting only the third element.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainAnonymousThirdRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainAnonymousThirdRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the expression at position 3 and pairs it with a fresh call to NewAssertName.
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(global::Cyvenia.Core.Names.NewAssertName(), new global::System.Tuple<bool, bool, bool>(false, false, true), item));
        }

        internal static readonly ConstrainAnonymousThirdRule ConstrainAnonymousThirdRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainAnonymousThirdRule();
    }

    /// <summary>
    /// Passes the flags (true, true, false). The seven anonymous classes cover every combination
    /// with at least one flag set, which is 2^3 − 1 = 7. No action here passes (false, false,
    /// false).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainAnonymousFirstSecondRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainAnonymousFirstSecondRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the expression at position 3; only the flag triple below sets this class apart
            // from its siblings.
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(global::Cyvenia.Core.Names.NewAssertName(), new global::System.Tuple<bool, bool, bool>(true, true, false), item));
        }

        internal static readonly ConstrainAnonymousFirstSecondRule ConstrainAnonymousFirstSecondRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainAnonymousFirstSecondRule();
    }

    /// <summary>
    /// Passes the flags (true, false, true): first and third set, second clear.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainAnonymousFirstThirdRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainAnonymousFirstThirdRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the expression at position 3 and generates the name with NewAssertName.
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(global::Cyvenia.Core.Names.NewAssertName(), new global::System.Tuple<bool, bool, bool>(true, false, true), item));
        }

        internal static readonly ConstrainAnonymousFirstThirdRule ConstrainAnonymousFirstThirdRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainAnonymousFirstThirdRule();
    }

    /// <summary>
    /// Passes the flags (false, true, true): second and third set, first clear.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainAnonymousSecondThirdRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainAnonymousSecondThirdRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the expression at position 3; the flag triple is the only varying part.
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(global::Cyvenia.Core.Names.NewAssertName(), new global::System.Tuple<bool, bool, bool>(false, true, true), item));
        }

        internal static readonly ConstrainAnonymousSecondThirdRule ConstrainAnonymousSecondThirdRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainAnonymousSecondThirdRule();
    }

    /// <summary>
    /// Passes the flags (true, true, true), setting all three.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainAnonymousAllRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainAnonymousAllRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the expression at position 3 and builds the all-true flag tuple on each
            // reduction.
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(3));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(global::Cyvenia.Core.Names.NewAssertName(), new global::System.Tuple<bool, bool, bool>(true, true, true), item));
        }

        internal static readonly ConstrainAnonymousAllRule ConstrainAnonymousAllRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainAnonymousAllRule();
    }

    /// <summary>
    /// The first of seven named constrain actions. They mirror the anonymous set flag for flag, but
    /// read the QName from position 1 and the expression from position 5 instead of generating a
    /// name. This one passes (true, false, false).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainNamedFirstRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainNamedFirstRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // The name is at position 1 and the expression at position 5, the same layout as the
            // named assume and assert actions.
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(5));
            // The tuple order is (name, flags, expression) with the flags in the middle, which is
            // the order NewUtyConstrain expects.
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, new global::System.Tuple<bool, bool, bool>(true, false, false), item2));
        }

        internal static readonly ConstrainNamedFirstRule ConstrainNamedFirstRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainNamedFirstRule();
    }

    /// <summary>
    /// Named constrain with the flags (false, true, false).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainNamedSecondRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainNamedSecondRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the QName at 1 and the UtyExpr at 5; no name generator is called.
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(5));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, new global::System.Tuple<bool, bool, bool>(false, true, false), item2));
        }

        internal static readonly ConstrainNamedSecondRule ConstrainNamedSecondRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainNamedSecondRule();
    }

    /// <summary>
    /// Named constrain with the flags (false, false, true).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainNamedThirdRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainNamedThirdRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the same two positions as the other named constrain actions and differs only
            // in the flag triple.
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(5));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, new global::System.Tuple<bool, bool, bool>(false, false, true), item2));
        }

        internal static readonly ConstrainNamedThirdRule ConstrainNamedThirdRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainNamedThirdRule();
    }

    /// <summary>
    /// Named constrain with the flags (true, true, false).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainNamedFirstSecondRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainNamedFirstSecondRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the parsed name at 1 and the expression at 5.
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(5));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, new global::System.Tuple<bool, bool, bool>(true, true, false), item2));
        }

        internal static readonly ConstrainNamedFirstSecondRule ConstrainNamedFirstSecondRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainNamedFirstSecondRule();
    }

    /// <summary>
    /// Named constrain with the flags (true, false, true).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainNamedFirstThirdRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainNamedFirstThirdRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the name at position 1 and the expression at position 5, then adds the fixed
            // flags.
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(5));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, new global::System.Tuple<bool, bool, bool>(true, false, true), item2));
        }

        internal static readonly ConstrainNamedFirstThirdRule ConstrainNamedFirstThirdRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainNamedFirstThirdRule();
    }

    /// <summary>
    /// Named constrain with the flags (false, true, true).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainNamedSecondThirdRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainNamedSecondThirdRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the same positions as its named siblings; the flag triple is its only
            // difference.
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(5));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, new global::System.Tuple<bool, bool, bool>(false, true, true), item2));
        }

        internal static readonly ConstrainNamedSecondThirdRule ConstrainNamedSecondThirdRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainNamedSecondThirdRule();
    }

    /// <summary>
    /// Named constrain with all three flags set, (true, true, true).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstrainNamedAllRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstrainNamedAllRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Reads the name at 1 and the expression at 5 and pairs them with the all-true triple.
            global::Cyvenia.Core.Names.QName item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
            global::Cyvenia.Quartz.UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyExprs.UtyExpr>(parseState.GetInput(5));
            return global::Cyvenia.Quartz.UtyStmts.UtyAction.NewUtyConstrain(new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::System.Tuple<bool, bool, bool>, global::Cyvenia.Quartz.UtyExprs.UtyExpr>(item1, new global::System.Tuple<bool, bool, bool>(true, true, true), item2));
        }

        internal static readonly ConstrainNamedAllRule ConstrainNamedAllRuleInstance = new global::Cyvenia.Quartz.Parser.ConstrainNamedAllRule();
    }

    /// <summary>
    /// The base case for action lists. It reads no input, so it suits a production with an empty
    /// right-hand side.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyActionListRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EmptyActionListRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Returns the empty FSharpList of UtyAction, boxed. ActionListConsRule later unboxes
            // this value as FSharpList<UtyAction>, so the element type must match exactly, or the
            // unbox throws.
            return global::Microsoft.FSharp.Collections.FSharpList<global::Cyvenia.Quartz.UtyStmts.UtyAction>.Empty;
        }

        internal static readonly EmptyActionListRule EmptyActionListRuleInstance = new global::Cyvenia.Quartz.Parser.EmptyActionListRule();
    }

    /// <summary>
    /// The cons step for action lists. It takes one UtyAction and the already-built rest of the
    /// list and returns the longer list.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ActionListConsRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ActionListConsRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // The action is read from position 1 and the tail from position 3. Because the head
            // comes before the tail in the production, the inner list is reduced first.
            global::Cyvenia.Quartz.UtyStmts.UtyAction item1 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Quartz.UtyStmts.UtyAction>(parseState.GetInput(1));
            global::Microsoft.FSharp.Collections.FSharpList<global::Cyvenia.Quartz.UtyStmts.UtyAction> item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<global::Cyvenia.Quartz.UtyStmts.UtyAction>>(parseState.GetInput(3));
            // Cons prepends in constant time and shares the tail. For actions a then b, the
            // reductions give Empty, then Cons(b, []) = [b], then Cons(a, [b]) = [a; b], so the
            // list keeps source order.
            return global::Microsoft.FSharp.Collections.FSharpList<global::Cyvenia.Quartz.UtyStmts.UtyAction>.Cons(item1, item2);
        }

        internal static readonly ActionListConsRule ActionListConsRuleInstance = new global::Cyvenia.Quartz.Parser.ActionListConsRule();
    }

    /// <summary>
    /// The base case for a list of (UtyExpr, UtyStmt) pairs. It reads no input and returns the
    /// empty list of that exact tuple type.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyPairListRule : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EmptyPairListRule()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Whatever cons step extends this value must unbox it as FSharpList<Tuple<UtyExpr,
            // UtyStmt>>; any other element types make UnboxGeneric throw.
            return global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyStmts.UtyStmt>>.Empty;
        }

        internal static readonly EmptyPairListRule EmptyPairListRuleInstance = new global::Cyvenia.Quartz.Parser.EmptyPairListRule();
    }

    [global::System.Serializable]
    internal sealed partial class CaseListConsBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// The constructor sets nothing up. It is marked DebuggerNonUserCode like the rule
        /// constructors, so debuggers set to Just My Code step over it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CaseListConsBuilder()
        {
        }
    }
}
