/*
 * Builds and classifies values of the NatExpr expression type. Each static New* factory wraps its
 * arguments in one case object, and each Is* property checks whether an instance's Tag equals that
 * case's index, from 0 through 17. Tag returns the stored _tag field, so every Is* check depends
 * on each case object holding the index that its CompilationMapping attribute names. Callers build
 * values through the factories, then branch on Tag or the Is* flags before reading case data. A
 * debugger-only method turns the value into text using FSharp.Core formatting.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Cyvenia.Core
{
  public static partial class Expressions
  {
    public abstract partial class NatExpr : IEquatable<NatExpr>, global::System.Collections.IStructuralEquatable, IComparable<NatExpr>, IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Hidden from the debugger view because it only restates Tag. It is true exactly when Tag is
      /// 0, the index tested here for the variable case.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatVar
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          // Checking the integer tag costs one field read and no type test. If the case indices
          // are ever renumbered, this value, the matching attribute and Tag must all be changed
          // together.
          return Tag == 0;
        }
      }

      /// <summary>
      /// The attribute records this factory as union case 1 for FSharp.Core reflection and
      /// matching. The boolean list goes straight to the NatConst constructor with no check here on
      /// its length or on an empty list.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatConst(global::Microsoft.FSharp.Collections.FSharpList<bool> item)
      {return new NatConst(item);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatConst
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          // True when Tag is 1, the index declared for NatConst in the factory's attribute above.
          return Tag == 1;
        }
      }

      /// <summary>
      /// Union case 2 wraps a BtvExpr. The argument goes to NatOfBtv unchanged, so a null argument
      /// is not rejected at this point.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatOfBtv(BtvExpr item)
      {return new NatOfBtv(item);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatOfBtv
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 2;
        }
      }

      /// <summary>
      /// Case 3 takes an IntExpr rather than a NatExpr, so this factory builds a NatExpr node whose
      /// child is an integer expression.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewIntAbs(IntExpr item)
      {return new IntAbs(item);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntAbs
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 3;
        }
      }

      /// <summary>
      /// Case 4 pairs a boolean list with a nested NatExpr. The two items reach the NatSat
      /// constructor in the same order, item1 first.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatSat(global::Microsoft.FSharp.Collections.FSharpList<bool> item1, NatExpr item2)
      {return new NatSat(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatSat
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 4;
        }
      }

      /// <summary>
      /// Cases 5 through 10 share this two-operand shape: each factory passes both NatExpr operands
      /// to its case constructor, left then right. For example, NewNatSub(a, b) builds NatSub(a,
      /// b), and NewNatSub(b, a) builds a different tree.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatAdd(NatExpr item1, NatExpr item2)
      {return new NatAdd(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatAdd
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 5;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatSub(NatExpr item1, NatExpr item2)
      {return new NatSub(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatSub
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 6;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatMul(NatExpr item1, NatExpr item2)
      {return new NatMul(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatMul
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 7;
        }
      }

      /// <summary>
      /// Nothing is evaluated at construction, so the second operand of NewNatDiv and of NewNatMod
      /// below is only handed to the constructor.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatDiv(NatExpr item1, NatExpr item2)
      {return new NatDiv(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatDiv
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 8;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatMod(NatExpr item1, NatExpr item2)
      {return new NatMod(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatMod
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 9;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 10)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatExp(NatExpr item1, NatExpr item2)
      {return new NatExp(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatExp
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 10;
        }
      }

      /// <summary>
      /// Case 11 wraps a single NatExpr operand, like cases 14 and 15 further down.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 11)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatLog2(NatExpr item)
      {return new NatLog2(item);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatLog2
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 11;
        }
      }

      /// <summary>
      /// Case 12 takes a BoolExpr condition and two NatExpr branches. They reach NatIte in the
      /// order condition, item2, item3, so swapping the branches changes which one goes with the
      /// condition.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 12)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatIte(BoolExpr item1, NatExpr item2, NatExpr item3)
      {return new NatIte(item1, item2, item3);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatIte
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 12;
        }
      }

      /// <summary>
      /// Case 13 takes a list of (BoolExpr, NatExpr) tuples plus a separate NatExpr. An empty list
      /// is accepted here, and then the second item is the only NatExpr argument.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 13)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatCase(global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<BoolExpr, NatExpr>> item1, NatExpr item2)
      {return new NatCase(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatCase
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 13;
        }
      }

      /// <summary>
      /// Cases 14 and 15 each wrap exactly one NatExpr and pass it through unchanged.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 14)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatNext(NatExpr item)
      {return new NatNext(item);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatNext
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 14;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 15)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatCont(NatExpr item)
      {return new NatCont(item);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatCont
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 15;
        }
      }

      /// <summary>
      /// Case 16 combines an ArrExpr with a NatExpr operand, passed in that order to NatArrAcc.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 16)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatArrAcc(ArrExpr item1, NatExpr item2)
      {return new NatArrAcc(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatArrAcc
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          return Tag == 16;
        }
      }

      /// <summary>
      /// Case 17 is the only factory that takes a plain int. The value goes to NatTupAcc without
      /// any range check here, so negative numbers are accepted at construction.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 17)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public static NatExpr NewNatTupAcc(TupExpr item1, int item2)
      {return new NatTupAcc(item1, item2);}
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatTupAcc
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          // 17 is the highest index tested, so if Tag falls outside 0 to 17, every Is* property
          // returns false.
          return Tag == 17;
        }
      }

      /// <summary>
      /// Tag is read-only. It exposes the index held in _tag, and all eighteen Is* properties
      /// compare against it, so it is the single source of case identity in this code.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get
        {
          // Reads the field directly on every call, with no caching, so the result always reflects
          // the instance's current _tag.
          return _tag;
        }
      }

      /// <summary>
      /// SpecialName and the non-user-code attribute mark this as debugger support. It is internal,
      /// so code outside the assembly cannot call it, and it returns object rather than string.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal object __DebugDisplay() {
        // Wraps the format string "%+0.8A" in a PrintfFormat typed over NatExpr, lets
        // PrintFormatToString produce a function from NatExpr to string, and then invokes that
        // function on this instance to get the printed text.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NatExpr, string>>(new PrintfFormat<FSharpFunc<NatExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
    }
  }
}
