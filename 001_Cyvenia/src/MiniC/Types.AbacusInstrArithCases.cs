/*
 * Declares case subclasses of the nested AbacusInstr class, named for subtraction, multiplication
 * and division. Each one keeps up to three int values in readonly fields and exposes them through
 * get-only properties named Item1, Item2 and Item3. Each constructor here is internal and passes a
 * fixed integer to the AbacusInstr base constructor, from 6 for AbcSubI up to 15 for AbcDivIU, so
 * code outside the assembly cannot create these cases directly. Backing fields are hidden from the
 * debugger, and a proxy type and a __DebugDisplay() string decide what a debugging session shows
 * for each case. A DynamicDependency on each constructor keeps AbacusInstr's fields and properties
 * when the assembly is trimmed.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC;

public static partial class Types
{
     public partial class AbacusInstr : IEquatable<AbacusInstr>, IStructuralEquatable, IComparable<AbacusInstr>, IComparable, IStructuralComparable
     {
          public partial class AbcSubU
          : AbacusInstr
          {
               /// <summary>
               /// Backing value for Item2 on AbcSubU. It is hidden from the debugger's field list
               /// so that only the property appears, and it is readonly so it cannot change once
               /// set.
               /// </summary>
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               /// <summary>
               /// Backing value for Item3, hidden and readonly in the same way as item2.
               /// </summary>
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// Returns item2 unchanged. The getter is marked as non-user code, so stepping
               /// through it in the debugger passes over it.
               /// </summary>
               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          /// <summary>
          /// AbcSubI holds three ints and passes 6 to the base constructor. Under the debugger its
          /// contents are shown through SubImmediateInstrView. Its one-line label comes from
          /// __DebugDisplay(), and the nq specifier drops the quotes around the returned string.
          /// </summary>
          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.SubImmediateInstrView))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public class AbcSubI
          : AbacusInstr
          {
               /// <summary>
               /// Like the other backing fields here, these are never listed by the debugger, so
               /// what shows comes from the properties and the proxy type.
               /// </summary>
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// If the trimmer keeps this constructor, DynamicDependency makes it also keep every
               /// public and non-public field and property of AbacusInstr, so members reached only
               /// through reflection survive trimming.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcSubI(int item1, int item2, int item3)
               : base(6)
               {
                    // The arguments are stored in order. For example, constructing AbcSubI with 4,
                    // 5 and 6 gives Item1 = 4, Item2 = 5 and Item3 = 6. The base constructor,
                    // receiving 6, runs before these assignments.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               /// <summary>
               /// Item1, Item2 and Item3 only read their fields and nothing writes them after the
               /// constructor, so an instance's values stay fixed for its lifetime.
               /// </summary>
               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }

               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          /// <summary>
          /// AbcSubIU has the same three-int layout as AbcSubI but passes 7 to the base constructor
          /// and uses SubImmediateUnsignedInstrView as its debugger proxy.
          /// </summary>
          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.SubImmediateUnsignedInstrView))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public class AbcSubIU
          : AbacusInstr
          {
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// The constructor is internal, so only code inside this assembly can build this
               /// case. Each case in this group passes a different number to the base constructor,
               /// and this one passes 7.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcSubIU(int item1, int item2, int item3)
               : base(7)
               {
                    // The three arguments are stored as given, with no range check. Negative
                    // values and zero are kept as they are.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }

               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          /// <summary>
          /// AbcMul keeps three ints and passes 8 to the base constructor. Its debugger proxy is
          /// MulInstrView, and its label comes from __DebugDisplay().
          /// </summary>
          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.MulInstrView))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public class AbcMul
          : AbacusInstr
          {
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// The same trimming rule as on the other constructors keeps AbacusInstr's fields
               /// and properties whenever this constructor is kept.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcMul(int item1, int item2, int item3)
               : base(8)
               {
                    // Position decides meaning. Constructing AbcMul with 2, 3 and 4 makes Item1
                    // return 2, Item2 return 3 and Item3 return 4, so swapping arguments at a call
                    // site swaps the properties too.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }

               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          /// <summary>
          /// AbcMulU mirrors AbcMul but passes 9 to the base constructor and uses
          /// MulUnsignedInstrView for debugger display.
          /// </summary>
          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.MulUnsignedInstrView))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public class AbcMulU
          : AbacusInstr
          {
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// An internal constructor with the same trimming dependency on AbacusInstr as the
               /// sibling cases.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcMulU(int item1, int item2, int item3)
               : base(9)
               {
                    // The values are copied into readonly fields, so later reads through Item1 to
                    // Item3 return exactly these ints.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }

               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          /// <summary>
          /// AbcMulI stores three ints, passes 10 to the base constructor and is shown in the
          /// debugger through MulImmediateInstrView.
          /// </summary>
          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.MulImmediateInstrView))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public class AbcMulI
          : AbacusInstr
          {
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// Only code in this assembly can call this constructor. The number it passes, 10,
               /// differs from the numbers of every other case declared here.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcMulI(int item1, int item2, int item3)
               : base(10)
               {
                    // There is no validation, so int.MinValue, int.MaxValue and zero are all
                    // stored unchanged.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }

               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          /// <summary>
          /// AbcMulIU passes 11 to the base constructor. Its debugger proxy is MulIUCase, which
          /// does not follow the View naming used by the earlier cases.
          /// </summary>
          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.MulIUCase))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public class AbcMulIU
          : AbacusInstr
          {
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// The trimming dependency keeps AbacusInstr's public and non-public fields and
               /// properties alongside this constructor.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcMulIU(int item1, int item2, int item3)
               : base(11)
               {
                    // The arguments map one to one onto item1, item2 and item3, in the order
                    // given.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }

               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          /// <summary>
          /// AbcDiv stores three ints and passes 12 to the base constructor. Debugger display goes
          /// through DivCase and __DebugDisplay().
          /// </summary>
          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.DivCase))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public class AbcDiv
          : AbacusInstr
          {
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// An internal constructor, so instances come only from code inside this assembly.
               /// The trimming dependency matches the other cases.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcDiv(int item1, int item2, int item3)
               : base(12)
               {
                    // Storing the values does no arithmetic, so a zero in any position is kept and
                    // no division happens here.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }

               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          /// <summary>
          /// AbcDivU mirrors AbcDiv, passing 13 to the base constructor and using DivUCase as its
          /// debugger proxy.
          /// </summary>
          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.DivUCase))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public class AbcDivU
          : AbacusInstr
          {
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// This constructor keeps AbacusInstr's fields and properties under trimming, as the
               /// sibling constructors do.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcDivU(int item1, int item2, int item3)
               : base(13)
               {
                    // The values are assigned as passed. For example, constructing AbcDivU with 9,
                    // 8 and 7 makes Item1, Item2 and Item3 return 9, 8 and 7.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }

               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          /// <summary>
          /// AbcDivI stores three ints, passes 14 to the base constructor and is displayed in the
          /// debugger through DivICase.
          /// </summary>
          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.DivICase))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public class AbcDivI
          : AbacusInstr
          {
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// Only this assembly can construct AbcDivI. The value 14 is distinct from the
               /// values passed by every other case here.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcDivI(int item1, int item2, int item3)
               : base(14)
               {
                    // The fields are readonly, so these assignments in the constructor are the
                    // only writes they ever receive.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }

               [DebuggerNonUserCode]
               public int Item2
               {
                    [DebuggerNonUserCode]
                    get => item2;
               }

               [DebuggerNonUserCode]
               public int Item3
               {
                    [DebuggerNonUserCode]
                    get => item3;
               }
          }

          [Serializable]
          [DebuggerTypeProxy(typeof(AbacusInstr.DivIUCase))]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          public partial class AbcDivIU
          : AbacusInstr
          {
               /// <summary>
               /// AbcDivIU keeps three readonly ints, displays through DivIUCase and passes 15 to
               /// the base constructor, the highest of the values used in this group.
               /// </summary>
               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item1;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item2;

               [DebuggerBrowsable(DebuggerBrowsableState.Never)]
               internal readonly int item3;

               /// <summary>
               /// Like its siblings, the constructor is internal and keeps AbacusInstr's public and
               /// non-public fields and properties whenever it survives trimming.
               /// </summary>
               [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
               [DebuggerNonUserCode]
               internal AbcDivIU(int item1, int item2, int item3)
               : base(15)
               {
                    // The three arguments are stored in order into item1, item2 and item3,
                    // unchecked.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
               }

               /// <summary>
               /// Returns item1 exactly as the constructor stored it.
               /// </summary>
               [DebuggerNonUserCode]
               public int Item1
               {
                    [DebuggerNonUserCode]
                    get => item1;
               }
          }
     }
}
