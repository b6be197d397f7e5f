/*
 * Wraps small functions as F# function objects so the proof tactics can pass them around as
 * first-class values, in three kinds. Forwarding wrappers take a curried consumer one argument at
 * a time: each factory's Invoke applies its Inner to one argument and wraps the result in the next
 * wrapper down. Predicates look only at the first element of a pair and test whether it is the
 * literal BoolConst(true). Substitution and expansion functions hold a binding map, plus a flag
 * for expansion, and hand each expression to SubstNowBool, SubstNowExpr, ExpBool or ExpExpr.
 * Stateless classes share one static Instance, and RootGoalText alone reads the current proof
 * context when it runs.
 */
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
namespace Cyvenia.Analysis
{
    public static partial class ProofTactics
    {
        /// <summary>
        /// Passes each Expr to Inner unchanged and returns Inner's Unit. QNameExprConsumerFactory
        /// returns this as the last step of a name-then-expression call.
        /// </summary>
        [Serializable]
        internal sealed class ExprConsumer : FSharpFunc<Expr, Unit>
        {
            /// <summary>
            /// Set once by the constructor and read on every Invoke. A null value here makes Invoke
            /// throw a NullReferenceException.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Expr, Unit> Inner;
            [DebuggerNonUserCode]
            internal ExprConsumer(FSharpFunc<Expr, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(Expr expr)
            {
                return Inner.Invoke(expr);
            }
        }

        /// <summary>
        /// Handles a two-argument curried call one argument at a time. Invoke(name) calls Inner
        /// with the name, and the returned function is wrapped so that the Expr goes through
        /// ExprConsumer. Nothing is cached, so Inner runs again for each Invoke, even with the same
        /// name.
        /// </summary>
        [Serializable]
        internal sealed class QNameExprConsumerFactory : FSharpFunc<QName, FSharpFunc<Expr, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<QName, FSharpFunc<Expr, Unit>> Inner;
            [DebuggerNonUserCode]
            internal QNameExprConsumerFactory(FSharpFunc<QName, FSharpFunc<Expr, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<Expr, Unit> Invoke(QName name)
            {
                // The name is applied here, so any work Inner does on receiving a name happens
                // before any expression arrives.
                var consumer = Inner.Invoke(name);
                return new ExprConsumer(consumer);
            }
        }

        /// <summary>
        /// Forwards in the same way as ExprConsumer. QNameExprSinkFactory hands out this type, so
        /// the two chains stay apart by type even though they behave alike.
        /// </summary>
        [Serializable]
        internal sealed class ExprSink : FSharpFunc<Expr, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Expr, Unit> Inner;
            [DebuggerNonUserCode]
            internal ExprSink(FSharpFunc<Expr, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(Expr expr)
            {
                return Inner.Invoke(expr);
            }
        }

        /// <summary>
        /// Does the same one-argument step as QNameExprConsumerFactory, but wraps the result in
        /// ExprSink instead of ExprConsumer.
        /// </summary>
        [Serializable]
        internal sealed class QNameExprSinkFactory : FSharpFunc<QName, FSharpFunc<Expr, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<QName, FSharpFunc<Expr, Unit>> Inner;
            [DebuggerNonUserCode]
            internal QNameExprSinkFactory(FSharpFunc<QName, FSharpFunc<Expr, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<Expr, Unit> Invoke(QName name)
            {
                // Inner gets the name now. The Expr half is applied later, when the caller invokes
                // the returned ExprSink.
                var consumer = Inner.Invoke(name);
                return new ExprSink(consumer);
            }
        }

        /// <summary>
        /// The innermost level of the four-level chain started by IntProofTreeNodeConsumerFactory.
        /// It applies the last string to Inner, which runs the consumer's actual effect.
        /// </summary>
        [Serializable]
        internal sealed class StringConsumer : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;
            [DebuggerNonUserCode]
            internal StringConsumer(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Takes the first of two strings. It applies Inner to that string and wraps the function
        /// that comes back in StringConsumer, which waits for the second string.
        /// </summary>
        [Serializable]
        internal sealed class StringPairConsumerFactory : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
            [DebuggerNonUserCode]
            internal StringPairConsumerFactory(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                var consumer = Inner.Invoke(text);
                return new StringConsumer(consumer);
            }
        }

