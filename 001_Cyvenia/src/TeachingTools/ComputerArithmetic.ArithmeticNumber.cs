/*
 * Curried F# function values are adapted here one stage at a time, and a number type is defined
 * for arithmetic in the ring of integers modulo a Fermat number 2^(2^n)+1. Each adapter holds an
 * inner FSharpFunc, applies one argument per Invoke and wraps the partial result in the next
 * adapter. A caller that supplies every argument in turn therefore reaches the inner function with
 * the same values in the same order. ArithmeticNumber carries its modulus, the exponent n that
 * built it and its value. PowerOf2 builds powers of two, the * operator multiplies within one
 * modulus and throws ZFnumFailure otherwise, and Shift combines the two.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


namespace Cyvenia.TeachingTools {
    public static partial class ComputerArithmetic {

        internal sealed partial class PrintSetupSummary : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> {
            /// <summary>
            /// The curried four-string function being adapted; Invoke reads it on each call.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> Inner;
            [DebuggerNonUserCode]
            internal PrintSetupSummary(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> inner) {
                this.Inner = inner;
            }
            /// <summary>
            /// Applies the first string and wraps what is left, a three-string function, in
            /// StringTripleAdapter. That adapter yields StringPairAdapter and then
            /// StringActionWrapper4, and after the fourth string the inner function's Unit result
            /// comes back unchanged. No argument is checked or altered on the way, so null strings
            /// reach the inner function as given.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string arg20) {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> a = Inner.Invoke(arg20);
                return new StringTripleAdapter(a);
            }
        }

        /// <summary>
        /// Last stage of the four-string chain: a one-string function that forwards its argument
        /// and returns the inner function's result.
        /// </summary>
        [Serializable]
        internal sealed class StringActionWrapper4 : FSharpFunc<string, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> innerAction;
            [DebuggerNonUserCode]
            internal StringActionWrapper4(FSharpFunc<string, Unit> innerAction) {
                this.innerAction = innerAction;
            }
            public override Unit Invoke(string arg50) {
                return innerAction.Invoke(arg50);
            }
        }

        /// <summary>
        /// Second-to-last stage: applies one string and wraps the resulting one-string function in
        /// StringActionWrapper4.
        /// </summary>
        [Serializable]
        internal sealed class StringPairAdapter : FSharpFunc<string, FSharpFunc<string, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> innerPartial;
            [DebuggerNonUserCode]
            internal StringPairAdapter(FSharpFunc<string, FSharpFunc<string, Unit>> innerPartial) {
                this.innerPartial = innerPartial;
            }
            public override FSharpFunc<string, Unit> Invoke(string arg40) {
                FSharpFunc<string, Unit> a = innerPartial.Invoke(arg40);
                return new StringActionWrapper4(a);
            }
        }

        /// <summary>
        /// Applies one string to a three-string function and wraps the remaining two-string
        /// function in StringPairAdapter. Both four-string adapters in this file hand their partial
        /// results to this class.
        /// </summary>
        [Serializable]
        internal sealed class StringTripleAdapter : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerTriple;
            [DebuggerNonUserCode]
            internal StringTripleAdapter(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerTriple) {
                this.innerTriple = innerTriple;
            }
            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string arg30) {
                FSharpFunc<string, FSharpFunc<string, Unit>> a = innerTriple.Invoke(arg30);
                return new StringPairAdapter(a);
            }
        }

        /// <summary>
        /// Same shape and behaviour as PrintSetupSummary: four strings pass one at a time to
        /// innerQuad through StringTripleAdapter, StringPairAdapter and StringActionWrapper4. Each
        /// Invoke returns a new wrapper object.
        /// </summary>
        [Serializable]
        internal sealed class PrintNegatedResult : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> innerQuad;
            [DebuggerNonUserCode]
            internal PrintNegatedResult(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> innerQuad) {
                this.innerQuad = innerQuad;
            }
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string arg20) {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> a = innerQuad.Invoke(arg20);
                return new StringTripleAdapter(a);
            }
        }

        /// <summary>
        /// Predicate that accepts an index strictly below Limit; with Limit 4, 3 passes and 4
        /// fails. There is no lower bound, so negative indices also pass.
        /// </summary>
        [Serializable]
        internal sealed class XDigitValidator : FSharpFunc<int, bool> {
            public int Limit;
            [DebuggerNonUserCode]
            internal XDigitValidator(int Limit) {
                this.Limit = Limit;
            }
            public override bool Invoke(int xi) {
                return xi < Limit;
            }
        }

        /// <summary>
        /// Same strict test as XDigitValidator with its own Limit; Limit 0 rejects every
        /// non-negative input.
        /// </summary>
        [Serializable]
        internal sealed class YDigitValidator : FSharpFunc<int, bool> {
            public int Limit;
            [DebuggerNonUserCode]
            internal YDigitValidator(int Limit) {
                this.Limit = Limit;
            }
            public override bool Invoke(int yi) {
                return yi < Limit;
            }
        }

        /// <summary>
        /// Final stage for InvalidXReporter: forwards the int to the inner function and returns its
        /// Unit.
        /// </summary>
        [Serializable]
        internal sealed class IntActionWrapper : FSharpFunc<int, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> innerIntAction;
            [DebuggerNonUserCode]
            internal IntActionWrapper(FSharpFunc<int, Unit> innerIntAction) {
                this.innerIntAction = innerIntAction;
            }
            public override Unit Invoke(int arg30) {
                return innerIntAction.Invoke(arg30);
            }
        }

        /// <summary>
        /// Two-argument adapter taking a string and then an int. The string goes to the inner
        /// function at once, and the int goes later through IntActionWrapper.
        /// </summary>
        [Serializable]
        internal sealed class InvalidXReporter : FSharpFunc<string, FSharpFunc<int, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, Unit>> innerStringIntAction;
            [DebuggerNonUserCode]
            internal InvalidXReporter(FSharpFunc<string, FSharpFunc<int, Unit>> innerStringIntAction) {
                this.innerStringIntAction = innerStringIntAction;
            }
            public override FSharpFunc<int, Unit> Invoke(string arg20) {
                FSharpFunc<int, Unit> a = innerStringIntAction.Invoke(arg20);
                return new IntActionWrapper(a);
            }
        }

        /// <summary>
        /// Final int stage for InvalidYReporter, forwarding its argument unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IntActionForwarder2 : FSharpFunc<int, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> innerForwardedAction;
            [DebuggerNonUserCode]
            internal IntActionForwarder2(FSharpFunc<int, Unit> innerForwardedAction) {
                this.innerForwardedAction = innerForwardedAction;
            }
            public override Unit Invoke(int arg30) {
                return innerForwardedAction.Invoke(arg30);
            }
        }

        /// <summary>
        /// Counterpart of InvalidXReporter with the same order: a string first, then an int through
        /// IntActionForwarder2.
        /// </summary>
        [Serializable]
        internal sealed class InvalidYReporter : FSharpFunc<string, FSharpFunc<int, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, Unit>> innerForwardedStringAction;
            [DebuggerNonUserCode]
            internal InvalidYReporter(FSharpFunc<string, FSharpFunc<int, Unit>> innerForwardedStringAction) {
                this.innerForwardedStringAction = innerForwardedStringAction;
            }
            public override FSharpFunc<int, Unit> Invoke(string arg20) {
                FSharpFunc<int, Unit> a = innerForwardedStringAction.Invoke(arg20);
                return new IntActionForwarder2(a);
            }
        }

        /// <summary>
        /// Exception type carrying one string. Equality and hashing look only at that string, so
        /// two instances with the same Data0 compare equal whatever their stack trace or inner
        /// exception.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Exception)]
        [Serializable]
        public class ZFnumFailure : Exception, IStructuralEquatable {
            /// <summary>
            /// Text given at construction; it stays null when the parameterless constructor is
            /// used.
            /// </summary>
            internal string payload;
            public ZFnumFailure(string data0)
              : base() {
                this.payload = data0;
              }
            public ZFnumFailure()
              : base() {
              }

            protected ZFnumFailure(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Data0 {
              get {
                return this.payload;
              }
            }

            /// <summary>
            /// Builds the message on each read by formatting the whole exception with the F# "%+A"
            /// printf pattern, so the text is derived from the instance and not stored.
            /// </summary>
            public override string Message {
              get {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ZFnumFailure, string>>(new PrintfFormat<FSharpFunc<ZFnumFailure, string>, Unit, string, string, ZFnumFailure>("%+A")).Invoke(this);
              }
            }

            /// <summary>
            /// The accumulator starts at 0, so both shift terms vanish and the hash is the constant
            /// -1640531527 plus the string's hash. A null Data0 hashes to that constant alone, and
            /// the comparer argument is not consulted.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                ZFnumFailure _this = this;
                if (_this != null) {
                  ZFnumFailure _ = _this;
                  int __ = 0;
                  __ = -1640531527 + ((_.Data0 == null ? 0 : _.Data0.GetHashCode()) + (__ << 6) + (__ >> 2));
                  return __;
                }
                return 0;
              }
            public override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal only when obj is also a ZFnumFailure whose Data0 matches by string.Equals, an
            /// ordinal comparison. Any other exception type, or null, gives false.
            /// </summary>
            public bool Equals(Exception obj, IEqualityComparer comp) {
                ZFnumFailure _this = this;
                if (_this != null) {
                  if (obj != null) {
                    Exception _0 = obj;
                    if (_0 is ZFnumFailure) {
                      ZFnumFailure _1 = (ZFnumFailure)_0;
                      return string.Equals(_this.Data0, _1.Data0);
                    }
                    return false;
                  }
                  return false;
                }
                return obj == null;
              }
            /// <summary>
            /// Non-exception objects return false before the typed overload is reached.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                ZFnumFailure _this = this;
                Exception _ = obj as Exception;
                if (_ != null) {
                  Exception _0 = _;
                  return _this.Equals(_0, comp);
                }
                return false;
              }
            public bool Equals(Exception obj) {
                ZFnumFailure _this = this;
                if (_this != null) {
                  if (obj != null) {
                    Exception _0 = obj;
                    if (_0 is ZFnumFailure) {
                      ZFnumFailure _1 = (ZFnumFailure)_0;
                      return string.Equals(_this.Data0, _1.Data0);
                    }
                    return false;
                  }
                  return false;
                }
                return obj == null;
              }
            public override bool Equals(object obj) {
                ZFnumFailure _this = this;
                Exception _ = obj as Exception;
                if (_ != null) {
                  Exception _0 = _;
                  return _this.Equals(_0);
                }
                return false;
              }
          }

        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed partial class ArithmeticNumber : IEquatable<ArithmeticNumber>, IStructuralEquatable, IComparable<ArithmeticNumber>, IComparable, IStructuralComparable {
            /// <summary>
            /// Modulus 2^(2^n)+1 that every product is reduced by; * compares only this field when
            /// deciding whether two operands may be combined.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BigInteger fermatNumber;
            /// <summary>
            /// The exponent n from which fermatNumber was built. Shift uses it to rebuild a power
            /// of two in the same ring, and * copies the left operand's value into the result.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int index;
            /// <summary>
            /// The residue; PowerOf2 always produces it from 0 up to but not including
            /// fermatNumber, and * does too when both inputs are non-negative.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BigInteger number;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ArithmeticNumber))]
            public ArithmeticNumber(BigInteger fermatNum, int n, BigInteger num) {
                this.fermatNumber = fermatNum;
                this.index = n;
                this.number = num;
              }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public BigInteger FermatNum {
              [DebuggerNonUserCode]
              get {
                return this.fermatNumber;
              }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int Index {
              [DebuggerNonUserCode]
              get {
                return this.index;
              }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public BigInteger Value {
              [DebuggerNonUserCode]
              get {
                return this.number;
              }
            }

            /// <summary>
            /// Orders lexicographically: first by modulus, then by index, then by value, so with
            /// equal moduli and indices a value of 3 sorts before 5. A null argument sorts below
            /// any instance, giving 1.
            /// </summary>
            public int CompareTo(ArithmeticNumber obj) {
                ArithmeticNumber _this = this;
                if (_this != null) {
                  if (obj != null) {
                    ArithmeticNumber _0 = obj;
                    int _1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<BigInteger>(LanguagePrimitives.GenericComparer, _this.fermatNumber, _0.fermatNumber);
                    if (_1 < 0) {
                      return _1;
                    } else {
                      if (_1 > 0) {
                        return _1;
                      } else {
                        int _2;
                        IComparer _3 = LanguagePrimitives.GenericComparer;
                        int _4 = _this.index;
                        int _5 = _0.index;
                        // Yields -1, 0 or 1 from two comparisons instead of subtracting, which
                        // avoids int overflow when the indices lie far apart.
                        _2 = (_4 > _5 ? 1 : 0) - (_4 < _5 ? 1 : 0);
                        if (_2 < 0) {
                          return _2;
                        } else {
                          if (_2 > 0) {
                            return _2;
                          } else {
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<BigInteger>(LanguagePrimitives.GenericComparer, _this.number, _0.number);
                          }
                        }
                      }
                    }
                  }
                  return 1;
                }
                if (obj != null) {
                  return -1;
                }
                return 0;
              }
            /// <summary>
            /// Casts without a type test, so an object of another type raises InvalidCastException.
            /// Null casts to null and returns 1.
            /// </summary>
            public int CompareTo(object obj) {
                return this.CompareTo((ArithmeticNumber)obj);
            }
            /// <summary>
            /// Same ordering as CompareTo(ArithmeticNumber), but the BigInteger comparisons go
            /// through the supplied comparer; the index comparison does not.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                ArithmeticNumber _this = this;
                ArithmeticNumber _2 = (ArithmeticNumber)obj;
                if (_this != null) {
                  if ((ArithmeticNumber)obj != null) {
                    ArithmeticNumber _0 = (ArithmeticNumber)obj;
                    int _1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<BigInteger>(comp, _this.fermatNumber, _0.fermatNumber);
                    if (_1 < 0) {
                      return _1;
                    } else {
                      if (_1 > 0) {
                        return _1;
                      } else {
                        int _3;
                        int _4 = _this.index;
                        int _5 = _2.index;
                        _3 = (_4 > _5 ? 1 : 0) - (_4 < _5 ? 1 : 0);
                        if (_3 < 0) {
                          return _3;
                        } else {
                          if (_3 > 0) {
                            return _3;
                          } else {
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<BigInteger>(comp, _this.number, _2.number);
                          }
                        }
                      }
                    }
                  }
                  return 1;
                }
                if ((ArithmeticNumber)obj != null) {
                  return -1;
                }
                return 0;
              }
            /// <summary>
            /// Mixes Value, then Index, then FermatNum into the accumulator. Each step adds a
            /// constant and the field hash to shifted copies of the previous accumulator, so
            /// reordering these lines changes every hash. All fields that Equals compares take
            /// part, so equal instances hash alike.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                ArithmeticNumber _this = this;
                if (_this != null) {
                  ArithmeticNumber _ = _this;
                  int __ = 0;
                  __ = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BigInteger>(comp, _.number) + (__ << 6) + (__ >> 2));
                  __ = -1640531527 + (_.index + (__ << 6) + (__ >> 2));
                  __ = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BigInteger>(comp, _.fermatNumber) + (__ << 6) + (__ >> 2));
                  return __;
                }
                return 0;
              }
            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// True only when all three fields match, with the BigInteger fields compared through
            /// comp; a null argument gives false.
            /// </summary>
            public bool Equals(ArithmeticNumber obj, IEqualityComparer comp) {
                ArithmeticNumber _this = this;
                if (_this != null) {
                  if (obj != null) {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<BigInteger>(comp, _this.fermatNumber, obj.fermatNumber)) {
                      if (_this.index == obj.index) {
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<BigInteger>(comp, _this.number, obj.number);
                      }
                      return false;
                    }
                    return false;
                  }
                  return false;
                }
                return !(obj != null);
              }
            public bool Equals(object obj, IEqualityComparer comp) {
                ArithmeticNumber _this = this;
                ArithmeticNumber _ = obj as ArithmeticNumber;
                if (_ != null) {
                  ArithmeticNumber _0 = _;
                  return _this.Equals(_0, comp);
                }
                return false;
              }
            /// <summary>
            /// Prints the residue alone, so numbers from different moduli with the same value print
            /// identically; value 9 modulo 17 prints as 9.
            /// </summary>
            public override string ToString() {
                return this.number.ToString();
            }
            /// <summary>
            /// 2^k in the ring of integers modulo the Fermat number 2^(2^n)+1, where 2 has the order
            /// 2^(n+1), so that a negative k gives the inverse of 2^(-k).
            /// </summary>
            public static ArithmeticNumber PowerOf2(int n, int k) {
                // For example, n 2 gives 1 << 2 = 4, so fermatNum is 2^4+1 = 17.
                BigInteger fermatNum = BigInteger.Pow(2, 1 << n) + 1;
                // The multiplicative order of 2 modulo fermatNum: for n 2 it is 8, since 2^4 = 16
                // ≡ -1 and so 2^8 ≡ 1. This shift stays positive only for n up to 29.
                int order = 1 << checked(n + 1);
                // C# % keeps the sign of k, so adding order and taking the remainder again moves a
                // negative k into 0..order-1. With order 8, k -1 gives (-1+8)%8 = 7, and 2^7 = 128
                // ≡ 9 mod 17, which is the inverse of 2 since 2·9 = 18 ≡ 1.
                int e = ((k % order) + order) % order;
                return new ArithmeticNumber(fermatNum, n, BigInteger.ModPow(2, e, fermatNum));
            }
            /// <summary>
            /// The product of two numbers modulo the same Fermat number.
            /// </summary>
            public static ArithmeticNumber operator *(ArithmeticNumber a, ArithmeticNumber b) {
                // Only the moduli are compared; the result keeps the index of the left operand.
                if (a.fermatNumber != b.fermatNumber)
                    throw new ZFnumFailure("multiplication of numbers of different moduli");
                // Example modulo 17: 9 * 2 = 18, which reduces to 1. BigInteger remainder takes
                // the sign of the product, so a negative operand gives a negative result.
                return new ArithmeticNumber(a.fermatNumber, a.index, (a.number * b.number) % a.fermatNumber);
            }
            public ArithmeticNumber Negate() {
                // Zero maps to zero; otherwise no reduction is applied, so the result lies in range
                // only when Value lies between 0 and FermatNum. For example, FermatNum 17 with
                // Value 5 gives 12, and Value 0 gives 0.
                return new ArithmeticNumber(this.fermatNumber, this.index, this.number.IsZero ? this.number : ((BigInteger)this.fermatNumber) - this.number);
            }
            /// <summary>
            /// Multiplies by 2^k in the ring, so a negative k divides by 2^-k. Example modulo 17
            /// with index 2: Value 5 shifted by 3 is 40 mod 17 = 6, and shifting 6 by -1 multiplies
            /// by 9 to give 54 mod 17 = 3.
            /// </summary>
            public ArithmeticNumber Shift(int k) {
                ArithmeticNumber _this = this;
                // The power of two is built from index rather than from fermatNumber, so * throws
                // ZFnumFailure if the two no longer agree.
                ArithmeticNumber _ = ComputerArithmetic.PowerOf2(_this.index, k);
                return _this * _;
            }
            /// <summary>
            /// Same field-by-field test as the comparer overload, but with F# equality applied to
            /// the BigIntegers directly.
            /// </summary>
            public bool Equals(ArithmeticNumber obj) {
                ArithmeticNumber _this = this;
                if (_this != null) {
                  if (obj != null) {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<BigInteger>(_this.fermatNumber, obj.fermatNumber)) {
                      if (_this.index == obj.index) {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<BigInteger>(_this.number, obj.number);
                      }
                      return false;
                    }
                    return false;
                  }
                  return false;
                }
                return !(obj != null);
              }
            public sealed override bool Equals(object obj) {
                ArithmeticNumber _this = this;
                ArithmeticNumber _ = obj as ArithmeticNumber;
                if (_ != null) {
                  ArithmeticNumber _0 = _;
                  return _this.Equals(_0);
                }
                return false;
              }
          }

        /// <summary>
        /// Forwards to ArithmeticNumber.PowerOf2; Shift reaches PowerOf2 through this entry point.
        /// </summary>
        internal static ArithmeticNumber PowerOf2(int n, int k) {
            return ArithmeticNumber.PowerOf2(n, k);
        }

        /// <summary>
        /// Last stage of the four-argument chain that starts at PolynomialHeadPrinter, forwarding
        /// the int.
        /// </summary>
        [Serializable]
        internal sealed class IntActionStepper : FSharpFunc<int, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> innerSteppedAction;
            [DebuggerNonUserCode]
            internal IntActionStepper(FSharpFunc<int, Unit> innerSteppedAction) {
                this.innerSteppedAction = innerSteppedAction;
            }
            public override Unit Invoke(int arg40) {
                return innerSteppedAction.Invoke(arg40);
            }
        }

        /// <summary>
        /// Third stage: takes the second string and wraps the remaining int function in
        /// IntActionStepper.
        /// </summary>
        [Serializable]
        internal sealed class StringIntActionStepper : FSharpFunc<string, FSharpFunc<int, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, Unit>> innerSteppedStringAction;
            [DebuggerNonUserCode]
            internal StringIntActionStepper(FSharpFunc<string, FSharpFunc<int, Unit>> innerSteppedStringAction) {
                this.innerSteppedStringAction = innerSteppedStringAction;
            }
            public override FSharpFunc<int, Unit> Invoke(string arg30) {
                FSharpFunc<int, Unit> a = innerSteppedStringAction.Invoke(arg30);
                return new IntActionStepper(a);
            }
        }

        /// <summary>
        /// Second stage: takes an ArithmeticNumber and wraps the remaining string-then-int function
        /// in StringIntActionStepper.
        /// </summary>
        [Serializable]
        internal sealed class ZFnumStringIntAdapter : FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>> innerZFnumAction;
            [DebuggerNonUserCode]
            internal ZFnumStringIntAdapter(FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>> innerZFnumAction) {
                this.innerZFnumAction = innerZFnumAction;
            }
            public override FSharpFunc<string, FSharpFunc<int, Unit>> Invoke(ArithmeticNumber arg20) {
                FSharpFunc<string, FSharpFunc<int, Unit>> a = innerZFnumAction.Invoke(arg20);
                return new StringIntActionStepper(a);
            }
        }

        /// <summary>
        /// Entry of a curried chain that takes a string, an ArithmeticNumber, another string and an
        /// int, in that order. Each Invoke passes its argument to the inner function and returns
        /// the next wrapper, and the chain ends in the inner function's Unit.
        /// </summary>
        [Serializable]
        internal sealed class PolynomialHeadPrinter : FSharpFunc<string, FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>> innerStringZFnumAction;
            [DebuggerNonUserCode]
            internal PolynomialHeadPrinter(FSharpFunc<string, FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>> innerStringZFnumAction) {
                this.innerStringZFnumAction = innerStringZFnumAction;
            }
            public override FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>> Invoke(string arg10) {
                FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>> a = innerStringZFnumAction.Invoke(arg10);
                return new ZFnumStringIntAdapter(a);
            }
        }

        /// <summary>
        /// Forwards an int unchanged to its inner function.
        /// </summary>
        [Serializable]
        internal sealed class IntActionRelay : FSharpFunc<int, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> innerRelayedAction;
            [DebuggerNonUserCode]
            internal IntActionRelay(FSharpFunc<int, Unit> innerRelayedAction) {
                this.innerRelayedAction = innerRelayedAction;
            }
            public override Unit Invoke(int arg30) {
                return innerRelayedAction.Invoke(arg30);
            }
        }

        [Serializable]
        internal sealed partial class StringIntActionHolder : FSharpFunc<string, FSharpFunc<int, Unit>> {
            /// <summary>
            /// Unlike the other string adapters, Invoke returns the inner partial function directly
            /// instead of wrapping it, so the caller receives the same object the inner function
            /// returns.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, Unit>> InnerStringIntFunc;

            internal StringIntActionHolder(FSharpFunc<string, FSharpFunc<int, Unit>> innerStringIntFunc) {
                this.InnerStringIntFunc = innerStringIntFunc;
            }
            public override FSharpFunc<int, Unit> Invoke(string arg) {
                return InnerStringIntFunc.Invoke(arg);
            }
        }
    }
}
