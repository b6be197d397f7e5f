/*
 * Models Boolean expression forms as a tagged union: integer and real comparisons, a bit taken
 * from a BtvExpr, quantifiers, presence tests, conditionals, case chains, next and cont wrappers,
 * and array or tuple element access. Each case has a static New* factory that builds the matching
 * nested case object and an Is* property that compares the shared Tag with that case's number. The
 * index in each factory's CompilationMapping attribute equals the Tag its Is* property tests, so
 * F# pattern matching and C# callers agree on which case a value is. __DebugDisplay renders the
 * whole value for the debugger.
 */
namespace Cyvenia.Core {
  using System;
  using System.Collections;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;

  public static partial class Expressions {

    public abstract partial class BoolExpr : IEquatable<BoolExpr>, IStructuralEquatable, IComparable<BoolExpr>, IComparable, IStructuralComparable {

          /// <summary>
          /// True only when Tag is 14; like every Is* property here it reads Tag alone and never
          /// inspects the case's fields.
          /// </summary>
          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsIntLeq {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 14;
              }
          }

          /// <summary>
          /// Case 15 keeps item1 and item2 in the order given, and structural equality compares
          /// fields in that order, so RealEqu(a, b) and RealEqu(b, a) are different values.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
          [DebuggerNonUserCode]
          public static BoolExpr NewRealEqu(RealExpr item1, RealExpr item2) {
            return new BoolExpr.RealEqu(item1, item2);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsRealEqu {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 15;
              }
          }

          /// <summary>
          /// Case 16 takes two RealExpr operands in the same shape as RealEqu and RealLeq, so only
          /// the Tag tells these three apart.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
          [DebuggerNonUserCode]
          public static BoolExpr NewRealLes(RealExpr item1, RealExpr item2) {
            return new BoolExpr.RealLes(item1, item2);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsRealLes {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 16;
              }
          }

          [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
          [DebuggerNonUserCode]
          public static BoolExpr NewRealLeq(RealExpr item1, RealExpr item2) {
            return new BoolExpr.RealLeq(item1, item2);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsRealLeq {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 17;
              }
          }

          /// <summary>
          /// The int picks a bit of the BtvExpr; nothing here checks its range, so negative or
          /// oversized indexes are accepted and left to later code.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolBitOfBtv(BtvExpr item1, int item2) {
            return new BoolExpr.BoolBitOfBtv(item1, item2);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolBitOfBtv {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 18;
              }
          }

          /// <summary>
          /// Takes a QName, a QType and a body; BoolForall has exactly the same fields and differs
          /// only by Tag (19 versus 20), so code handling either must check the tag before treating
          /// the body.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolExists(Names.QName item1, Types.QType item2, BoolExpr item3) {
            return new BoolExpr.BoolExists(item1, item2, item3);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolExists {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 19;
              }
          }

          [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolForall(Names.QName item1, Types.QType item2, BoolExpr item3) {
            return new BoolExpr.BoolForall(item1, item2, item3);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolForall {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 20;
              }
          }

          /// <summary>
          /// Case 21 wraps a single LhsExpr rather than another BoolExpr.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolPresent(LhsExpr item) {
            return new BoolExpr.BoolPresent(item);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolPresent {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 21;
              }
          }

          /// <summary>
          /// All three parts are BoolExpr values; the factory builds the node without checking or
          /// simplifying them.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolIte(BoolExpr item1, BoolExpr item2, BoolExpr item3) {
            return new BoolExpr.BoolIte(item1, item2, item3);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolIte {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 22;
              }
          }

          /// <summary>
          /// item1 is a list of BoolExpr pairs and item2 a further BoolExpr; an empty list is
          /// accepted, leaving item2 as the only expression in the node.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolCase(FSharpList<Tuple<BoolExpr, BoolExpr>> item1, BoolExpr item2) {
            return new BoolExpr.BoolCase(item1, item2);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolCase {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 23;
              }
          }

          /// <summary>
          /// Cases 24 and 25 both wrap one BoolExpr, so a value built by NewBoolNext is told apart
          /// from NewBoolCont only by its Tag.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolNext(BoolExpr item) {
            return new BoolExpr.BoolNext(item);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolNext {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 24;
              }
          }

          [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolCont(BoolExpr item) {
            return new BoolExpr.BoolCont(item);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolCont {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 25;
              }
          }

          /// <summary>
          /// Indexes an ArrExpr with a NatExpr, unlike BoolTupAcc below, which takes a plain int
          /// position.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolArrAcc(ArrExpr item1, NatExpr item2) {
            return new BoolExpr.BoolArrAcc(item1, item2);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolArrAcc {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 26;
              }
          }

          /// <summary>
          /// The int position into the TupExpr is not range-checked here, so any int value is
          /// stored as given.
          /// </summary>
          [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
          [DebuggerNonUserCode]
          public static BoolExpr NewBoolTupAcc(TupExpr item1, int item2) {
            return new BoolExpr.BoolTupAcc(item1, item2);
          }

          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public bool IsBoolTupAcc {
              [DebuggerNonUserCode]
              get {
                  return this.Tag == 27;
              }
          }

          /// <summary>
          /// Every Is* property reads this value; the cases in this part use 14 through 27, each
          /// matching its factory's CompilationMapping index.
          /// </summary>
          [DebuggerNonUserCode]
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public int Tag {
            [DebuggerNonUserCode]
            get {
              return _tag;
            }
          }

          /// <summary>
          /// SpecialName keeps this helper out of normal member listings while the debugger can
          /// still call it.
          /// </summary>
          [SpecialName]
          [DebuggerNonUserCode]
          internal Object __DebugDisplay() {
            // Builds an F# printf formatter from the "%+0.8A" structured format and applies it to
            // this value, producing the same text F# sprintf would give for that format.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BoolExpr,string>>(new PrintfFormat<FSharpFunc<BoolExpr,string>,Unit,string,string,string>("%+0.8A")).Invoke(this);
          }
        }
  }
}