        /// <summary>
        /// Takes a ProofTreeNode, applies Inner to it, and returns a StringPairConsumerFactory for
        /// the two strings that follow.
        /// </summary>
        [Serializable]
        internal sealed class ProofTreeNodeStringConsumerFactory : FSharpFunc<ProofTreeNode, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<ProofTreeNode, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;
            [DebuggerNonUserCode]
            internal ProofTreeNodeStringConsumerFactory(FSharpFunc<ProofTreeNode, FSharpFunc<string, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(ProofTreeNode node)
            {
                var consumer = Inner.Invoke(node);
                return new StringPairConsumerFactory(consumer);
            }
        }

        /// <summary>
        /// Entry point of the int, node, string, string chain. For example, Invoke(3) calls
        /// Inner(3) and wraps the result in ProofTreeNodeStringConsumerFactory, and Invoke(node)
        /// then gives a StringPairConsumerFactory. Invoke("a") gives a StringConsumer, and
        /// Invoke("b") finally runs the function Inner built with the string "b". Each level calls
        /// its own Inner exactly once per Invoke.
        /// </summary>
        [Serializable]
        internal sealed class IntProofTreeNodeConsumerFactory : FSharpFunc<int, FSharpFunc<ProofTreeNode, FSharpFunc<string, FSharpFunc<string, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<ProofTreeNode, FSharpFunc<string, FSharpFunc<string, Unit>>>> Inner;
            [DebuggerNonUserCode]
            internal IntProofTreeNodeConsumerFactory(FSharpFunc<int, FSharpFunc<ProofTreeNode, FSharpFunc<string, FSharpFunc<string, Unit>>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<ProofTreeNode, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(int index)
            {
                var consumer = Inner.Invoke(index);
                return new ProofTreeNodeStringConsumerFactory(consumer);
            }
        }

        /// <summary>
        /// Turns a root-goal index into that goal's label text. GetRootGoal first maps the index to
        /// a key, and that key picks the node out of CurrProofContext.ProofTree.
        /// </summary>
        [Serializable]
        internal sealed class RootGoalText : FSharpFunc<int, string>
        {
            [DebuggerNonUserCode]
            internal RootGoalText()
            {
            }
            public override string Invoke(int i)
            {
                // Throws when the root goal's Label is None, since OptionModule.GetValue has no
                // fallback; the callback only suits goals that already carry label text.
                // GetRootGoal(i) must give a key present in CurrProofContext.ProofTree, and the lookup
                // reads whatever proof context is current at call time, not when Instance was
                // built.
                return OptionModule.GetValue(CurrProofContext.ProofTree[GetRootGoal(i)].Label);
            }

            /// <summary>
            /// No instance has fields, so one shared object serves every caller and no allocation
            /// is needed per use.
            /// </summary>
            internal static readonly RootGoalText Instance = new RootGoalText();
        }

        /// <summary>
        /// Returns true only when Item1 is structurally equal to BoolConst(true), and Item2 has no
        /// effect on the result. So (BoolConst(true), x) gives true, while a formula that merely
        /// evaluates to true, such as a conjunction of two true constants, gives false.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolBoolPair : FSharpFunc<Tuple<BoolExpr, BoolExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolBoolPair()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, BoolExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                // A new constant is built on each call. The match still succeeds because the
                // comparison is structural equality through the F# generic equality comparer, not
                // a check of reference identity.
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolBoolPair Instance = new IsTrueBoolBoolPair();
        }

        /// <summary>
        /// Holds a binding map from qualified names to expressions and applies
        /// SubstNowBool(Bindings, boolExpr) to each BoolExpr passed in, so the same substitution
        /// can be mapped over many formulas.
        /// </summary>
        [Serializable]
        internal sealed class SubstituteBool : FSharpFunc<BoolExpr, BoolExpr>
        {
            /// <summary>
            /// Read on every Invoke, so reassigning this public field changes the substitution for
            /// all later calls. The FSharpMap itself is immutable.
            /// </summary>
            public FSharpMap<QName, Expr> Bindings;
            [DebuggerNonUserCode]
            internal SubstituteBool(FSharpMap<QName, Expr> bindings)
            {
                this.Bindings = bindings;
            }
            public override BoolExpr Invoke(BoolExpr boolExpr)
            {
                return ProofTactics.SubstNowBool(Bindings, boolExpr);
            }
        }

