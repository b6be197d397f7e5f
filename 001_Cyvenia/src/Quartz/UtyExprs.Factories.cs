/*
 * Builds and tests values of the UtyExpr union for the cases numbered 31 to 62. Each case has a
 * static New... factory that wraps its payload (one UtyExpr, a QName, a list, or a System.Tuple of
 * these) in the matching nested case object. Most cases also have an Is... property that compares
 * the shared Tag against a fixed number. The factories and the properties are independent: no call
 * order is needed, nothing is cached, and the only shared state is the Tag each instance already
 * carries. The class declares equality and ordering interfaces, so two values built from equal
 * arguments are compared through those interfaces, not by reference.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Quartz {
  public static partial class UtyExprs
  {
    public partial class UtyExpr : IEquatable<UtyExpr>, IComparable<UtyExpr>, IComparable, IStructuralEquatable, IStructuralComparable
    {
      /// <summary>
      /// Each Is property is hidden from debugger variable windows, and the debugger steps over it.
      /// Its result comes only from comparing Tag with a literal. The literals 31 to 61 each appear
      /// once in this file, so a value with Tag 31 answers true here only to IsUtyAppend.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyAppend { get { return Tag == 31; } }

      /// <summary>
      /// The CompilationMapping attribute lets F# reflection see this method as the constructor for
      /// union case index 32. That index equals the number IsUtySegment compares Tag against. If a
      /// case is renumbered, the attribute and the property literal must change together, or code
      /// that reflects on cases and code that tests Tag will disagree.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 32)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtySegment(Tuple<UtyExpr, UtyExpr, UtyExpr> item)
      {
        return new UtyExpr.UtySegment(item);
      }
      /// <summary>
      /// This is true exactly when Tag is 32. Any other tag, including 31 or 33 from the
      /// neighbouring cases, gives false. Because it is a plain property with no side effects, it
      /// can be checked in any order with the other Is properties.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtySegment { get { return Tag == 32; } }

      /// <summary>
      /// The payload is a single UtyExpr passed straight to the UtyReverse constructor. No null
      /// check is made here, and the argument is not wrapped in a tuple, unlike the two- and
      /// three-part cases.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 33)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyReverse(global::Cyvenia.Quartz.UtyExprs.UtyExpr item)
      {
        return new UtyExpr.UtyReverse(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyReverse { get { return Tag == 33; } }

      /// <summary>
      /// The pair's components are read later as Item1 and Item2 of the System.Tuple. Reversing the
      /// order at a call site changes the meaning without any compile error, because both parts
      /// have the same type.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 34)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyReplicate(Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr> item)
      {
        return new UtyExpr.UtyReplicate(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyReplicate { get { return Tag == 34; } }

      /// <summary>
      /// This takes the same Tuple&lt;UtyExpr, UtyExpr&gt; shape as UtyReplicate and UtyTupAcc.
      /// Only the factory chosen decides the case, and IsUtyArrAcc then distinguishes it by Tag 35.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 35)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyArrAcc(Tuple<UtyExpr, UtyExpr> item)
      {
        return new UtyExpr.UtyArrAcc(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyArrAcc { get { return Tag == 35; } }

      /// <summary>
      /// The shape is identical to UtyArrAcc, but the index is 36. A value built here answers true
      /// to IsUtyTupAcc and false to IsUtyArrAcc, even though both hold two UtyExpr.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 36)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyTupAcc(Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr> item)
      {
        return new UtyExpr.UtyTupAcc(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyTupAcc { get { return Tag == 36; } }

      /// <summary>
      /// The elements come as an FSharpList, so an empty list (FSharpList.Empty) is accepted as is.
      /// No length is checked here, and the list is stored without changes.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 37)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyArr(FSharpList<UtyExpr> item)
      {
        return new UtyExpr.UtyArr(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyArr { get { return Tag == 37; } }

      /// <summary>
      /// Like NewUtyArr, this takes an FSharpList of any length, including zero. The index 38
      /// rather than 37 is the only thing that separates a tuple value from an array value with the
      /// same elements.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 38)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyTup(FSharpList<UtyExpr> item)
      {
        return new UtyExpr.UtyTup(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyTup { get { return Tag == 38; } }

      /// <summary>
      /// This wraps exactly one UtyExpr. Case 39 is one of several one-argument cases here, along
      /// with 40, 43, 47 to 52, 56, 60, 61 and 62, which differ only in their tag.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 39)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyPresent(UtyExpr item)
      {
        return new UtyExpr.UtyPresent(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyPresent { get { return Tag == 39; } }

      /// <summary>
      /// This is a one-argument case with index 40. The argument is handed to the UtyCont
      /// constructor unchanged, and a fresh case object is created on every call.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 40)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyCont(UtyExpr item)
      {
        return new UtyExpr.UtyCont(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyCont { get { return Tag == 40; } }

      /// <summary>
      /// The three parts are packed in one System.Tuple, not given as three parameters. Callers
      /// must build the tuple first, and the order of Item1, Item2 and Item3 fixes each part's
      /// role.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 41)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyITE(Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr> item)
      {
        return new UtyExpr.UtyITE(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyITE { get { return Tag == 41; } }

      /// <summary>
      /// The payload pairs a QName from Cyvenia.Core.Names with an FSharpList of UtyExpr arguments.
      /// An empty argument list is accepted, and the QName is passed on without being looked up.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 42)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyApply(Tuple<global::Cyvenia.Core.Names.QName, FSharpList<UtyExpr>> item)
      {
        return new UtyExpr.UtyApply(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyApply { get { return Tag == 42; } }

      /// <summary>
      /// This is a one-argument case with index 43. The argument type is UtyExpr, like the other
      /// one-argument cases, so the type checker cannot stop the wrong factory from being picked.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 43)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyBool2Btv(UtyExpr item)
      {
        return new UtyExpr.UtyBool2Btv(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyBool2Btv { get { return Tag == 43; } }

      /// <summary>
      /// This takes a pair of UtyExpr, unlike the one-argument NewUtyBool2Btv just above. Index 44
      /// sets it apart from NewUtyInt2Btv at 45, which has the same tuple shape.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 44)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyNat2Btv(Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr> item)
      {
        return new UtyExpr.UtyNat2Btv(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyNat2Btv { get { return Tag == 44; } }

      /// <summary>
      /// This has the same Tuple&lt;UtyExpr, UtyExpr&gt; payload as NewUtyNat2Btv. Only the index,
      /// 45 here and 44 there, tells the two apart when tested through Tag.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 45)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyInt2Btv(Tuple<global::Cyvenia.Quartz.UtyExprs.UtyExpr, global::Cyvenia.Quartz.UtyExprs.UtyExpr> item)
      {
        return new UtyExpr.UtyInt2Btv(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyInt2Btv { get { return Tag == 45; } }

      /// <summary>
      /// This is the only case in this file whose whole payload is a bare QName, with no UtyExpr.
      /// IsUtyArr2Btv tests for it with Tag 46.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 46)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyArr2Btv(global::Cyvenia.Core.Names.QName item)
      {
        return new UtyExpr.UtyArr2Btv(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyArr2Btv { get { return Tag == 46; } }

      /// <summary>
      /// This is a one-argument case with index 47. Unlike NewUtyArr2Btv, its single payload is a
      /// UtyExpr rather than a QName.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 47)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyTup2Btv(UtyExpr item)
      {
        return new UtyExpr.UtyTup2Btv(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyTup2Btv { get { return Tag == 47; } }

      /// <summary>
      /// Cases 48 and 49 share the one-UtyExpr shape. Here 48 is the number that both the attribute
      /// and IsUtyBtv2Nat use.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 48)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyBtv2Nat(UtyExpr item)
      {
        return new UtyExpr.UtyBtv2Nat(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyBtv2Nat { get { return Tag == 48; } }

      /// <summary>
      /// This is a one-argument case with index 49. It pairs with NewUtyBtv2Nat just above, which
      /// has the same payload type and the neighbouring number.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 49)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyBtv2Int(UtyExpr item)
      {
        return new UtyExpr.UtyBtv2Int(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyBtv2Int { get { return Tag == 49; } }

      /// <summary>
      /// This is a one-argument case with index 50. The argument is passed through without any
      /// change or validation.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 50)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyNat2Int(UtyExpr item)
      {
        return new UtyExpr.UtyNat2Int(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyNat2Int { get { return Tag == 50; } }

      /// <summary>
      /// This is a one-argument case with index 51. Each call creates a new object, even for an
      /// argument seen before.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 51)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyNat2Real(UtyExpr item)
      {
        return new UtyExpr.UtyNat2Real(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyNat2Real { get { return Tag == 51; } }

      /// <summary>
      /// This is a one-argument case with index 52, the last of the one-UtyExpr cases before the
      /// three binder cases that follow.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 52)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyInt2Real(UtyExpr item)
      {
        return new UtyExpr.UtyInt2Real(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyInt2Real { get { return Tag == 52; } }

      /// <summary>
      /// This takes a triple of QName, QType and UtyExpr, all in one System.Tuple. Cases 53, 54 and
      /// 55 share this exact shape, so only the factory chosen sets the tag.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 53)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyExists(Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Types.QType, UtyExpr> item)
      {
        return new UtyExpr.UtyExists(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyExists { get { return Tag == 53; } }

      /// <summary>
      /// This has the same QName, QType and UtyExpr triple as NewUtyExists. A value built here has
      /// index 54 and answers true to IsUtyForall only.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 54)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyForall(Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Types.QType, UtyExpr> item)
      {
        return new UtyExpr.UtyForall(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyForall { get { return Tag == 54; } }

      /// <summary>
      /// This is the third case with the QName, QType and UtyExpr shape, with index 55. Mixing up
      /// the three factories type-checks but gives a different tag.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 55)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyAny(Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Types.QType, UtyExpr> item)
      {
        return new UtyExpr.UtyAny(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyAny { get { return Tag == 55; } }

      /// <summary>
      /// This is a one-argument case with index 56. The argument is stored as given, and nothing is
      /// measured or computed at construction time.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 56)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtySizeOf(UtyExpr item)
      {
        return new UtyExpr.UtySizeOf(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtySizeOf { get { return Tag == 56; } }

      /// <summary>
      /// This takes a four-part tuple: a QName followed by three UtyExpr. Cases 57, 58 and 59 share
      /// this shape, and the three UtyExpr parts cannot be told apart by type.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 57)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyListConj(Tuple<global::Cyvenia.Core.Names.QName, UtyExpr, UtyExpr, UtyExpr> item)
      {
        return new UtyExpr.UtyListConj(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyListConj { get { return Tag == 57; } }

      /// <summary>
      /// This has the same four-part shape as NewUtyListConj but index 58. Swapping the last three
      /// tuple items changes meaning with no compile error.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 58)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyListDisj(Tuple<global::Cyvenia.Core.Names.QName, UtyExpr, UtyExpr, UtyExpr> item)
      {
        return new UtyExpr.UtyListDisj(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyListDisj { get { return Tag == 58; } }

      /// <summary>
      /// This is the third four-part case, with index 59. IsUtyListSum tests for it by comparing
      /// Tag with 59.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 59)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyListSum(Tuple<global::Cyvenia.Core.Names.QName, UtyExpr, UtyExpr, UtyExpr> item)
      {
        return new UtyExpr.UtyListSum(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyListSum { get { return Tag == 59; } }

      /// <summary>
      /// This is a one-argument case with index 60. The wrapped UtyExpr may itself be any case,
      /// including another UtyNext, so nested values are built by calling this factory repeatedly.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 60)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyNext(UtyExpr item)
      {
        return new UtyExpr.UtyNext(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyNext { get { return Tag == 60; } }

      /// <summary>
      /// This is a one-argument case with index 61. IsUtyAlways, which follows, uses the highest
      /// Tag literal that appears in this file.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 61)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyAlways(UtyExpr item)
      {
        return new UtyExpr.UtyAlways(item);
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public bool IsUtyAlways { get { return Tag == 61; } }

      /// <summary>
      /// This is a one-argument case with index 62. No property in this file compares Tag with 62,
      /// so code that needs to test for this case has to compare Tag with 62 directly.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 62)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public static UtyExpr NewUtyEventual(UtyExpr item)
      {
        return new UtyExpr.UtyEventual(item);
      }
    }
  }
}
