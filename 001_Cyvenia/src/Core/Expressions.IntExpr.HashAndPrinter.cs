/*
 * Supplies structural hashing, equality entry points and pretty-printing for the IntExpr union of
 * integer expressions, together with the case classes IntVar, IntConst, IntOfNat and IntOfBtv.
 * Every operation switches on Tag. Hashing seeds an accumulator with the case's tag number and
 * folds in each field's hash, recursing into child expressions with the same comparer. pprinter
 * builds a tree of printer functions from the children's own pprinter values and wraps them in a
 * printer specific to the case; ToString runs that tree and collects the text. Each case class
 * stores readonly fields set by an internal constructor that passes its tag to the base, so the
 * Tag read by the switches is fixed per instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
namespace Cyvenia.Core{
    public static partial class Expressions {
        public abstract partial class IntExpr : IEquatable<IntExpr>, IStructuralEquatable, IComparable<IntExpr>, IComparable, IStructuralComparable {
            /// <summary>
            /// Mixes one field hash h into the running accumulator acc. Shifting acc both ways
            /// before adding h makes the result depend on the order in which fields are folded, so
            /// (a, b) and (b, a) usually hash differently.
            /// </summary>
            private static int CombineHash(int acc, int h) {
                // unchecked lets the shifts and additions wrap on overflow instead of throwing,
                // even under a checked build setting. Trace with acc = 1, h = 10: (1 << 6) + (1 >>
                // 2) = 64 + 0 = 64, plus 10 gives 74, and -1640531527 + 74 = -1640531453.
                return unchecked(-1640531527 + (h + ((acc << 6) + (acc >> 2))));
            }
            /// <summary>
            /// Structural hash that passes the caller's comparer into every child, so nested
            /// expressions, lists and options all hash by the same rules. The seed i is the case
            /// tag, so cases whose fields hash alike still differ: IntAdd(a, b) starts from 5 and
            /// IntSub(a, b) starts from 6.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (((object)this) != null) {
                    var i = 0;
                    // Cases 1 to 15 have their own arms. Tag 0, which the IntVar constructor sets,
                    // falls to default and is cast to IntVar.
                    switch (Tag) {
                    default: {
                            var b = (IntExpr.IntVar)this;
                            i = 0;
                            // item2 is an F# option, and None is represented as null, so its hash
                            // goes through the generic F# hashing helper with the same comparer
                            // rather than through a method call on the value itself.
                            i = CombineHash(i, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, b.item2));
                            // Fields are folded from last to first, here item2 before item1. Every
                            // arm repeats this order, and changing it would change every stored
                            // hash value.
                            i = CombineHash(i, b.item1.GetHashCode(comp));
                            return i;
                        }
                    case 1: {
                            var c = (IntExpr.IntConst)this;
                            i = 1;
                            // A constant's only input is its bool list, hashed with the comparer
                            // so that equal lists give equal hashes.
                            i = CombineHash(i, c.item.GetHashCode(comp));
                            return i;
                        }
                    case 2: {
                            var d = (IntExpr.IntOfNat)this;
                            i = 2;
                            i = CombineHash(i, d.item.GetHashCode(comp));
                            return i;
                        }
                    case 3: {
                            var e = (IntExpr.IntOfBtv)this;
                            i = 3;
                            i = CombineHash(i, e.item.GetHashCode(comp));
                            return i;
                        }
                    case 4: {
                            var f = (IntExpr.IntSat)this;
                            i = 4;
                            // The two-field arms (IntSat, the arithmetic cases, IntCase and
                            // IntArrAcc) all fold item2 and then item1 after the tag seed.
                            i = CombineHash(i, f.item2.GetHashCode(comp));
                            i = CombineHash(i, f.item1.GetHashCode(comp));
                            return i;
                        }
                    case 5: {
                            var g = (IntExpr.IntAdd)this;
                            i = 5;
                            i = CombineHash(i, g.item2.GetHashCode(comp));
                            i = CombineHash(i, g.item1.GetHashCode(comp));
                            return i;
                        }
                    case 6: {
                            var h = (IntExpr.IntSub)this;
                            i = 6;
                            i = CombineHash(i, h.item2.GetHashCode(comp));
                            i = CombineHash(i, h.item1.GetHashCode(comp));
                            return i;
                        }
                    case 7: {
                            var i0 = (IntExpr.IntMul)this;
                            i = 7;
                            i = CombineHash(i, i0.item2.GetHashCode(comp));
                            i = CombineHash(i, i0.item1.GetHashCode(comp));
                            return i;
                        }
                    case 8: {
                            var i1 = (IntExpr.IntDiv)this;
                            i = 8;
                            i = CombineHash(i, i1.item2.GetHashCode(comp));
                            i = CombineHash(i, i1.item1.GetHashCode(comp));
                            return i;
                        }
                    case 9: {
                            var i2 = (IntExpr.IntMod)this;
                            i = 9;
                            i = CombineHash(i, i2.item2.GetHashCode(comp));
                            i = CombineHash(i, i2.item1.GetHashCode(comp));
                            return i;
                        }
                    case 10: {
                            var i3 = (IntExpr.IntIte)this;
                            i = 10;
                            // The if-then-else case folds three fields in the order item3, item2,
                            // item1, so swapping its two branch expressions changes the hash.
                            i = CombineHash(i, i3.item3.GetHashCode(comp));
                            i = CombineHash(i, i3.item2.GetHashCode(comp));
                            i = CombineHash(i, i3.item1.GetHashCode(comp));
                            return i;
                        }
                    case 11: {
                            var i4 = (IntExpr.IntCase)this;
                            i = 11;
                            // item1 is the list of condition and value pairs and item2 is the
                            // trailing expression. Each is hashed as a whole value through its own
                            // GetHashCode.
                            i = CombineHash(i, i4.item2.GetHashCode(comp));
                            i = CombineHash(i, i4.item1.GetHashCode(comp));
                            return i;
                        }
                    // Single-child cases such as this one and IntCont hash only their child after
                    // the tag seed.
                    case 12: {
                            var i5 = (IntExpr.IntNext)this;
                            i = 12;
                            i = CombineHash(i, i5.item.GetHashCode(comp));
                            return i;
                        }
                    case 13: {
                            var i6 = (IntExpr.IntCont)this;
                            i = 13;
                            i = CombineHash(i, i6.item.GetHashCode(comp));
                            return i;
                        }
                    case 14: {
                            var i7 = (IntExpr.IntArrAcc)this;
                            i = 14;
                            i = CombineHash(i, i7.item2.GetHashCode(comp));
                            i = CombineHash(i, i7.item1.GetHashCode(comp));
                            return i;
                        }
                    // Index access on a tuple expression. The position is a plain int, unlike
                    // every other field in this method.
                    case 15: {
                            var i8 = (IntExpr.IntTupAcc)this;
                            i = 15;
                            // item2 is combined as its own value, without calling a hash method.
                            // For example, index 3 from seed 15 gives (15 << 6) + (15 >> 2) = 960
                            // + 3 = 963, plus 3 is 966, and -1640531527 + 966 = -1640530561.
                            i = CombineHash(i, i8.item2);
                            i = CombineHash(i, i8.item1.GetHashCode(comp));
                            return i;
                        }
                    }
                }
                return 0;
            }
            /// <summary>
            /// Parameterless hash used by dictionaries and sets. It routes through the F# generic
            /// equality comparer so that it agrees with the comparer-based overload, and sealed
            /// keeps every case class on this single definition.
            /// </summary>
            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Equality entry point for IStructuralEquatable. Any obj that is not an IntExpr, null
            /// included, is unequal; an IntExpr is handed to the typed overload with the same
            /// comparer.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                var other = obj as IntExpr;
                if (((object)other) != null) {
                    return Equals(other, comp);
                }
                return false;
            }
            /// <summary>
            /// Builds the printer for this expression: a curried function that takes an int and
            /// then a string sink callback. Each case takes its children's pprinter values and
            /// wraps them in a case-specific printer. Nothing is printed until the result is
            /// invoked, and every read of this property constructs a fresh printer tree by
            /// recursing through the whole expression.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> pprinter {
                get { switch (Tag) {
                    // A variable prints through its qualified name's own printer.
                    default: {
                            var t = (IntExpr.IntVar)this;
                            return t.item1.pprinter;
                        }
                    case 1: {
                            var t = (IntExpr.IntConst)this;
                            FSharpList<bool> s = t.item;
                            FSharpFunc<FSharpFunc<string, Unit>, Unit> t_3;
                            // StaticEvaluation.BL2IntDecStrSign turns the bool list into text,
                            // with "" and "-" as its first two arguments. The string is then
                            // wrapped first as an identifier and then in a PrecedenceProvider, so
                            // it takes the same int-first shape as every other printer.
                            string vd = StaticEvaluation.BL2IntDecStrSign("", "-", s);
                            t_3 = new Expressions.IdentifierPrinter(vd);
                            return new Expressions.PrecedenceProvider(t_3);
                        }
                    case 2: {
                            var t = (IntExpr.IntOfNat)this;
                            NatExpr v = t.item;
                            // The natural-number operand's printer is placed in a one-element
                            // list, which serves as the argument list of Nat2IntCallPrinter.
                            var s = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(v.pprinter, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty);
                            return new Expressions.Nat2IntCallPrinter(s);
                        }
                    case 3: {
                            var t = (IntExpr.IntOfBtv)this;
                            BtvExpr v = t.item;
                            // The same one-element argument list is built here, holding the
                            // BtvExpr operand's printer for Bv2IntCallPrinter.
                            var s = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(v.pprinter, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty);
                            return new Expressions.Bv2IntCallPrinter(s);
                        }
                    case 4: {
                            var t = (IntExpr.IntSat)this;
                            IntExpr e = t.item2;
                            FSharpList<bool> s = t.item1;
                            FSharpFunc<FSharpFunc<string, Unit>, Unit> t_1;
                            // StaticEvaluation.BL2NatDecStr turns the bool list item1 into text.
                            // That text is printed as a symbol and adapted by PrecedenceSelector
                            // so it can sit in the argument list.
                            string vd = StaticEvaluation.BL2NatDecStr(s);
                            t_1 = new Expressions.SymbolPrinter(vd);
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> vy = new Expressions.PrecedenceSelector(t_1);
                            // The argument list holds item1's text first and item2's printer
                            // second, which is the reverse of the order used when hashing these
                            // fields.
                            FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> u = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(vy, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(e.pprinter, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                            return new Expressions.SatCallPrinter(u);
                        }
                    case 5: {
                            var t = (IntExpr.IntAdd)this;
                            IntExpr v = t.item2;
                            IntExpr vz = t.item1;
                            // item1 is the left operand and item2 the right. The same pairing is
                            // used for subtraction, multiplication, division and modulo, so
                            // swapping v_1 and v_2 in any of them would swap the printed operands.
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_1 = vz.pprinter;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_2 = v.pprinter;
                            return new Expressions.AddPrinter(v_1, v_2);
                        }
                    case 6: {
                            var t = (IntExpr.IntSub)this;
                            IntExpr v = t.item2;
                            IntExpr vz = t.item1;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_1 = vz.pprinter;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_2 = v.pprinter;
                            return new Expressions.SubtractPrinter(v_1, v_2);
                        }
                    case 7: {
                            var t = (IntExpr.IntMul)this;
                            IntExpr v = t.item2;
                            IntExpr vz = t.item1;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_1 = vz.pprinter;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_2 = v.pprinter;
                            return new Expressions.MultiplyPrinter2(v_1, v_2);
                        }
                    case 8: {
                            var t = (IntExpr.IntDiv)this;
                            IntExpr v = t.item2;
                            IntExpr vz = t.item1;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_1 = vz.pprinter;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_2 = v.pprinter;
                            return new Expressions.DividePrinter2(v_1, v_2);
                        }
                    case 9: {
                            var t = (IntExpr.IntMod)this;
                            IntExpr v = t.item2;
                            IntExpr vz = t.item1;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_1 = vz.pprinter;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_2 = v.pprinter;
                            return new Expressions.ModuloPrinter2(v_1, v_2);
                        }
                    // item1 is the BoolExpr condition, item2 the first branch and item3 the
                    // second.
                    case 10: {
                            var t = (IntExpr.IntIte)this;
                            IntExpr v = t.item3;
                            IntExpr v2 = t.item2;
                            BoolExpr v3 = t.item1;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_1 = v3.pprinter;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> t_2 = v2.pprinter;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> t_4 = v.pprinter;
                            // The three printers are passed to TernaryPrinter3 in the order
                            // condition, first branch, second branch, and OperandHolder wraps the
                            // result.
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_2 = new Expressions.TernaryPrinter3(v_1, t_2, t_4);
                            return new Expressions.OperandHolder(v_2);
                        }
                    case 11: {
                            var t = (IntExpr.IntCase)this;
                            IntExpr v = t.item2;
                            FSharpList<Tuple<BoolExpr, IntExpr>> v2 = t.item1;
                            // Printer.prnMap turns each condition and value pair into one arm
                            // printer, using a CaseFactory built on this expression.
                            FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> e = Printer.prnMap<Tuple<BoolExpr, IntExpr>, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>(new Expressions.CaseFactory(this), v2);
                            FSharpFunc<FSharpFunc<string, Unit>, Unit> t_1 = Expressions.DefaultPrinter3.Instance;
                            // The default arm's label comes from DefaultPrinter3.Instance and is
                            // wrapped so it takes the same int-first shape as the other arm
                            // printers.
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> defaultLabel = new Expressions.ConstantPrinterFn(t_1);
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_1 = v.pprinter;
                            // The default arm, with its label joined to item2's printer by
                            // ColonInfixPrinter, is appended after all mapped arms, so it always
                            // prints last. If the pair list is empty, the default arm is the only
                            // arm.
                            FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> arms = Operators.op_Append<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>(e, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(new Expressions.ColonInfixPrinter(defaultLabel, v_1), FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                            return new Expressions.CasePrinter3(arms);
                        }
                    case 12: {
                            var t = (IntExpr.IntNext)this;
                            IntExpr v = t.item;
                            var s = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(v.pprinter, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty);
                            // The operand's printer goes in a one-element list for NextPrinter4;
                            // the IntCont case below follows the same pattern with ContPrinter2.
                            return new Expressions.NextPrinter4(s);
                        }
                    case 13: {
                            var t = (IntExpr.IntCont)this;
                            IntExpr v = t.item;
                            var s = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(v.pprinter, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty);
                            return new Expressions.ContPrinter2(s);
                        }
                    case 14: {
                            var t = (IntExpr.IntArrAcc)this;
                            NatExpr e = t.item2;
                            ArrExpr v2 = t.item1;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v_1 = v2.pprinter;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v = e.pprinter;
                            // The array's printer comes first in the list and the NatExpr index,
                            // wrapped in BracketedPrinter3, comes second.
                            FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> s = FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(v_1, FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Cons(new Expressions.BracketedPrinter3(v), FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>.Empty));
                            return new Expressions.SeqPrinter2(s);
                        }
                    case 15: {
                            var t = (IntExpr.IntTupAcc)this;
                            TupExpr r = t.item1;
                            int vz = t.item2;
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> v = r.pprinter;
                            // The tuple position is formatted with the invariant culture, so
                            // position 2 reads "2" regardless of the current locale.
                            string s = vz.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            FSharpFunc<FSharpFunc<string, Unit>, Unit> t_1 = new Expressions.StringPrinter2(s);
                            // The constant string is lifted to the int-first printer shape so
                            // DotInfixPrinter3 can take it as its right operand.
                            FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> t_2 = new Expressions.PrinterFnWrapper(t_1);
                            // The tuple's printer is the left operand and the position is the
                            // right.
                            return new Expressions.DotInfixPrinter3(v, t_2);
                        }
                    }
                }
            }
            /// <summary>
            /// Printer for one case arm. AnnotationPrinter combines the condition's printer and the
            /// value's printer, with the condition first.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> pprinterCase(BoolExpr t1, IntExpr t2) {
                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> t = t1.pprinter;
                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> t_1 = t2.pprinter;
                return new Expressions.AnnotationPrinter(t, t_1);
            }
            public override string ToString() {
                // Runs the printer with 1000 as its int argument and collects the sink's output
                // into a string through Printer.Prn2Str. Each call rebuilds the whole printer
                // tree.
                return Printer.Prn2Str(pprinter.Invoke(1000));
            }
            /// <summary>
            /// Object equality: a non-IntExpr or null gives false, and anything else goes to the
            /// typed Equals(IntExpr). It is sealed, like GetHashCode, so the two stay paired for
            /// every case.
            /// </summary>
            public sealed override bool Equals(object obj) {
                var other = obj as IntExpr;
                if (((object)other) != null) {
                    return Equals(other);
                }
                return false;
            }
            /// <summary>
            /// Case with tag 0: a variable made of a qualified name and an optional bool list. Its
            /// only constructor is internal and passes 0 to the base, so the switches above send it
            /// to their default arms.
            /// </summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class IntVar : IntExpr {
                /// <summary>
                /// The raw fields are hidden from the debugger; the Item1 and Item2 properties
                /// expose the same values.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly Names.QName item1;
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<FSharpList<bool>> item2;
                /// <summary>
                /// Tells the .NET trimmer to keep IntExpr's public and non-public fields and
                /// properties whenever this constructor is kept.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal IntVar(Names.QName item1, FSharpOption<FSharpList<bool>> item2) : base(0) {
                    // Both fields are assigned once here and are readonly afterwards, so this
                    // node's own parts cannot change after construction.
                    this.item1 = item1;
                    this.item2 = item2;
                }
                /// <summary>
                /// CompilationMapping marks this property as field 0 of union case 0 for F#
                /// reflection.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
                public Names.QName Item1 {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get {
                        return this.item1;
                    }
                }
                /// <summary>
                /// Field 1 of union case 0. It may hold None, which the hashing code above allows
                /// for.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
                public FSharpOption<FSharpList<bool>> Item2 {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get {
                        return this.item2;
                    }
                }
            }
            /// <summary>
            /// Case with tag 1: an integer constant stored as a bool list. It is hashed from that
            /// list and printed through BL2IntDecStrSign.
            /// </summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class IntConst : IntExpr {
                /// <summary>
                /// Hidden from the debugger; the Item property exposes the same list.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly FSharpList<bool> item;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal IntConst(FSharpList<bool> item) : base(1) {
                    this.item = item;
                }
                /// <summary>
                /// Field 0 of union case 1, the only field of the constant.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
                public FSharpList<bool> Item {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get {
                        return this.item;
                    }
                }
            }
            /// <summary>
            /// Case with tag 2: lifts a natural-number expression into an integer expression. Its
            /// single child is hashed and printed recursively.
            /// </summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class IntOfNat : IntExpr {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly NatExpr item;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal IntOfNat(NatExpr item) : base(2) {
                    this.item = item;
                }
                /// <summary>
                /// Field 0 of union case 2.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
                public NatExpr Item {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get {
                        return this.item;
                    }
                }
            }
            /// <summary>
            /// Case with tag 3: wraps a BtvExpr operand as an integer expression, which is printed
            /// through Bv2IntCallPrinter.
            /// </summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class IntOfBtv : IntExpr {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly BtvExpr item;
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal IntOfBtv(BtvExpr item) : base(3) {
                    this.item = item;
                }
                /// <summary>
                /// Field 0 of union case 3.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
                public BtvExpr Item {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get {
                        return this.item;
                    }
                }
            }
        }
    }
}