        /// <summary>
        /// Uses the same literal-true test on a pair whose second element is a BtvExpr. Only the
        /// BoolExpr decides the result.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolBtv : FSharpFunc<Tuple<BoolExpr, BtvExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolBtv()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, BtvExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolBtv Instance = new IsTrueBoolBtv();
        }

        /// <summary>
        /// Uses the literal-true test on a pair of a BoolExpr and a NatExpr, and the NatExpr is not
        /// examined.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolNat : FSharpFunc<Tuple<BoolExpr, NatExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolNat()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, NatExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolNat Instance = new IsTrueBoolNat();
        }

        /// <summary>
        /// Uses the literal-true test on a pair of a BoolExpr and an IntExpr. The result is true
        /// only for BoolConst(true) in the first slot.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolInt : FSharpFunc<Tuple<BoolExpr, IntExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolInt()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, IntExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolInt Instance = new IsTrueBoolInt();
        }

        /// <summary>
        /// Uses the literal-true test on a pair of a BoolExpr and a RealExpr, and the RealExpr does
        /// not affect the answer.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolReal : FSharpFunc<Tuple<BoolExpr, RealExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolReal()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, RealExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolReal Instance = new IsTrueBoolReal();
        }

        /// <summary>
        /// Holds a binding map and applies SubstNowExpr to each Expr it receives. Bool formulas go
        /// through SubstituteBool and SubstNowBool instead.
        /// </summary>
        [Serializable]
        internal sealed class SubstituteExpr : FSharpFunc<Expr, Expr>
        {
            /// <summary>
            /// Read on every call, so a reassigned map affects all later substitutions made by this
            /// object.
            /// </summary>
            public FSharpMap<QName, Expr> Bindings;
            [DebuggerNonUserCode]
            internal SubstituteExpr(FSharpMap<QName, Expr> bindings)
            {
                this.Bindings = bindings;
            }
            public override Expr Invoke(Expr expr)
            {
                return ProofTactics.SubstNowExpr(Bindings, expr);
            }
        }

        /// <summary>
        /// Uses the literal-true test on a pair of a BoolExpr and an ArrExpr. Only Item1 is
        /// compared.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolArr : FSharpFunc<Tuple<BoolExpr, ArrExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolArr()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, ArrExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolArr Instance = new IsTrueBoolArr();
        }

        /// <summary>
        /// Does the same as SubstituteExpr: it calls SubstNowExpr with its captured map, so two
        /// objects given equal maps give the same results.
        /// </summary>
        [Serializable]
        internal sealed class SubstituteExprMap : FSharpFunc<Expr, Expr>
        {
            public FSharpMap<QName, Expr> Bindings;
            [DebuggerNonUserCode]
            internal SubstituteExprMap(FSharpMap<QName, Expr> bindings)
            {
                this.Bindings = bindings;
            }
            public override Expr Invoke(Expr expr)
            {
                return ProofTactics.SubstNowExpr(Bindings, expr);
            }
        }

        /// <summary>
        /// Uses the literal-true test on a pair of a BoolExpr and a TupExpr, and the TupExpr is
        /// ignored.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolTup : FSharpFunc<Tuple<BoolExpr, TupExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolTup()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, TupExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolTup Instance = new IsTrueBoolTup();
        }

        /// <summary>
        /// Does the same test as IsTrueBoolBoolPair on the same pair type. The second BoolExpr does
        /// not change the result even if it is itself the literal true.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolBoolTuple : FSharpFunc<Tuple<BoolExpr, BoolExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolBoolTuple()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, BoolExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolBoolTuple Instance = new IsTrueBoolBoolTuple();
        }

        /// <summary>
        /// Holds a flag and a binding map and passes both, in that order, to ExpBool with each
        /// BoolExpr. ExpBool alone decides what Next changes in the expansion.
        /// </summary>
        [Serializable]
        internal sealed class ExpandBool : FSharpFunc<BoolExpr, BoolExpr>
        {
            /// <summary>
            /// Fixed at construction and forwarded unchanged to ExpBool on every call.
            /// </summary>
            public bool Next;
            public FSharpMap<QName, Expr> Bindings;
            [DebuggerNonUserCode]
            internal ExpandBool(bool next, FSharpMap<QName, Expr> bindings)
            {
                this.Next = next;
                this.Bindings = bindings;
            }
            public override BoolExpr Invoke(BoolExpr boolExpr)
            {
                return ProofTactics.ExpBool(Next, Bindings, boolExpr);
            }
        }

        /// <summary>
        /// Uses the literal-true test on a BoolExpr and BtvExpr pair, with the same results as
        /// IsTrueBoolBtv.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolBtvAlt : FSharpFunc<Tuple<BoolExpr, BtvExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolBtvAlt()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, BtvExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolBtvAlt Instance = new IsTrueBoolBtvAlt();
        }

        /// <summary>
        /// Uses the literal-true test on a BoolExpr and NatExpr pair, with the same results as
        /// IsTrueBoolNat.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolNatAlt : FSharpFunc<Tuple<BoolExpr, NatExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolNatAlt()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, NatExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolNatAlt Instance = new IsTrueBoolNatAlt();
        }

        /// <summary>
        /// Uses the literal-true test on a BoolExpr and IntExpr pair, with the same results as
        /// IsTrueBoolInt.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolIntAlt : FSharpFunc<Tuple<BoolExpr, IntExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolIntAlt()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, IntExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolIntAlt Instance = new IsTrueBoolIntAlt();
        }

        /// <summary>
        /// Uses the literal-true test on a BoolExpr and RealExpr pair, with the same results as
        /// IsTrueBoolReal.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolRealAlt : FSharpFunc<Tuple<BoolExpr, RealExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolRealAlt()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, RealExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolRealAlt Instance = new IsTrueBoolRealAlt();
        }

        /// <summary>
        /// Does for general expressions what ExpandBool does for bool formulas: it calls
        /// ExpExpr(Next, Bindings, expr) with its captured flag and map.
        /// </summary>
        [Serializable]
        internal sealed class ExpandExpr : FSharpFunc<Expr, Expr>
        {
            /// <summary>
            /// Passed on unchanged to ExpExpr. Its meaning is set there, not here.
            /// </summary>
            public bool Next;
            public FSharpMap<QName, Expr> Bindings;
            [DebuggerNonUserCode]
            internal ExpandExpr(bool next, FSharpMap<QName, Expr> bindings)
            {
                this.Next = next;
                this.Bindings = bindings;
            }
            public override Expr Invoke(Expr expr)
            {
                return ProofTactics.ExpExpr(Next, Bindings, expr);
            }
        }

        /// <summary>
        /// Uses the literal-true test on a BoolExpr and ArrExpr pair, with the same results as
        /// IsTrueBoolArr.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolArrAlt : FSharpFunc<Tuple<BoolExpr, ArrExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolArrAlt()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, ArrExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolArrAlt Instance = new IsTrueBoolArrAlt();
        }

        /// <summary>
        /// Calls ExpExpr with its captured flag and map just as ExpandExpr does, so equal
        /// constructor arguments give equal results.
        /// </summary>
        [Serializable]
        internal sealed class ExpandExprAlt : FSharpFunc<Expr, Expr>
        {
            public bool Next;
            public FSharpMap<QName, Expr> Bindings;
            [DebuggerNonUserCode]
            internal ExpandExprAlt(bool next, FSharpMap<QName, Expr> bindings)
            {
                this.Next = next;
                this.Bindings = bindings;
            }
            public override Expr Invoke(Expr expr)
            {
                return ProofTactics.ExpExpr(Next, Bindings, expr);
            }
        }

        /// <summary>
        /// Uses the literal-true test on a BoolExpr and TupExpr pair, with the same results as
        /// IsTrueBoolTup. Only BoolConst(true) in the first slot gives true.
        /// </summary>
        [Serializable]
        internal sealed class IsTrueBoolTupAlt : FSharpFunc<Tuple<BoolExpr, TupExpr>, bool>
        {
            [DebuggerNonUserCode]
            internal IsTrueBoolTupAlt()
            {
            }
            public override bool Invoke(Tuple<BoolExpr, TupExpr> tupledArg)
            {
                var e1 = tupledArg.Item1;
                var e2 = tupledArg.Item2;
                var newBoolConst = BoolExpr.NewBoolConst(true);
                return e1.Equals(newBoolConst, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly IsTrueBoolTupAlt Instance = new IsTrueBoolTupAlt();
        }
    }
}
