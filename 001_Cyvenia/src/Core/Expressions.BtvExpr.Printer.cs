/*
 * Builds a pretty-printer for any BtvExpr as a curried function that takes an int precedence and
 * then a string sink, by switching on the case Tag and wiring the printers of the case's
 * sub-expressions into case-specific printer objects. Sub-printers come from the pprinter members
 * of the child expressions (BtvExpr, NatExpr, IntExpr, BoolExpr, ArrExpr, TupExpr, QName), so
 * reading the property recurses down the whole tree and builds a fresh printer graph each time,
 * with nothing cached. ToString drives the result through Printer.Prn2Str. BtvVar and BtvConst are
 * declared here with the tag values 0 and 1 that the switch expects.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Cyvenia.Core
{
    public static partial class Expressions
    {
        public abstract partial class BtvExpr : IEquatable<BtvExpr>,  IStructuralEquatable, IComparable<BtvExpr>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The getter only assembles function objects; text reaches the sink once the returned
            /// function is given a precedence and then a sink, so building and printing are
            /// separate steps.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> pprinter
            {
                get
                {
                    FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func;
                    // Tag is the union case number fixed by each case's base constructor call, for
                    // example base(0) in BtvVar and base(1) in BtvConst, and each branch casts
                    // this to the matching case type.
                    int tag = Tag;
                    switch (tag)
                    {
                        // Tag 0 and any tag not listed below share this branch and are read as
                        // BtvVar.
                        case 0:
                        default:
                            {
                                var V = this as BtvVar;
                                // Only the qualified name is printed; the optional int in Item2
                                // does not take part in the output.
                                func = V.item1.pprinter;
                                break;
                            }
                        case 1:
                            {
                                var V = this as BtvConst;
                                FSharpList<bool> lit = V.item;
                                // PrnBtvBL yields a printer that takes no precedence, and
                                // ConstPrinter lifts it to the int-first shape that every branch
                                // must return.
                                FSharpFunc<FSharpFunc<string, Unit>, Unit> func1 = StaticEvaluation.PrnBtvBL(lit);
                                func = new ConstPrinter(func1);
                                break;
                            }
                        case 2:
                            {
                                var V = this as BtvOfNat;
                                NatExpr nExpr = V.item1;
                                int num = V.item2;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func2 = nExpr.pprinter;
                                FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> funcs;
                                // Numbers are formatted with the invariant culture so the printed
                                // digits and minus sign stay the same whatever the thread's
                                // current culture is.
                                var str = num.ToString(null, CultureInfo.InvariantCulture);
                                var func1 = new LiteralApplier(str);
                                // The list holds the NatExpr printer first and the width text
                                // second; the width is a plain string printer lifted by
                                // PrintFnPrecedenceWrapper so both list elements share the
                                // precedence-taking type.
                                funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(func2, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(new PrintFnPrecedenceWrapper(func1), FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                                func = new Nat2BvPrinter(funcs);
                                break;
                            }
                        case 3:
                            {
                                var V = this as BtvOfInt;
                                IntExpr iExpr = V.item1;
                                int num = V.item2;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func3 = iExpr.pprinter;
                                FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> funcs;
                                var str = num.ToString(null, CultureInfo.InvariantCulture);
                                var func1 = new IntLiteral(str);
                                // Same layout as the NatExpr branch: the IntExpr printer leads and
                                // the invariant-culture number follows, lifted by IntPrinterLift
                                // to the precedence-taking type.
                                funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(func3, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(new IntPrinterLift(func1), FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                                func = new Int2BvPrinter(funcs);
                                break;
                            }
                        case 4:
                            {
                                var V = this as BtvOfBoolTup;

                                FSharpList<BoolExpr> ls = V.item;
                                // A single shared selector instance is used for the mapping, so no
                                // per-call state is captured for the tuple elements.
                                var func1 = BoolExprPrinterSelector.Instance;
                                // Printer.prnMap applies the selector to the BoolExpr list, and
                                // the resulting printers go to BoolTupPrinter in the list's order.
                                var funcs = Printer.prnMap(func1, ls);
                                func = new BoolTupPrinter(funcs);
                                break;
                            }
                        case 5:
                            {
                                var V = this as BtvOfBoolArr;
                                Names.QName qn = V.item1;
                                // The array's qualified name is the only part printed, wrapped as
                                // a one-element list.
                                var funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(qn.pprinter, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty);
                                func = new Arr2BvPrinter(funcs);
                                break;
                            }
                        case 6:
                            {
                                var V = this as BtvNeg;
                                BtvExpr bExpr = V.item;
                                // Negation holds a single operand, so the child's printer is
                                // handed over directly rather than in a list.
                                func = new NegPrinter(bExpr.pprinter);
                                break;
                            }
                        case 7:
                            {
                                var V = this as BtvConj;
                                // The local names are crossed: bExpr1 holds item2 and bExpr2 holds
                                // item1, so the constructor below receives item1's printer first
                                // and item2's second, keeping source operand order.
                                BtvExpr bExpr1 = V.item2;
                                BtvExpr bExpr2 = V.item1;
                                func = new AndInfixPrinter(bExpr2.pprinter, bExpr1.pprinter);
                                break;
                            }
                        case 8:
                            {
                                var V = this as BtvDisj;
                                BtvExpr bExpr1 = V.item2;
                                BtvExpr bExpr2 = V.item1;
                                // The binary branches for disjunction, implication, equivalence
                                // and append all follow this same crossed-name pattern, passing
                                // item1's printer before item2's.
                                func = new DisjPrinter(bExpr2.pprinter, bExpr1.pprinter);
                                break;
                            }
                        case 9:
                            {
                                var V = this as BtvImpl;
                                BtvExpr bExpr1 = V.item2;
                                BtvExpr bExpr2 = V.item1;
                                func = new ImplPrinter(bExpr2.pprinter, bExpr1.pprinter);
                                break;
                            }
                        case 10:
                            {
                                var V = this as BtvEqv;
                                BtvExpr bExpr1 = V.item2;
                                BtvExpr bExpr2 = V.item1;
                                func = new EqvPrinter(bExpr2.pprinter, bExpr1.pprinter);
                                break;
                            }
                        case 11:
                            {
                                var V = this as BtvAppend;
                                BtvExpr bExpr1 = V.item2;
                                BtvExpr bExpr2 = V.item1;
                                func = new AppendPrinter(bExpr2.pprinter, bExpr1.pprinter);
                                break;
                            }
                        case 12:
                            {
                                var V = this as BtvSegment;
                                BtvExpr bExpr = V.item1;
                                // item2 and item3 are the two integers of the segment; each is
                                // formatted separately and wrapped in its own precedence adapter.
                                int num = V.item2;
                                int num1 = V.item3;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func2 = bExpr.pprinter;
                                FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> funcs;
                                var str = num.ToString(null, CultureInfo.InvariantCulture);
                                FSharpFunc<FSharpFunc<string, Unit>, Unit> func1 = new SegmentStartText(str);
                                var func3 = new PrecedenceWrapper(func1);
                                var str1 = num1.ToString(null, CultureInfo.InvariantCulture);
                                func1 = new SegmentCountText(str1);
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func4 = new PrecedenceForwarder(func1);
                                // The two numbers are joined by InfixColonPrinter with item2 on
                                // the left and item3 on the right; for item2 = 3 and item3 = 4 the
                                // two text printers carry "3" and "4".
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func5 = new InfixColonPrinter(func3, func4);
                                // The list puts the operand expression first and the braced number
                                // pair second, and SegmentListPrinter receives both.
                                funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(func2, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(new BracedPrinter2(func5), FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                                func = new SegmentListPrinter(funcs);
                                break;
                            }
                        case 13:
                            {
                                var V = this as BtvReverse;
                                BtvExpr bExpr = V.item;
                                // Reverse, like Next and Cont further down, takes a one-element
                                // list holding just the operand's printer.
                                var funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(bExpr.pprinter, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty);
                                func = new ReverseFunctionPrinter(funcs);
                                break;
                            }
                        case 14:
                            {
                                var V = this as BtvReplicate;
                                BoolExpr bExpr = V.item1;
                                int num = V.item2;
                                // The replicated operand is a BoolExpr, not a BtvExpr, so its
                                // printer comes from BoolExpr.pprinter.
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func2 = bExpr.pprinter;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func5;
                                var str = num.ToString(null, CultureInfo.InvariantCulture);
                                var func1 = new ReplicateCountText(str);
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func3 = new PrecedenceRelay(func1);
                                // Unlike most branches no list is built here: the BoolExpr printer
                                // and the count are paired directly by InfixPairPrinter, and the
                                // pair is then wrapped by BraceGroupPrinter.
                                func5 = new InfixPairPrinter(func2, func3);
                                func = new BraceGroupPrinter(func5);
                                break;
                            }
                        case 15:
                            {
                                var V = this as BtvZeroAdjust;
                                // In this case the number is item1 and the expression is item2,
                                // yet the expression's printer still goes first in the list and
                                // the number second.
                                BtvExpr bExpr = V.item2;
                                int num = V.item1;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func2 = bExpr.pprinter;
                                FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> funcs;
                                var str = num.ToString(null, CultureInfo.InvariantCulture);
                                var func1 = new StringTextPrinter(str);
                                funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(func2, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(new PrecedenceHolder(func1), FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                                func = new ZeroAdjustPrinter(funcs);
                                break;
                            }
                        case 16:
                            {
                                var V = this as BtvSignAdjust;
                                // Field order matches the previous case: item1 is the int and
                                // item2 the operand, with the operand's printer placed first.
                                BtvExpr bExpr = V.item2;
                                int num = V.item1;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func2 = bExpr.pprinter;
                                FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> funcs;
                                var str = num.ToString(null, CultureInfo.InvariantCulture);
                                var func1 = new SignAdjustText(str);
                                funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(func2, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(new PrecedenceCarrier(func1), FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                                func = new SignAdjustPrinter(funcs);
                                break;
                            }
                        case 17:
                            {
                                var V = this as BtvIte;
                                // The condition is item1, a BoolExpr, while item2 and item3 are
                                // the two BtvExpr branches; their printers go to ItePartsPrinter
                                // in the order item1, item2, item3.
                                BtvExpr bExpr1 = V.item3;
                                BtvExpr bExpr = V.item2;
                                BoolExpr bExpr2 = V.item1;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func2 = bExpr2.pprinter;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func1 = bExpr.pprinter;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func4 = bExpr1.pprinter;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func5 = new ItePartsPrinter(func2, func1, func4);
                                func = new ItePrinter(func5);
                                break;
                            }
                        case 18:
                            {
                                var V = this as BtvCase;
                                BtvExpr bExpr = V.item2;
                                // item1 holds the guarded entries as BoolExpr and BtvExpr pairs;
                                // item2 is the trailing expression printed after them.
                                FSharpList<Tuple<BoolExpr, BtvExpr>> ls = V.item1;
                                FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> funcs;
                                // The mapping function keeps a reference to this expression and is
                                // applied by Printer.prnMap to each pair in item1.
                                var func1 = new CaseExpressionPrinter(this);
                                funcs = Printer.prnMap(func1, ls);
                                FSharpFunc<FSharpFunc<string, Unit>, Unit> func5 = CaseTable.Instance;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func3 = new CaseDefaultPrinter(func5);
                                var func2 = bExpr.pprinter;
                                // Operators.op_Append concatenates two F# lists, so item2's entry
                                // always comes last, after all mapped pairs; with an empty item1
                                // the printer list holds only that one entry.
                                var funcs1 = Operators.op_Append(funcs, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(new CaseEntryPrinter(func3, func2), FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                                func = new CasePrinter2(funcs1);
                                break;
                            }
                        case 19:
                            {
                                var V = this as BtvNext;
                                BtvExpr bExpr = V.item;
                                // Next has one operand, passed as a one-element list in the same
                                // way as Reverse and Cont.
                                var funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(bExpr.pprinter, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty);
                                func = new NextPrinter2(funcs);
                                break;
                            }
                        case 20:
                            {
                                var V = this as BtvCont;
                                BtvExpr bExpr = V.item;
                                var funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(bExpr.pprinter, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty);
                                func = new ContPrinter(funcs);
                                break;
                            }
                        case 21:
                            {
                                var V = this as BtvArrAcc;
                                NatExpr nExpr = V.item2;
                                ArrExpr aExpr = V.item1;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func2 = aExpr.pprinter;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func1 = nExpr.pprinter;
                                // The array printer leads the list and the NatExpr index follows,
                                // wrapped by BracketedPrinter2 before it is added.
                                var funcs = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(func2, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(new BracketedPrinter2(func1), FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                                func = new ArrAccPrinter(funcs);
                                break;
                            }
                        case 22:
                            {
                                var V = this as BtvTupAcc;
                                TupExpr tExpr = V.item1;
                                int num = V.item2;
                                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func2 = tExpr.pprinter;
                                var str = num.ToString(null, CultureInfo.InvariantCulture);
                                // The tuple position item2 is printed as invariant-culture text
                                // and wrapped in a holder so it fits the precedence-taking type on
                                // the right of DotInfixPrinter2; position 2 becomes the text "2".
                                var func1 = new LiteralStringPrinter3(str);
                                var func3 = new PrecedenceIgnoringFnHolder(func1);
                                func = new DotInfixPrinter2(func2, func3);
                                break;
                            }
                    }
                    // Every branch assigns func exactly once before breaking, so the returned
                    // printer is always set on the paths above.
                    return func;
                }
            }

            /// <summary>
            /// Combines a BoolExpr printer on the left and a BtvExpr printer on the right into one
            /// infix printer; it reads only its arguments, not this instance's fields.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> pprinterCase(BoolExpr t1, BtvExpr t2)
            {
                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func = t1.pprinter;
                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> func1 = t2.pprinter;
                return new AnnotationInfixPrinter(func, func1);
            }

            /// <summary>
            /// Passes 1000 as the outermost precedence, and Prn2Str collects what the printer
            /// writes into a string, so ToString and pprinter always give the same text.
            /// </summary>
            public override string ToString()
            {
                return Printer.Prn2Str(pprinter.Invoke(1000));
            }

            /// <summary>
            /// A null or non-BtvExpr argument reaches the typed overload as null through the
            /// as-cast, so that overload decides the result; being sealed, no case class can change
            /// this routing.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                return Equals(obj as BtvExpr);
            }

            /// <summary>
            /// Union case with tag 0 that holds a qualified name and an optional int; in the
            /// debugger it is shown through BtvVarDebugView and __DebugDisplay instead of its raw
            /// fields.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(BtvVarDebugView))]
            public class BtvVar : BtvExpr
            {
                /// <summary>
                /// The raw fields are hidden from the debugger's variable view; the Item1 and Item2
                /// properties expose the same values.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Names.QName item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<int> item2;

                /// <summary>
                /// DynamicDependency tells the trimmer that this constructor needs BtvExpr's public
                /// and non-public fields and properties, so they are kept when the assembly is
                /// trimmed.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
                [DebuggerNonUserCode]
                internal BtvVar(Names.QName item1, FSharpOption<int> item2)
                    : base(0)
                {
                    // Both fields are readonly and set only here, so a BtvVar never changes after
                    // construction.
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// CompilationMapping marks this property as field 0 of union case 0, matching the
                /// tag passed to the base constructor.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public Names.QName Item1 => this.item1;

                /// <summary>
                /// Field 1 of case 0; the pprinter branch for tag 0 never reads it.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                public FSharpOption<int> Item2 => this.item2;
            }

            /// <summary>
            /// Union case with tag 1 that holds a literal as a list of booleans, which pprinter
            /// prints through StaticEvaluation.PrnBtvBL.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(BtvConstDebugView))]
            public class BtvConst : BtvExpr
            {
                /// <summary>
                /// The stored list is printed in the order it holds, as StaticEvaluation.PrnBtvBL
                /// receives it.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<bool> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
                [DebuggerNonUserCode]
                internal BtvConst(FSharpList<bool> item)
                    : base(1)
                {
                    // The list is stored exactly as passed in, with no length or content check,
                    // and the readonly field keeps it fixed after construction.
                    this.item = item;
                }

                /// <summary>
                /// Marked as field 0 of union case 1, in line with the base(1) call in the
                /// constructor.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public FSharpList<bool> Item => this.item;
            }
        }
    }
}
