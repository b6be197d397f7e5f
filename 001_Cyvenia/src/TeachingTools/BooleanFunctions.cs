/*
 * Builds propositional formulas as BoolExpr trees: combinational arithmetic over little-endian bit
 * vectors, and benchmark formulas for population-count thresholds, hidden weighted bit, storage
 * access, triangle detection, number sets, n-queens and pigeonhole. Arithmetic builds upward: a
 * full-adder step folded along two equal-length vectors gives MkNatAdd. MkNatSub uses the same
 * fold with one operand negated and the carry started at true, and MkNatLes reads its carry.
 * MkNatMul and the population-count adder tree both reuse MkNatAdd, and the threshold and
 * exact-count formulas compare that count with the bits of a constant. Most loops run through F#
 * collection functions driven by small nested closure classes that hold only the bounds and arrays
 * captured at construction.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using Cyvenia.Quartz;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.TeachingTools
{
  // Definition of various functions operating on Boolean expressions, including
  // the construction of standard benchmark formulas to be used for testing.
  public static partial class BooleanFunctions
  {
    // Converts a value to a string with the invariant culture; null yields the empty string.
    internal static string FormatInvariant<T>(T value)
    {
      // The value is boxed once so a single reference covers both cases for any T. A null
      // reference fails the IFormattable pattern and reaches the null check. The invariant culture
      // keeps generated names identical on every machine; for example, a double 1.5 always formats
      // as 1.5 and never with a comma.
      object boxed = value;
      if (boxed is IFormattable formattable)
        return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
      if (boxed == null)
        return "";
      // Values that are not IFormattable, such as strings, use their own ToString, and a null
      // result from it is also mapped to the empty string.
      return value.ToString() ?? "";
    }

    // Define the name for the kth bit of a named register.
    internal static BoolExpr ParseSeparatedExpr<TI, TJ>(string x, TI i, TJ j)
    {
      // Joins the prefix, the first index, an underscore and the second index, so ("r", 2, 3)
      // gives the text r2_3. That text is then handed to the propositional-logic parser.
      return Compiler.ParsePropLogicExpr(x + BooleanFunctions.FormatInvariant(i) + "_" + BooleanFunctions.FormatInvariant(j));
    }

    // The bit vector of n variables x0, ..., x(n-1) of a named register.
    public static BoolExpr[] MkBitvector(string x, int n)
    {
      // The prefix type function is specialised to int to obtain a formatter that prepends the
      // prefix to each index, so prefix x and index 3 give x3.
      FSharpFunc<int, string> name = (FSharpFunc<int, string>)new BooleanFunctions.PrefixFormatterFactory(x).Specialize<int>();
      // A negative n makes the array allocation throw OverflowException, and n = 0 returns an
      // empty vector. Callers read element 0 as the least significant bit.
      BoolExpr[] array = new BoolExpr[n];
      for (int i = 0; i < n; i = i + 1)
        array[i] = BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName(name.Invoke(i))));
      return array;
    }

    // Exclusive or of two Boolean expressions (sum bits of the adders).
    internal static BoolExpr Xor(BoolExpr a, BoolExpr b) => Expressions.MkBoolNeg(Expressions.MkBoolEqu(a, b));

    // The binary representation of a natural number k, least significant bit first; 0 gives [].
    internal static int[] NatToBits(int k)
    {
      // Halving yields remainders least significant first, but Cons puts each new one at the head,
      // so the list ends most significant first and is reversed after conversion. For k = 6 the
      // remainders 0, 1, 1 build [1; 1; 0], which reverses to [0, 1, 1], that is 0*1 + 1*2 + 1*4.
      // Any k of 0 or below skips the loop and yields an empty array, so such k act as 0 in the
      // comparisons below.
      FSharpList<int> bits = FSharpList<int>.Empty;
      for (int m = k; m > 0; m = m / 2)
        bits = FSharpList<int>.Cons(m % 2, bits);
      return ArrayModule.Reverse<int>(ArrayModule.OfList<int>(bits));
    }

    // A binary digit as a Boolean constant.
    internal static BoolExpr BitToBoolConst(int b) => BoolExpr.NewBoolConst(b == 1);

    // Computes an n-bit adder as a combinational Boolean IF circuit.
    public static BoolExpr[] MkNatAdd(BoolExpr[] x, BoolExpr[] y)
    {
      // Folds the full-adder step pairwise over x and y, starting from the list [false] whose head
      // is the carry. After n steps the list is [c_n; s_(n-1); ...; s_0]. Reversing gives n+1
      // bits, least significant first, with the final carry last. Fold2 throws when x and y differ
      // in length, so callers pad both operands first. For 3 + 1 with x = [1,1] and y = [1,0]: s0
      // = 0 with carry 1, s1 = 0 with carry 1, giving [0,0,1] = 4.
      return ArrayModule.OfList<BoolExpr>(ListModule.Reverse<BoolExpr>(ArrayModule.Fold2<BoolExpr, BoolExpr, FSharpList<BoolExpr>>(BooleanFunctions.AdderCarryStep.Instance, FSharpList<BoolExpr>.Cons(BoolExpr.NewBoolConst(false), FSharpList<BoolExpr>.Empty), x, y)));
    }

    // Computes an n-bit subtracter as a combinational Boolean IF circuit.
    public static BoolExpr[] MkNatSub(BoolExpr[] x, BoolExpr[] y)
    {
      // A null y throws ArgumentNullException with the parameter name array before any circuit is
      // built.
      if (y == null)
        throw new System.ArgumentNullException("array");
      // Complementing every bit of y and starting the carry at true computes x + not(y) + 1, the
      // two's-complement difference, so both operands must have the same length.
      BoolExpr[] array = new BoolExpr[y.Length];
      int i = 0;
      while (i < array.Length)
      {
        array[i] = Expressions.MkBoolNeg(y[i]);
        i = i + 1;
      }
      // The first n result bits hold (x - y) mod 2^n and the last is the carry out, true exactly
      // when x >= y as unsigned numbers. For x = [0,1] (2) and y = [1,0] (1): not y = [0,1], the
      // sum bits are [1,0] (1) and the carry is 1 because 2 >= 1.
      return ArrayModule.OfList<BoolExpr>(ListModule.Reverse<BoolExpr>(ArrayModule.Fold2<BoolExpr, BoolExpr, FSharpList<BoolExpr>>(BooleanFunctions.AdderBorrowStep.Instance, FSharpList<BoolExpr>.Cons(BoolExpr.NewBoolConst(true), FSharpList<BoolExpr>.Empty), x, array)));
    }

    // Computes whether the binary number x is less than the number y in a combinational circuit.
    public static BoolExpr MkNatLes(BoolExpr[] x, BoolExpr[] y)
    {
      BoolExpr[] array = BooleanFunctions.MkNatSub(x, y);
      // MkNatSub always returns at least the carry bit, so the last index exists even for empty
      // operands. Negating the carry gives x < y; for x = 1 and y = 2 there is no carry, so the
      // result is true. Two empty vectors keep the initial carry true and give false.
      return Expressions.MkBoolNeg(array[checked(ArrayModule.Length<BoolExpr>(array) - 1)]);
    }

    // This auxiliary function constructs a list of conjunctions xi*y.
    internal static BoolExpr[] ConjoinWithEach(BoolExpr[] x, BoolExpr yi)
    {
      if (x == null)
        throw new System.ArgumentNullException("array");
      // Each bit of x is ANDed with the same bit of y, giving the partial product x*yi: x itself
      // when yi holds and zero otherwise, with the length of x.
      BoolExpr[] array = new BoolExpr[x.Length];
      int i = 0;
      while (i < array.Length)
      {
        array[i] = Expressions.MkBoolConj(x[i], yi);
        i = i + 1;
      }
      return array;
    }

    // Computes the product of two binary numbers (shift-and-adder algorithm).
    public static BoolExpr[] MkNatMul(BoolExpr[] x, BoolExpr[] y)
    {
      // The fold state is (z, i). z is the running product, started as length(x) zeros, and i is
      // the index of the current y bit, which equals the number of low bits of z already final.
      // Each step adds x*y_i to the top length(x) bits of z, so z grows one bit per y bit and ends
      // with length(x) + length(y) bits. For x = [1,1] and y = [1,1]: after y0, z = [1,1,0] (3);
      // after y1, z = [1] followed by 1 + 3 = [0,0,1], giving [1,0,0,1] = 9.
      int length = ArrayModule.Length<BoolExpr>(x);
      // Use fold to iterate over the bits y_i.
      return ArrayModule.Fold<BoolExpr, System.Tuple<BoolExpr[], int>>(new BooleanFunctions.ShiftedAccumulator(x), new System.Tuple<BoolExpr[], int>(ArrayModule.Create<BoolExpr>(length, BoolExpr.NewBoolConst(false)), 0), y).Item1;
    }

    // Splits the bits into triples and computes the 2-bit population count
    // of each triple with a full adder.
    internal static FSharpList<BoolExpr[]> CompressColumns(FSharpList<BoolExpr> l)
    {
      // TailOrNull is null only on the empty list, so the loop runs while bits remain. It repeats
      // only after padding a short tail to exactly three bits, so each call either returns the
      // empty list or emits one pair and recurses past the triple. The output holds ceil(n/3)
      // pairs; for 7 bits the triples are (x0,x1,x2), (x3,x4,x5) and (x6,0,0).
      FSharpList<BoolExpr> fSharpList = l;
      while (fSharpList.TailOrNull != null)
      {
        FSharpList<BoolExpr> tailOrNull1 = fSharpList.TailOrNull;
        if (tailOrNull1.TailOrNull == null)
        {
          // A single bit is padded with two zeros.
          BoolExpr head1 = fSharpList.HeadOrDefault;
          fSharpList = FSharpList<BoolExpr>.Cons(head1, FSharpList<BoolExpr>.Cons(BoolExpr.NewBoolConst(false), FSharpList<BoolExpr>.Cons(BoolExpr.NewBoolConst(false), FSharpList<BoolExpr>.Empty)));
          continue;
        }
        // Here the list has exactly two elements, because the tail's tail is the empty list.
        if (tailOrNull1.TailOrNull.TailOrNull == null)
        {
          // Two bits are padded with one zero.
          BoolExpr head2 = tailOrNull1.HeadOrDefault;
          BoolExpr head3 = fSharpList.HeadOrDefault;
          fSharpList = FSharpList<BoolExpr>.Cons(head3, FSharpList<BoolExpr>.Cons(head2, FSharpList<BoolExpr>.Cons(BoolExpr.NewBoolConst(false), FSharpList<BoolExpr>.Empty)));
          continue;
        }
        FSharpList<BoolExpr> tailOrNull2 = tailOrNull1.TailOrNull;
        BoolExpr first = fSharpList.HeadOrDefault;
        BoolExpr second = tailOrNull1.HeadOrDefault;
        BoolExpr third = tailOrNull2.HeadOrDefault;
        // Each pair is a 2-bit number, least significant first. The sum bit is the XOR of the
        // three bits, and the carry is their majority, true when at least two hold. Bits 1, 1, 0
        // give [0,1] = 2.
        return FSharpList<BoolExpr[]>.Cons(new BoolExpr[2]
        {
          BooleanFunctions.Xor(first, BooleanFunctions.Xor(second, third)),
          Expressions.MkBoolDisj(Expressions.MkBoolConj(third, Expressions.MkBoolDisj(second, first)), Expressions.MkBoolConj(second, first))
        }, BooleanFunctions.CompressColumns(tailOrNull2.TailOrNull));
      }
      return FSharpList<BoolExpr[]>.Empty;
    }

    // Computes the least power of 2 that is at least the integer lx.
    internal static System.Tuple<int, int> FindLog2Bound(int exp2, int log2, int lx)
    {
      // Doubles exp2 and increments log2 together until exp2 reaches lx. From the start (1, 0) it
      // returns (2^m, m) for the least m with 2^m >= lx. For lx = 5 the state goes (1,0), (2,1),
      // (4,2), (8,3). Any lx of 1 or below returns the start unchanged, and an lx above 2^30 makes
      // the checked doubling throw OverflowException.
      while (!(exp2 >= lx))
      {
        int num1 = checked(exp2 + exp2);
        int num2 = checked(log2 + 1);
        int num3 = lx;
        // The temporaries assign the new exponent and power together; lx itself never changes.
        int num4 = num2;
        int num5 = num1;
        lx = num3;
        log2 = num4;
        exp2 = num5;
      }
      return new System.Tuple<int, int>(exp2, log2);
    }

    // The padding entry: a population count of zero as a vector of length 2.
    internal static FSharpFunc<T, BoolExpr[]> GetZeroPairs<T>()
    {
      // One shared instance ignores its argument and returns a fresh [false; false] array on each
      // call, so padding entries never share an array.
      return BooleanFunctions.ZeroPairProvider<T>.Instance;
    }

    // This function adds the adjacent pairs of the numbers in the list.
    internal static FSharpList<BoolExpr[]> AddAdjacentPairs(FSharpList<BoolExpr[]> l)
    {
      // Sums entries two at a time with MkNatAdd, so 2m numbers of b bits become m numbers of b+1
      // bits. The empty list gives the empty list, and a single last entry passes through
      // unchanged. MkNatAdd needs equal lengths, which holds because all entries at one level have
      // the same width.
      if (l.TailOrNull == null)
        return FSharpList<BoolExpr[]>.Empty;
      FSharpList<BoolExpr[]> tailOrNull = l;
      // The tail of a one-element list is the empty list, whose own TailOrNull is null, so this
      // branch catches exactly one element.
      if (tailOrNull.TailOrNull.TailOrNull == null)
        return FSharpList<BoolExpr[]>.Cons(tailOrNull.HeadOrDefault, FSharpList<BoolExpr[]>.Empty);
      FSharpList<BoolExpr[]> tailOrNull1 = tailOrNull.TailOrNull;
      BoolExpr[] y = tailOrNull1.HeadOrDefault;
      BoolExpr[] head = tailOrNull.HeadOrDefault;
      FSharpList<BoolExpr[]> tailOrNull2 = tailOrNull1.TailOrNull;
      return FSharpList<BoolExpr[]>.Cons(BooleanFunctions.MkNatAdd(head, y), BooleanFunctions.AddAdjacentPairs(tailOrNull2));
    }

    // Construct an adder tree that sums up all numbers of the list.
    internal static BoolExpr[] ReduceToSingle(FSharpList<BoolExpr[]> l)
    {
      // Each pass halves the list, so a power-of-two length reaches 1 after log2 passes. An empty
      // list stays empty and never reaches length 1, so callers pass at least one entry.
      while (l.Length != 1)
      {
        l = BooleanFunctions.AddAdjacentPairs(l);
      }
      return ListModule.Head<BoolExpr[]>(l);
    }

    // An adder tree that computes the population count of the bit vector x.
    // It returns a bitvector of length 1 + floor(log_2(n)).
    public static BoolExpr[] MkPopulationCount(BoolExpr[] x)
    {
      // The 2-bit population counts of the triples of bits of x.
      FSharpList<BoolExpr[]> l1 = BooleanFunctions.CompressColumns(ArrayModule.ToList<BoolExpr>(x));
      // The padding in order to ensure that the length of the list is a power of two.
      int count = l1.Length;
      // The number of pairs is rounded up to a power of two so that every pass pairs all entries
      // and their widths stay equal. With no input bits, count is 0, the bound is 1 and one zero
      // pair is added, so the tree always has an entry.
      System.Tuple<int, int> tuple5 = BooleanFunctions.FindLog2Bound(1, 0, count);
      int item12 = tuple5.Item1;
      // The zero pairs are placed before the real pairs; since they add 0, their position does not
      // change the sum. With 7 bits there are 3 pairs, the bound is 4, one zero pair is added, and
      // two levels of addition give a 4-bit sum.
      FSharpList<BoolExpr[]> l2 = Operators.op_Append<BoolExpr[]>(ListModule.Initialize<BoolExpr[]>(checked(item12 - count), BooleanFunctions.GetZeroPairs<int>()), l1);
      // Compute the population count as the value of an adder tree.
      BoolExpr[] yy = BooleanFunctions.ReduceToSingle(l2);
      // The kept width is the exponent of the least power of two that is at least n+1, which is
      // enough bits for every count from 0 to n. For n = 7 the bound is 8 with exponent 3, so 3 of
      // the 4 sum bits are kept. The dropped high bit is false for every assignment because the
      // count cannot exceed 7.
      System.Tuple<int, int> tuple6 = BooleanFunctions.FindLog2Bound(1, 0, checked(ArrayModule.Length<BoolExpr>(x) + 1));
      int item2 = tuple6.Item2;
      int num1 = checked(item2 - 1);
      int num2 = yy.Length;
      int num4;
      // The kept length is the smaller of that exponent and the tree width. For n = 0 the exponent
      // is 0, so the length is 0 and an empty vector is returned.
      if (num1 < 0 + num2)
      {
        num4 = num1;
      }
      else
      {
        num4 = 0 + num2 - 1;
      }
      int num5 = num4;
      int num6 = num5 - 0 + 1;
      if (num6 <= 0)
      {
        return System.Array.Empty<BoolExpr>();
      }
      BoolExpr[] array1 = new BoolExpr[num6];
      System.Array.Copy((System.Array)yy, 0, (System.Array)array1, 0, num6);
      return array1;
    }

    // 24. MkThresholdMoreThanK
    public static BoolExpr MkThresholdMoreThanK(int k, BoolExpr[] x)
    {
      // The result states k < popcount(x), meaning more than k of the bits are true. Both the
      // count and k's constant bits get false bits appended at the high end up to a common width,
      // because MkNatSub needs equal lengths. For k = 2 over 5 bits the count has width 3, and k's
      // bits [0,1] become [0,1,0].
      BoolExpr[] array1 = BooleanFunctions.MkPopulationCount(x);
      // Binary representation of k
      int[] array2 = BooleanFunctions.NatToBits(k);
      if (array2 == null)
        throw new System.ArgumentNullException("array");
      BoolExpr[] array3 = new BoolExpr[array2.Length];
      int i = 0;
      // Each binary digit of k becomes a Boolean constant, so k is fixed into the comparison
      // circuit.
      while (i < array3.Length)
      {
        array3[i] = BooleanFunctions.BitToBoolConst(array2[i]);
        i = i + 1;
      }
      BoolExpr[] y1 = array3;
      int x1 = ArrayModule.Length<BoolExpr>(array1);
      int y2 = ArrayModule.Length<BoolExpr>(y1);
      int num1;
      // The common width is the larger of the two lengths, and only the shorter vector receives
      // appended false bits as most significant zeros.
      if (x1 < y2)
      {
        num1 = y2;
      }
      else
      {
        num1 = x1;
      }
      int num2 = num1;
      int count1 = checked(num2 - x1);
      BoolExpr[] x2 = ArrayModule.Append<BoolExpr>(array1, ArrayModule.Create<BoolExpr>(count1, BoolExpr.NewBoolConst(false)));
      int count2 = checked(num2 - y2);
      BoolExpr[] y3 = ArrayModule.Append<BoolExpr>(y1, ArrayModule.Create<BoolExpr>(count2, BoolExpr.NewBoolConst(false)));
      // Passing k's bits as the first operand makes MkNatLes express k < count. A k of 0 or below
      // gives no bits and is compared as 0, so the formula then says at least one bit is true.
      return BooleanFunctions.MkNatLes(y3, x2);
    }

    // 25. MkExactlyKofN
    public static BoolExpr MkExactlyKofN(int k, BoolExpr[] x)
    {
      // Pads the count and k's constant bits to a common width in the same way as
      // MkThresholdMoreThanK, then requires every bit position to agree.
      BoolExpr[] array1 = BooleanFunctions.MkPopulationCount(x);
      // Binary representation of k
      int[] array2 = BooleanFunctions.NatToBits(k);
      if (array2 == null)
        throw new System.ArgumentNullException("array");
      BoolExpr[] array3 = new BoolExpr[array2.Length];
      int i = 0;
      while (i < array3.Length)
      {
        array3[i] = BooleanFunctions.BitToBoolConst(array2[i]);
        i = i + 1;
      }
      BoolExpr[] y1 = array3;
      int x1 = ArrayModule.Length<BoolExpr>(array1);
      int y2 = ArrayModule.Length<BoolExpr>(y1);
      int num1;
      if (x1 < y2)
      {
        num1 = y2;
      }
      else
      {
        num1 = x1;
      }
      int num2 = num1;
      int count1 = checked(num2 - x1);
      BoolExpr[] x2 = ArrayModule.Append<BoolExpr>(array1, ArrayModule.Create<BoolExpr>(count1, BoolExpr.NewBoolConst(false)));
      int count2 = checked(num2 - y2);
      BoolExpr[] yy = ArrayModule.Append<BoolExpr>(y1, ArrayModule.Create<BoolExpr>(count2, BoolExpr.NewBoolConst(false)));
      // Map2 pairs equal positions and turns each pair into an equivalence; their conjunction
      // holds exactly when the count equals k. For k = 3 over 4 bits the count has width 3 and k
      // becomes [1,1,0], giving c0 <=> true, c1 <=> true, c2 <=> false. A k wider than the count
      // compares its high bits with padded false bits, so such a formula can only be false.
      BoolExpr[] array4 = ArrayModule.Map2<BoolExpr, BoolExpr, BoolExpr>(BooleanFunctions.EquivalenceOperator.Instance, x2, yy);
      return Expressions.MkListConj(ArrayModule.ToList<BoolExpr>(array4));
    }

    // 31. MkHiddenWeightedBit
    public static BoolExpr MkHiddenWeightedBit(int n)
    {
      // The inputs are fresh variables x0..x(n-1). The formula is true when the weight w, the
      // number of true inputs, is at least 1 and x_(w-1) is true. For n = 4 with x1, x2 and x3
      // true, w = 3, so only the i = 2 term can hold, and it does because x2 is true.
      BoolExpr[] array1 = BooleanFunctions.MkBitvector("x", n);
      BoolExpr boolExpr1 = BoolExpr.NewBoolConst(false);
      BoolExpr boolExpr2 = BoolExpr.NewBoolConst(false);
      int num1;
      int i = 0;
      num1 = checked(n - 1);
      while (i <= num1)
      {
        // This accumulator collects the disjunction of all inputs, which states w >= 1.
        boolExpr2 = Expressions.MkBoolDisj(boolExpr2, array1[i]);
        // Term i pairs x_i with the exact-count formula for i+1, so for any assignment at most one
        // term's count condition holds. Every call builds a new population-count circuit, so the
        // formula size grows with n times the counter size.
        boolExpr1 = Expressions.MkBoolDisj(boolExpr1, Expressions.MkBoolConj(array1[i], BooleanFunctions.MkExactlyKofN(checked(i + 1), array1)));
        i = i + 1;
      }
      // The conjunction with the any-input disjunction excludes w = 0. With n = 0 both
      // accumulators stay false.
      return Expressions.MkBoolConj(boolExpr2, boolExpr1);
    }

    // 35. MkDirectStorageAccess
    public static BoolExpr MkDirectStorageAccess(BoolExpr[] x, BoolExpr[] y)
    {
      // x is the address, least significant bit first, and y holds the stored bits; the formula is
      // true when the y bit selected by x's value is true. For each index of y, a minterm over all
      // address bits is built from the index's binary digits, conjoined with that y bit, and added
      // to the disjunction.
      int num1 = x.Length;
      int num2 = y.Length;
      BoolExpr boolExpr1 = BoolExpr.NewBoolConst(false);
      int num3;
      int index1 = 0;
      num3 = checked(num2 - 1);
      while (index1 <= num3)
      {
        // The binary representation of index1.
        int[] z = BooleanFunctions.NatToBits(index1);
        BoolExpr xi = BoolExpr.NewBoolConst(true);
        int num4;
        int index2 = 0;
        num4 = checked(num1 - 1);
        while (index2 <= num4)
        {
          BoolExpr boolExpr2;
          // NatToBits omits leading zeros, so reading a digit past the end of z throws. The catch
          // treats that digit as 0, which gives the negated address bit. With 2 address bits and
          // index 1, z = [1], so the minterm is x0 and not x1.
          try
          {
            if (z[index2] == 1)
              boolExpr2 = x[index2];
            else
              boolExpr2 = BoolExpr.NewBoolNeg(x[index2]);
          }
          catch (System.Exception)
          {
            boolExpr2 = BoolExpr.NewBoolNeg(x[index2]);
          }
          // Literals are conjoined on the outside, so the highest address bit ends up outermost
          // and the constant true innermost.
          xi = Expressions.MkBoolConj(boolExpr2, xi);
          index2 = index2 + 1;
        }
        xi = Expressions.MkBoolConj(y[index1], xi);
        // Each finished term is written to the console through F# printf with %O before it is
        // added, so every call prints one line per entry of y.
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<BoolExpr, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<BoolExpr, Unit>, TextWriter, Unit, Unit, BoolExpr>("adding %O\n")).Invoke(xi);
        // Terms are prepended, so the highest index is outermost in the disjunction. An empty y
        // leaves the result false.
        boolExpr1 = Expressions.MkBoolDisj(xi, boolExpr1);
        index1 = index1 + 1;
      }
      return boolExpr1;
    }

    // 37 MkClique3
    public static BoolExpr MkClique3(BoolExpr[][] x)
    {
      // n is the number of nodes in the graph
      int n = x.Length;
      // x is read as an adjacency matrix x[i][j]. The triple loop ORs, for every i < j < k, the
      // conjunction of the edges x[i][j], x[j][k] and x[i][k], so this part holds when the upper
      // triangle describes a graph with a triangle. With fewer than three nodes no triple exists
      // and this part stays false.
      BoolExpr boolExpr1 = BoolExpr.NewBoolConst(false);
      int num1;
      int index1 = 0;
      num1 = checked(n - 1);
      while (index1 <= num1)
      {
        int num2;
        int index2 = checked(index1 + 1);
        num2 = checked(n - 1);
        while (index2 <= num2)
        {
          int num3;
          int index3 = checked(index2 + 1);
          num3 = checked(n - 1);
          while (index3 <= num3)
          {
            BoolExpr boolExpr2 = Expressions.MkBoolConj(x[index1][index2], Expressions.MkBoolConj(x[index2][index3], x[index1][index3]));
            boolExpr1 = Expressions.MkBoolDisj(boolExpr2, boolExpr1);
            index3 = index3 + 1;
          }
          index2 = index2 + 1;
        }
        index1 = index1 + 1;
      }
      int num4;
      int index4 = 0;
      num4 = checked(n - 1);
      // This loop conjoins the negation of every entry on or below the diagonal, x[i][j] with j <=
      // i, so a satisfying matrix has those entries false and encodes the graph only above the
      // diagonal. For n = 3 the only triple is (0,1,2), and x00, x10, x11, x20, x21 and x22 must
      // all be false.
      while (index4 <= num4)
      {
        int num5;
        int index5 = 0;
        num5 = index4;
        while (index5 <= num5)
        {
          boolExpr1 = Expressions.MkBoolConj(Expressions.BoolExpr.NewBoolNeg(x[index4][index5]), boolExpr1);
          index5 = index5 + 1;
        }
        index4 = index4 + 1;
      }
      return boolExpr1;
    }

    // Compute the set of prime numbers smaller than m.
    public static FSharpSet<int> ComputePrimeNumbers(int m)
    {
      // The empty set of prime numbers.
      FSharpSet<int> fSharpSet = new FSharpSet<int>(FSharpList<int>.Empty);
      // The candidate range 2..m-1 has m-2 elements, with its length computed in 64 bits so that
      // an empty range yields no candidates. For m <= 2 the result is the empty set.
      int count = checked(m - 1);
      long num1;
      ulong num2;
      if (count < 2)
      {
        num1 = 0;
      }
      else
      {
        num1 = count - 2 + 1L;
      }
      num2 = (ulong)num1;
      var tmp_clctr14 = default(ListCollector<int>);
      ulong num3 = 0;
      int num4 = 2;
      while (num3 < num2)
      {
        tmp_clctr14.Add(num4);
        num4 = num4 + 1;
        num3 = num3 + 1;
      }
      FSharpSet<int> set = new FSharpSet<int>(tmp_clctr14.Close());

      FSharpRef<bool> again = new FSharpRef<bool>(true);
      int p;
      // The smallest remaining candidate is always prime, so it is recorded and it and all its
      // multiples below m are removed. Sieving stops once p*p >= m. Any composite left below m
      // would have a prime factor smaller than p, which was already sieved, so every remaining
      // element is prime and is joined to the result. For m = 10: p = 2 removes 2, 4, 6, 8; p = 3
      // removes 3, 9; p = 5 removes 5 and stops since 25 >= 10, giving {2,3,5} plus {7}.
      while (again.contents && !set.IsEmpty)
      {
        // count is reused here to hold the current prime.
        count = SetModule.MinElement<int>(set);
        fSharpSet = fSharpSet.Add(count);
        num4 = count;
        while (num4 < m)
        {
          p = num4;
          set = set.Remove(p);
          num4 = checked(num4 + count);
        }
        again.contents = checked(count * count) < m;
      }
      FSharpSet<int> result15 = fSharpSet;
      FSharpSet<int> otherSet = set;
      fSharpSet = result15 + otherSet;
      return fSharpSet;
    }

    // Turn a set of natural numbers into a Boolean expression of a given length.
    public static BoolExpr NatSetToBoolExpr(BoolExpr[] x, FSharpSet<int> s)
    {
      // Each element of s becomes a minterm over x that is true exactly when x, read least
      // significant bit first, encodes that number. The disjunction of these minterms therefore
      // holds when x encodes a member of s. Only the lowest n bits of each element are read. For n
      // = 3 and s = {5}, the minterm is x0, not x1, x2.
      int n = x.Length;
      return Expressions.MkListDisj(ListModule.Map<int, BoolExpr>(new BooleanFunctions.SubsetConjunction(x, n), SetModule.ToList<int>(s)));
    }

    // 57-59 Squares
    public static BoolExpr MkSquares(BoolExpr[] x)
    {
      int n = x.Length;
      int num1;
      if (n >= 0 && n < 31)
      {
        // slen is 2^n, the number of values an n-bit vector can encode. The shift is used for n
        // below 31 and the library power otherwise.
        num1 = 1 << n;
      }
      else if (n >= 0)
      {
        num1 = Operators.OperatorIntrinsics.PowInt32(2, n);
      }
      else
      {
        num1 = 1 / Operators.OperatorIntrinsics.PowInt32(2, n);
      }
      int slen = num1;
      int i = 0;
      int p = 0;
      FSharpSet<int> set = new FSharpSet<int>(FSharpList<int>.Empty);
      int x_i;
      // Collects the squares 0, 1, 4, 9, ... below 2^n, so the formula holds when x encodes a
      // perfect square. For n = 4 it collects 0, 1, 4 and 9, and stops at 16.
      while (p < slen)
      {
        x_i = p;
        set = set.Add(x_i);
        i = checked(i + 1);
        p = checked(i * i);
      }
      return BooleanFunctions.NatSetToBoolExpr(x, set);
    }

    // 63-65 Multiples
    public static BoolExpr MkMultiples(int k, BoolExpr[] x)
    {
      int n = x.Length;
      int num1;
      if (n >= 0 && n < 31)
      {
        num1 = 1 << n;
      }
      else if (n >= 0)
      {
        num1 = Operators.OperatorIntrinsics.PowInt32(2, n);
      }
      else
      {
        num1 = 1 / Operators.OperatorIntrinsics.PowInt32(2, n);
      }
      // 2^n / k is the largest multiplier, and the range 0..num2 gives num2 + 1 multiples. A k of
      // 0 throws DivideByZeroException here. For n = 4 and k = 3, 16 / 3 = 5, giving the multiples
      // 0, 3, 6, 9, 12 and 15.
      int num2 = num1 / k;
      var x1 = x;
      long num3;
      if (num2 < 0)
      {
        num3 = 0;
      }
      else
      {
        num3 = num2 - 0 + 1L;
      }
      ulong num4 = (ulong)num3;
      var tmp_clctr11 = default(ListCollector<int>);
      ulong num5 = 0;
      int num6 = 0;
      while (num5 < num4)
      {
        int i = num6;
        // When k divides 2^n, the last multiple equals 2^n, whose lowest n bits are all zero. Its
        // minterm is then the same as the one for 0 and adds no new value to the formula.
        tmp_clctr11.Add(checked(k * i));
        num6 = num6 + 1;
        num5 = num5 + 1;
      }
      FSharpSet<int> set = new FSharpSet<int>(tmp_clctr11.Close());
      return BooleanFunctions.NatSetToBoolExpr(x1, set);
    }

    // n-queens
    internal static BoolExpr MakeQVariable<TI, TJ>(System.Tuple<TI, TJ> tupledArg)
    {
      // Name is "q" followed by both indices separated by "_", e.g. (2,3) gives "q2_3".
      return BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName("q" + BooleanFunctions.FormatInvariant(tupledArg.Item1) + "_" + BooleanFunctions.FormatInvariant(tupledArg.Item2))));
    }

    // Auxiliary function queen(N)
    internal static int WrapIndex(int N, int i)
    {
      // The C# % operator keeps the sign of the dividend, so a negative remainder is moved up by N
      // into 0..N-1. WrapIndex(4, -1) gives 3 and WrapIndex(4, 5) gives 1. N = 0 throws
      // DivideByZeroException.
      int num = i % N;
      if (num < 0)
      {
        return checked(num + N);
      }
      return num;
    }

    // Auxiliary function queen(N)
    internal static FSharpFunc<System.Tuple<TI, TJ>, BoolExpr> GetNegatedPairVariable<TI, TJ>()
    {
      // Returns the shared instance that maps a pair (i, j) to the negated variable q_i_j.
      return BooleanFunctions.NegatedPairVariable<TI, TJ>.Instance;
    }

    // Auxiliary function queen(N)
    internal static FSharpList<System.Tuple<int, int>> RowPairs(int N, int i, int j)
    {
      // Maps each offset k = 1..N-1 to (i, (j+k) mod N), listing every other cell of row i exactly
      // once and wrapping past the last column. For N = 4 and cell (1,2) it gives (1,3), (1,0),
      // (1,1). For N <= 1 the range is empty.
      BooleanFunctions.RowPairFunc rowPairFunc = new BooleanFunctions.RowPairFunc(N, i, j);
      int count = checked(N - 1);
      long num1;
      ulong num2;
      if (count < 1)
      {
        num1 = 0;
      }
      else
      {
        // The inclusive range 1..count has count elements, computed in 64 bits so that a count
        // below 1 yields none.
        num1 = count - 1 + 1L;
      }
      num2 = (ulong)num1;
      var tmp_clctr14 = default(ListCollector<int>);
      ulong num3 = 0;
      int num4 = 1;
      while (num3 < num2)
      {
        tmp_clctr14.Add(num4);
        num4 = num4 + 1;
        num3 = num3 + 1;
      }
      FSharpList<int> val = tmp_clctr14.Close();
      return ListModule.Map<int, System.Tuple<int, int>>(rowPairFunc, val);
    }

    // Auxiliary function queen(N)
    internal static FSharpList<System.Tuple<int, int>> ColumnPairs(int N, int i, int j)
    {
      // Walks column j the same way: ((i+k) mod N, j) for k = 1..N-1 lists every other cell of the
      // column once.
      BooleanFunctions.ColumnPairFunc columnPairFunc = new BooleanFunctions.ColumnPairFunc(N, i, j);
      int count = checked(N - 1);
      long num1;
      ulong num2;
      if (count < 1)
      {
        num1 = 0;
      }
      else
      {
        num1 = count - 1 + 1L;
      }
      num2 = (ulong)num1;
      var tmp_clctr14 = default(ListCollector<int>);
      ulong num3 = 0;
      int num4 = 1;
      while (num3 < num2)
      {
        tmp_clctr14.Add(num4);
        num4 = num4 + 1;
        num3 = num3 + 1;
      }
      FSharpList<int> val = tmp_clctr14.Close();
      return ListModule.Map<int, System.Tuple<int, int>>(columnPairFunc, val);
    }

    // Auxiliary function queen(N)
    internal static FSharpList<System.Tuple<int, int>> AntiDiagonalPairs(int N, int i, int j)
    {
      // Steps up and to the right with wrap-around, keeping only cells whose row plus column still
      // equals i + j. Collect joins the zero- or one-element lists. For N = 4 and cell (1,1): k =
      // 1 gives (0,2), k = 2 gives (3,3) with sum 6 and is dropped, and k = 3 gives (2,0).
      BooleanFunctions.AntiDiagonalFunc antiDiagonalFunc = new BooleanFunctions.AntiDiagonalFunc(N, i, j);
      int count = checked(N - 1);
      long num1;
      ulong num2;
      if (count < 1)
      {
        num1 = 0;
      }
      else
      {
        num1 = count - 1 + 1L;
      }
      num2 = (ulong)num1;
      var tmp_clctr14 = default(ListCollector<int>);
      ulong num3 = 0;
      int num4 = 1;
      while (num3 < num2)
      {
        tmp_clctr14.Add(num4);
        num4 = num4 + 1;
        num3 = num3 + 1;
      }
      FSharpList<int> val = tmp_clctr14.Close();
      return ListModule.Collect<int, System.Tuple<int, int>>(antiDiagonalFunc, val);
    }

    // Auxiliary function queen(N)
    internal static FSharpList<System.Tuple<int, int>> DiagonalPairs(int N, int i, int j)
    {
      // Steps down and to the right with wrap-around, keeping cells whose row minus column equals
      // i - j. For N = 4 and cell (1,2): k = 1 gives (2,3), k = 2 gives (3,0) and is dropped, and
      // k = 3 gives (0,1).
      BooleanFunctions.DiagonalFunc diagonalFunc = new BooleanFunctions.DiagonalFunc(N, i, j);
      int count = checked(N - 1);
      long num1;
      ulong num2;
      if (count < 1)
      {
        num1 = 0;
      }
      else
      {
        num1 = count - 1 + 1L;
      }
      num2 = (ulong)num1;
      var tmp_clctr14 = default(ListCollector<int>);
      ulong num3 = 0;
      int num4 = 1;
      while (num3 < num2)
      {
        tmp_clctr14.Add(num4);
        num4 = num4 + 1;
        num3 = num3 + 1;
      }
      FSharpList<int> val = tmp_clctr14.Close();
      return ListModule.Collect<int, System.Tuple<int, int>>(diagonalFunc, val);
    }

    // Auxiliary function queen(N)
    internal static FSharpFunc<TI, BoolExpr> MakeDisjunctionOverN<TI>(int N)
    {
      // The returned function maps a row i to q_i_0 or ... or q_i_(N-1).
      return new BooleanFunctions.DisjunctionOverN<TI>(N);
    }

    // queen(N) is satisfiable if and only if the N-queen problem has a solution.
    public static BoolExpr queen(int N)
    {
      // The generic constructor of the queen variables q_i_j.
      FSharpTypeFunc queenVariable = BooleanFunctions.TypeFuncMarker.Instance;
      // NQueenRowCells expands a row index into its N cells, so collecting over rows 0..N-1 lists
      // all N*N cells in row-major order.
      BooleanFunctions.NQueenRowCells rowCells = new BooleanFunctions.NQueenRowCells(N);
      FSharpList<System.Tuple<int, int>> val;
      {
        int count = checked(N - 1);
        long num1;
        ulong num2;
        if (count < 0)
        {
          num1 = 0;
        }
        else
        {
          // The inclusive range 0..count has count+1 elements, computed in 64 bits; for N <= 0 it
          // is empty.
          num1 = count - 0 + 1L;
        }
        num2 = (ulong)num1;
        var tmp_clctr14 = default(ListCollector<int>);
        ulong num3 = 0;
        int num4 = 0;
        while (num3 < num2)
        {
          tmp_clctr14.Add(num4);
          num4 = num4 + 1;
          num3 = num3 + 1;
        }
        FSharpList<int> val16 = tmp_clctr14.Close();
        val = ListModule.Collect<int, System.Tuple<int, int>>(rowCells, val16);
      }
      // The queen variables of all cells of the board.
      FSharpList<BoolExpr> tuplesBoolExprList = ListModule.Map<System.Tuple<int, int>, BoolExpr>((FSharpFunc<System.Tuple<int, int>, BoolExpr>)((FSharpTypeFunc)queenVariable.Specialize<int>()).Specialize<int>(), val);
      // For N = 4 the constraint for cell (0,0) lists row cells (0,1), (0,2), (0,3), column cells
      // (1,0), (2,0), (3,0) and diagonal cells (1,1), (2,2), (3,3), and no anti-diagonal cells.
      FSharpFunc<System.Tuple<int, int>, BoolExpr> diagonalIndexesMappingCopy = new BooleanFunctions.QueenConstraint(N);
      // A queen on a cell excludes queens on all other cells of its row, column and diagonals.
      FSharpList<BoolExpr> chessDiagonalIndexesBoolExpr = ListModule.Map<System.Tuple<int, int>, BoolExpr>(diagonalIndexesMappingCopy, val);
      // Every row holds at least one queen.
      FSharpFunc<int, BoolExpr> arr2d_mapping2 = BooleanFunctions.MakeDisjunctionOverN<int>(N);
      int count2 = checked(N - 1);
      long num5;
      ulong num6;
      if (count2 < 0)
      {
        num5 = 0;
      }
      else
      {
        num5 = count2 - 0 + 1L;
      }
      num6 = (ulong)num5;
      FSharpList<BoolExpr> val17;
      {
        var tmp_clctr14 = default(ListCollector<int>);
        ulong num7 = 0;
        int num8 = 0;
        while (num7 < num6)
        {
          tmp_clctr14.Add(num8);
          num8 = num8 + 1;
          num7 = num7 + 1;
        }
        FSharpList<int> val18 = tmp_clctr14.Close();
        val17 = ListModule.Map<int, BoolExpr>(arr2d_mapping2, val18);
      }
      // Each row must hold a queen, and the attack constraints forbid a second queen in the same
      // row. So a model places exactly N queens with none attacking another.
      return Expressions.MkListConj(Operators.op_Append<BoolExpr>(chessDiagonalIndexesBoolExpr, val17));
    }

    // Auxiliary function pigeonhole(N)
    internal static BoolExpr MakePVariable<TI, TJ>(TI i, TJ j)
    {
      // Name is "p" followed by both indices separated by "_", e.g. (2,3) gives "p2_3".
      return BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName("p" + BooleanFunctions.FormatInvariant(i) + "_" + BooleanFunctions.FormatInvariant(j))));
    }

    // The row of variables p_i_0, ..., p_i_(N-1).
    internal static BoolExpr[] MakeVariableRow(int N, int i)
    {
      // The error text is formatted before the check, so it is built on every call. A negative N
      // throws ArgumentException with the parameter name count, and N = 0 gives an empty row.
      object[] args109 = new object[3]
      {
        LanguagePrimitives.ErrorStrings.InputMustBeNonNegativeString,
        "count",
        N
      };
      string message = System.String.Format("{0}\n{1} = {2}", args109);
      if (N < 0)
        throw new System.ArgumentException(message, "count");
      BoolExpr[] array = new BoolExpr[N];
      int currentIndex = 0;
      while (currentIndex < array.Length)
      {
        // Row i holds p_i_0 .. p_i_(N-1), one variable per hole for pigeon i.
        array[currentIndex] = BooleanFunctions.MakePVariable<int, int>(i, currentIndex);
        currentIndex = currentIndex + 1;
      }
      return array;
    }

    // not p_j_k for all j in [0,N]\{i}.
    internal static BoolExpr NegatedColumnDisjunction(int N, BoolExpr[][] p, int i, int k)
    {
      // The range 0..N has N+1 entries, one per pigeon. The pigeon's own entry is turned into
      // false, so the disjunction reads only the other pigeons in hole k, and its negation says
      // none of them sits there.
      BooleanFunctions.ExcludeSelfEntry excludeSelfEntry = new BooleanFunctions.ExcludeSelfEntry(p, i, k);
      int count = N;
      long num1;
      ulong num2;
      if (count < 0)
      {
        num1 = 0;
      }
      else
      {
        num1 = count - 0 + 1L;
      }
      num2 = (ulong)num1;
      var tmp_clctr14 = default(ListCollector<int>);
      ulong num3 = 0;
      int num4 = 0;
      while (num3 < num2)
      {
        tmp_clctr14.Add(num4);
        num4 = num4 + 1;
        num3 = num3 + 1;
      }
      FSharpList<int> val = tmp_clctr14.Close();
      return BoolExpr.NewBoolNeg(Expressions.MkListDisj(ListModule.Map<int, BoolExpr>(excludeSelfEntry, val)));
    }

    // pigeonhole(N) expresses the assertion that N+1 pigeons are assigned to N holes
    // such that every pigeon gets a hole and no hole holds two pigeons.
    public static BoolExpr pigeonhole(int N)
    {
      // The variables p[i][j] stating that pigeon i sits in hole j.
      BoolExpr[][] p;
      {
        // Rows 0..N give N+1 pigeons, each with N hole variables. The checked addition makes N =
        // int.MaxValue throw OverflowException.
        int count = checked(N + 1);
        object[] args110 = new object[3]
        {
          LanguagePrimitives.ErrorStrings.InputMustBeNonNegativeString,
          "count",
          count
        };
        string message = System.String.Format("{0}\n{1} = {2}", args110);
        if (count < 0)
          throw new System.ArgumentException(message, "count");
        BoolExpr[][] array = new BoolExpr[count][];
        int currentIndex = 0;
        while (currentIndex < array.Length)
        {
          array[currentIndex] = BooleanFunctions.MakeVariableRow(N, currentIndex);
          currentIndex = currentIndex + 1;
        }
        p = array;
      }
      // Mapped over pigeons 0..N, RowDisjunction says every pigeon sits in at least one of the N
      // holes.
      BooleanFunctions.RowDisjunction rowDisjunction = new BooleanFunctions.RowDisjunction(N, p);
      int count2 = N;
      long num1;
      ulong num2;
      if (count2 < 0)
      {
        num1 = 0;
      }
      else
      {
        num1 = count2 - 0 + 1L;
      }
      num2 = (ulong)num1;
      var tmp_clctr14 = default(ListCollector<int>);
      ulong num3 = 0;
      int num4 = 0;
      while (num3 < num2)
      {
        tmp_clctr14.Add(num4);
        num4 = num4 + 1;
        num3 = num3 + 1;
      }
      FSharpList<int> val = tmp_clctr14.Close();
      BoolExpr boolExpr1 = Expressions.MkListConj(ListModule.Map<int, BoolExpr>(rowDisjunction, val));
      // Mapped over pigeons 0..N, RowConjunction says for every pigeon i and hole k that p_i_k
      // rules out any other pigeon in hole k.
      BooleanFunctions.RowConjunction rowConjunction = new BooleanFunctions.RowConjunction(N, p);
      int count3 = N;
      long num5;
      ulong num6;
      if (count3 < 0)
      {
        num5 = 0;
      }
      else
      {
        num5 = count3 - 0 + 1L;
      }
      num6 = (ulong)num5;
      FSharpList<int> val2;
      {
        tmp_clctr14 = default(ListCollector<int>);
        ulong num7 = 0;
        int num8 = 0;
        while (num7 < num6)
        {
          tmp_clctr14.Add(num8);
          num8 = num8 + 1;
          num7 = num7 + 1;
        }
        val2 = tmp_clctr14.Close();
      }
      FSharpList<BoolExpr> val3 = ListModule.Map<int, BoolExpr>(rowConjunction, val2);
      // For N >= 1 there are more pigeons than holes, so both parts cannot hold together and the
      // formula is unsatisfiable.
      return BoolExpr.NewBoolConj(boolExpr1, Expressions.MkListConj(val3));
    }

    /// <summary>
    /// F# type function that captures the prefix. Each Specialize call builds a formatter for the
    /// chosen index type, which keeps a link back to this factory.
    /// </summary>
    [Serializable]
    internal sealed class PrefixFormatterFactory : FSharpTypeFunc
    {
      public string x;
      [DebuggerNonUserCode]
      internal PrefixFormatterFactory(string x)
      {
        this.x = x;
      }
      [DebuggerNonUserCode]
      public override object Specialize<T>()
      {
        return new BooleanFunctions.PrefixedFormatter<T>(this.x, this);
      }
    }
    [Serializable]
    internal sealed class PrefixedFormatter<T> : FSharpFunc<T, string>
    {
      public string x;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public BooleanFunctions.PrefixFormatterFactory Owner;
      [DebuggerNonUserCode]
      internal PrefixedFormatter(string x, BooleanFunctions.PrefixFormatterFactory owner)
      {
        this.x = x;
        this.Owner = owner;
      }
      /// <summary>
      /// Reads the prefix through the owning factory; the owner's and its own field come from the
      /// same string. The result is the prefix followed by the index formatted with the invariant
      /// culture.
      /// </summary>
      public override string Invoke(T i)
      {
        BooleanFunctions.PrefixFormatterFactory owner = this.Owner;
        string left = owner.x;
        return left + BooleanFunctions.FormatInvariant(i);
      }
    }
    /// <summary>
    /// One full-adder stage for Fold2; the accumulator's head is the incoming carry and the rest
    /// are the sum bits so far, newest first.
    /// </summary>
    [Serializable]
    internal sealed class AdderCarryStep :
    OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, BoolExpr, BoolExpr, FSharpList<BoolExpr>>
    {
      [DebuggerNonUserCode]
      internal AdderCarryStep()
      {
      }
      public override
      FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> sum, BoolExpr xi,
      BoolExpr yi)
      {
        // Head and Tail throw on an empty list. The folds start with a one-element list, and each
        // step leaves a carry at the head.
        BoolExpr boolExpr1 = ListModule.Head<BoolExpr>(sum);
        FSharpList<BoolExpr> fSharpList =
        ListModule.Tail<BoolExpr>(sum);
        // The sum bit is carry xor xi xor yi. The new carry below is (xi and yi) or (carry and (xi
        // or yi)), true when at least two of the three inputs hold. For carry 1, xi 1, yi 0: sum
        // 0, carry 1.
        BoolExpr boolExpr2 =
        BooleanFunctions.Xor(boolExpr1, BooleanFunctions.Xor(xi, yi));
        // The sum bit is pushed beneath the new carry so that sum bits stay newest-first; the
        // caller reverses the list once at the end.
        return FSharpList<
        BoolExpr>.Cons(Expressions.MkBoolDisj(Expressions.MkBoolConj(xi, yi),
        Expressions.MkBoolConj(boolExpr1, Expressions.MkBoolDisj(xi, yi))),
        FSharpList<BoolExpr>.Cons(boolExpr2, fSharpList));
      }
      /// <summary>
      /// One shared instance is enough because the step captures nothing.
      /// </summary>
      internal static readonly BooleanFunctions.AdderCarryStep Instance = new
      BooleanFunctions.AdderCarryStep();
    }
    /// <summary>
    /// Performs the same full-adder stage as AdderCarryStep. MkNatSub gets subtraction from the
    /// negated operand and the initial true carry, not from this step.
    /// </summary>
    [Serializable]
    internal sealed class AdderBorrowStep :
    OptimizedClosures.FSharpFunc<FSharpList<BoolExpr>, BoolExpr, BoolExpr, FSharpList<BoolExpr>>
    {
      [DebuggerNonUserCode]
      internal AdderBorrowStep()
      {
      }
      public override
      FSharpList<BoolExpr> Invoke(FSharpList<BoolExpr> sum, BoolExpr xi,
      BoolExpr yi)
      {
        BoolExpr boolExpr1 = ListModule.Head<BoolExpr>(sum);
        FSharpList<BoolExpr> fSharpList =
        ListModule.Tail<BoolExpr>(sum);
        BoolExpr boolExpr2 =
        BooleanFunctions.Xor(boolExpr1, BooleanFunctions.Xor(xi, yi));
        return FSharpList<
        BoolExpr>.Cons(Expressions.MkBoolDisj(Expressions.MkBoolConj(xi, yi),
        Expressions.MkBoolConj(boolExpr1, Expressions.MkBoolDisj(xi, yi))),
        FSharpList<BoolExpr>.Cons(boolExpr2, fSharpList));
      }
      internal static readonly BooleanFunctions.AdderBorrowStep Instance = new
      BooleanFunctions.AdderBorrowStep();
    }
    /// <summary>
    /// Fold step for MkNatMul. x is the multiplicand, captured once; the state carries the product
    /// so far and the index of the current y bit.
    /// </summary>
    [Serializable]
    internal sealed class ShiftedAccumulator :
    OptimizedClosures.FSharpFunc<System.Tuple<BoolExpr[], int>, BoolExpr, System.Tuple<BoolExpr[], int>>
    {
      public BoolExpr[] x;
      [DebuggerNonUserCode]
      internal ShiftedAccumulator(BoolExpr[] x)
      {
        this.x = x;
      }
      public override
      System.Tuple<BoolExpr[], int> Invoke(
      System.Tuple<BoolExpr[], int> tupledArg, BoolExpr yi)
      {
        BoolExpr[] z = tupledArg.Item1;
        int i = tupledArg.Item2;
        // The upper part z[i..] is added to the partial product x*yi.
        int start = i >= 0 ? i : 0;
        int upperCount = z.Length - start;
        BoolExpr[] upper = upperCount <= 0 ? System.Array.Empty<BoolExpr>() : ArrayModule.GetSubArray<BoolExpr>(z, start, upperCount);
        // Adding two n-bit numbers yields n+1 bits, so the new high part is one bit longer than
        // the part it replaces.
        BoolExpr[] yy = BooleanFunctions.MkNatAdd(upper, BooleanFunctions.ConjoinWithEach(this.x, yi));
        // The lower part z[..i-1] stays unchanged.
        int last = checked(i - 1);
        // lowerCount is i, capped at z's length. These i low bits were final after earlier steps,
        // because every later partial product is shifted past them.
        int lowerCount = (last < z.Length ? last : z.Length - 1) + 1;
        BoolExpr[] y = lowerCount <= 0 ? System.Array.Empty<BoolExpr>() : ArrayModule.GetSubArray<BoolExpr>(z, 0, lowerCount);
        // The low bits go back in front of the new high part and the index moves on, so the next
        // partial product lands one place higher.
        return new System.Tuple<BoolExpr[], int>(ArrayModule.Append<BoolExpr>(y,
        yy), checked(i + 1));
      }
    }
    [Serializable]
    internal sealed class ZeroPairProvider<T> : FSharpFunc<T, BoolExpr[]>
    {
      [DebuggerNonUserCode]
      internal ZeroPairProvider()
      {
      }
      public override BoolExpr[] Invoke(T i)
      {
        // A 2-bit zero matches the width of the pairs from CompressColumns, so the adder tree's
        // operands keep equal lengths.
        return new BoolExpr[2]
        {
          BoolExpr.NewBoolConst(false),
          BoolExpr.NewBoolConst(false)
        };
      }
      internal static readonly BooleanFunctions.ZeroPairProvider<T> Instance =
      new BooleanFunctions.ZeroPairProvider<T>();
    }
    /// <summary>
    /// Two-argument closure for Map2 that wraps MkBoolEqu, so two equal-length bit vectors can be
    /// compared position by position.
    /// </summary>
    [Serializable]
    internal sealed class EquivalenceOperator :
    OptimizedClosures.FSharpFunc<BoolExpr, BoolExpr, BoolExpr>
    {
      [DebuggerNonUserCode]
      internal EquivalenceOperator()
      {
      }
      public override
      BoolExpr Invoke(BoolExpr e1, BoolExpr e2)
      {
        return Expressions.MkBoolEqu(e1, e2);
      }
      internal static readonly BooleanFunctions.EquivalenceOperator Instance = new
      BooleanFunctions.EquivalenceOperator();
    }
    /// <summary>
    /// Captures the vector x and its length n, and turns a number into the minterm that matches it
    /// bit by bit.
    /// </summary>
    [Serializable]
    internal sealed class SubsetConjunction : FSharpFunc<int, BoolExpr>
    {
      public BoolExpr[] x;
      public int n;
      [DebuggerNonUserCode]
      internal SubsetConjunction(BoolExpr[] x, int n)
      {
        this.x = x;
        this.n = n;
      }
      public override BoolExpr Invoke(int y)
      {
        // The number is consumed by halving, so each pass tests its next bit, least significant
        // first, against x[index]. Bits above the first n are never read.
        int num1 = y;
        BoolExpr boolExpr1 = BoolExpr.NewBoolConst(true);
        int num2;
        int index = 0;
        num2 = checked(this.n - 1);
        while (index <= num2)
        {
          BoolExpr boolExpr2;
          // An even remainder means digit 0 and requires the variable false; otherwise the
          // variable must be true. For n = 3 and y = 6 this gives not x0, x1, x2.
          if (num1 % 2 == 0)
            boolExpr2 = BoolExpr.NewBoolNeg(this.x[index]);
          else
            boolExpr2 = this.x[index];
          // Literals are conjoined on the outside, so the highest bit is outermost and the
          // constant true innermost.
          boolExpr1 = Expressions.MkBoolConj(boolExpr2, boolExpr1);
          num1 = num1 / 2;
          index = index + 1;
        }
        return boolExpr1;
      }
    }
    /// <summary>
    /// Generic F# type function for the queen-variable constructor. Two Specialize calls, one per
    /// index type, yield a function from index pairs to q variables.
    /// </summary>
    [Serializable]
    internal sealed class TypeFuncMarker : FSharpTypeFunc
    {
      [DebuggerNonUserCode]
      internal TypeFuncMarker()
      {
      }
      [DebuggerNonUserCode]
      public override object Specialize<TI>()
      {
        return new BooleanFunctions.TypeFuncSpecializer<TI>(this);
      }
      internal static readonly BooleanFunctions.TypeFuncMarker Instance = new
      BooleanFunctions.TypeFuncMarker();
    }
    /// <summary>
    /// Intermediate stage with the first index type fixed; its Specialize fixes the second type.
    /// </summary>
    [Serializable]
    internal sealed class TypeFuncSpecializer<TI> : FSharpTypeFunc
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public BooleanFunctions.TypeFuncMarker Marker;
      [DebuggerNonUserCode]
      internal TypeFuncSpecializer(BooleanFunctions.TypeFuncMarker marker)
      {
        this.Marker = marker;
      }
      [DebuggerNonUserCode]
      public override object Specialize<TJ>()
      {
        return new BooleanFunctions.PairVariableFunc<TI, TJ>(this.Marker, this);
      }
    }
    [Serializable]
    internal sealed class PairVariableFunc<TI, TJ> : FSharpFunc<System.Tuple<TI, TJ>, BoolExpr>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public BooleanFunctions.TypeFuncMarker Marker;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public BooleanFunctions.TypeFuncSpecializer<TI> Specializer;
      [DebuggerNonUserCode]
      internal PairVariableFunc(BooleanFunctions.TypeFuncMarker marker, BooleanFunctions.TypeFuncSpecializer<TI> specializer)
      {
        this.Marker = marker;
        this.Specializer = specializer;
      }
      /// <summary>
      /// Delegates to MakeQVariable; the marker and specializer fields hold no data used here.
      /// </summary>
      public override BoolExpr Invoke(System.Tuple<TI, TJ>
      tupledArg)
      {
        return BooleanFunctions.MakeQVariable<TI, TJ>(tupledArg);
      }
    }
    /// <summary>
    /// Pairs a fixed row index with each column index passed in, listing the cells of one row.
    /// </summary>
    [Serializable]
    internal sealed class PairWithFirst : FSharpFunc<int, System.Tuple<int, int>>
    {
      public int i;
      [DebuggerNonUserCode]
      internal PairWithFirst(int i)
      {
        this.i = i;
      }
      public override System.Tuple<int, int> Invoke(int j)
      {
        return new System.Tuple<int, int>(this.i, j);
      }
    }
    [Serializable]
    internal sealed class NQueenRowCells : FSharpFunc<int,
    FSharpList<System.Tuple<int, int>>>
    {
      public int N;
      [DebuggerNonUserCode]
      internal NQueenRowCells(int N)
      {
        this.N = N;
      }
      public override FSharpList<System.Tuple<int, int>>
      Invoke(int i)
      {
        // Builds the list 0..N-1 and pairs each element with i, giving (i,0)..(i,N-1). N <= 0
        // gives an empty row.
        BooleanFunctions.PairWithFirst pairWithFirst = new BooleanFunctions.PairWithFirst(i);
        int count = checked(this.N - 1);
        long num1;
        ulong num2;
        if (count < 0)
          num1 = 0;
        else
          num1 = count - 0 + 1L;
        num2 = (ulong)num1;
        ListCollector<int> listCollector = new ListCollector<int>();
        ulong num3 = 0;
        int num4 = 0;
        while (num3 < num2)
        {
          listCollector.Add(num4);
          num4 = num4 + 1;
          num3 = num3 + 1;
        }
        FSharpList<int> val = listCollector.Close();
        return ListModule.Map<int, System.Tuple<int, int>>(pairWithFirst, val);
      }
    }
    [Serializable]
    internal sealed class NegatedPairVariable<TI, TJ> :
    FSharpFunc<System.Tuple<TI, TJ>, BoolExpr>
    {
      [DebuggerNonUserCode]
      internal NegatedPairVariable()
      {
      }
      public override BoolExpr Invoke(System.Tuple<TI, TJ>
      tupledArg)
      {
        TI x = tupledArg.Item1;
        TJ y = tupledArg.Item2;
        // Negates the q variable of the given cell, for use on every cell a queen would attack.
        return BoolExpr.NewBoolNeg(BooleanFunctions.MakeQVariable<TI, TJ>(new System.Tuple<TI,
        TJ>(x, y)));
      }
      internal static readonly BooleanFunctions.NegatedPairVariable<TI, TJ> Instance = new
      BooleanFunctions.NegatedPairVariable<TI, TJ>();
    }
    [Serializable]
    internal sealed class RowPairFunc : FSharpFunc<int, System.Tuple<int, int>>
    {
      public int N;
      public int i;
      public int j;
      [DebuggerNonUserCode]
      internal RowPairFunc(int N, int i, int j)
      {
        this.N = N;
        this.i = i;
        this.j = j;
      }
      public override System.Tuple<int, int> Invoke(int k)
      {
        // The column is wrapped with WrapIndex, so offsets past the last column continue from
        // column 0.
        return new System.Tuple<int, int>(this.i,
        BooleanFunctions.WrapIndex(this.N, checked(this.j + k)));
      }
    }
    [Serializable]
    internal sealed class ColumnPairFunc : FSharpFunc<int, System.Tuple<int, int>>
    {
      public int N;
      public int i;
      public int j;
      [DebuggerNonUserCode]
      internal ColumnPairFunc(int N, int i, int j)
      {
        this.N = N;
        this.i = i;
        this.j = j;
      }
      public override System.Tuple<int, int> Invoke(int k)
      {
        // The row wraps while the column stays fixed.
        return new System.Tuple<int, int>(BooleanFunctions.WrapIndex(this.N,
        checked(this.i + k)), this.j);
      }
    }
    [Serializable]
    internal sealed class AntiDiagonalFunc : FSharpFunc<int,
    FSharpList<System.Tuple<int, int>>>
    {
      public int N;
      public int i;
      public int j;
      [DebuggerNonUserCode]
      internal AntiDiagonalFunc(int N, int i, int j)
      {
        this.N = N;
        this.i = i;
        this.j = j;
      }
      public override FSharpList<System.Tuple<int, int>>
      Invoke(int k)
      {
        int num1 = BooleanFunctions.WrapIndex(this.N, checked(this.i - k));
        int num2 = BooleanFunctions.WrapIndex(this.N, checked(this.j + k));
        // Keeps the cell only when row plus column still equals i + j, which drops positions that
        // wrapping moved off the anti-diagonal.
        if (checked(num1 + num2 == this.i + this.j))
          return FSharpList<System.Tuple<int, int>>.Cons(new System.Tuple<int,
          int>(num1, num2), FSharpList<System.Tuple<int, int>>.Empty);
        else
          return FSharpList<System.Tuple<int, int>>.Empty;
      }
    }
    [Serializable]
    internal sealed class DiagonalFunc : FSharpFunc<int,
    FSharpList<System.Tuple<int, int>>>
    {
      public int N;
      public int i;
      public int j;
      [DebuggerNonUserCode]
      internal DiagonalFunc(int N, int i, int j)
      {
        this.N = N;
        this.i = i;
        this.j = j;
      }
      public override FSharpList<System.Tuple<int, int>>
      Invoke(int k)
      {
        int num1 = BooleanFunctions.WrapIndex(this.N, checked(this.i + k));
        int num2 = BooleanFunctions.WrapIndex(this.N, checked(this.j + k));
        // Keeps the cell only when row minus column still equals i - j, which drops positions that
        // wrapping moved off the diagonal.
        if (checked(num1 - num2 == this.i - this.j))
          return FSharpList<System.Tuple<int, int>>.Cons(new System.Tuple<int,
          int>(num1, num2), FSharpList<System.Tuple<int, int>>.Empty);
        else
          return FSharpList<System.Tuple<int, int>>.Empty;
      }
    }
    [Serializable]
    internal sealed class QueenConstraint :
    FSharpFunc<System.Tuple<int, int>, BoolExpr>
    {
      public int N;
      [DebuggerNonUserCode]
      internal QueenConstraint(int N)
      {
        this.N = N;
      }
      public override BoolExpr Invoke(System.Tuple<int,
      int> tupledArg)
      {
        int i = tupledArg.Item1;
        int j = tupledArg.Item2;
        FSharpList<System.Tuple<int, int>> fSharpList1 =
        BooleanFunctions.RowPairs(this.N, i, j);
        FSharpList<System.Tuple<int, int>> fSharpList2 =
        BooleanFunctions.ColumnPairs(this.N, i, j);
        FSharpList<System.Tuple<int, int>> fSharpList3 =
        BooleanFunctions.AntiDiagonalPairs(this.N, i, j);
        FSharpList<System.Tuple<int, int>> fSharpList4 =
        BooleanFunctions.DiagonalPairs(this.N, i, j);
        // The row, column, anti-diagonal and diagonal lists are concatenated, and each cell in
        // them becomes a negated q variable in the conclusion.
        FSharpList<System.Tuple<int, int>> tuplesList =
        Operators.op_Append<System.Tuple<int, int>>(fSharpList1,
        Operators.op_Append<System.Tuple<int, int>>(fSharpList2,
        Operators.op_Append<System.Tuple<int, int>>(fSharpList3, fSharpList4)));
        FSharpList<BoolExpr> tuplesBoolExprList =
        ListModule.Map<System.Tuple<int, int>, BoolExpr>(BooleanFunctions.GetNegatedPairVariable<
        int, int>(), tuplesList);
        // As an implication, the constraint places no demand on cells without a queen.
        return BoolExpr.NewBoolImpl(BooleanFunctions.MakeQVariable<int, int>(new System.Tuple<int, int>(i, j)), Expressions.MkListConj(tuplesBoolExprList));
      }
    }
    /// <summary>
    /// Fixes the row index i and maps a column j to q_i_j.
    /// </summary>
    [Serializable]
    internal sealed class PairVariableByIndex<TI> : FSharpFunc<int, BoolExpr>
    {
      public TI i;
      [DebuggerNonUserCode]
      internal PairVariableByIndex(TI i)
      {
        this.i = i;
      }
      public override BoolExpr Invoke(int j)
      {
        return BooleanFunctions.MakeQVariable<TI, int>(new System.Tuple<TI, int>(this.i, j));
      }
    }
    [Serializable]
    internal sealed class DisjunctionOverN<TI> : FSharpFunc<TI, BoolExpr>
    {
      public int N;
      [DebuggerNonUserCode]
      internal DisjunctionOverN(int N)
      {
        this.N = N;
      }
      public override BoolExpr Invoke(TI i)
      {
        // Lists columns 0..N-1 and ORs the q variables of row i across them.
        BooleanFunctions.PairVariableByIndex<TI> pairVariableByIndex = new BooleanFunctions.PairVariableByIndex<TI>(i);
        int count = checked(this.N - 1);
        long num1;
        ulong num2;
        if (count < 0)
          num1 = 0;
        else
          num1 = count - 0 + 1L;
        num2 = (ulong)num1;
        ListCollector<int> listCollector = new ListCollector<int>();
        ulong num3 = 0;
        int num4 = 0;
        while (num3 < num2)
        {
          listCollector.Add(num4);
          num4 = num4 + 1;
          num3 = num3 + 1;
        }
        FSharpList<int> val = listCollector.Close();
        return Expressions.MkListDisj(ListModule.Map<int, BoolExpr>(pairVariableByIndex, val));
      }
    }
    [Serializable]
    internal sealed class ExcludeSelfEntry : FSharpFunc<int, BoolExpr>
    {
      public BoolExpr[][] p;
      public int i;
      public int k;
      [DebuggerNonUserCode]
      internal ExcludeSelfEntry(BoolExpr[][] p, int i, int k)
      {
        this.p = p;
        this.i = i;
        this.k = k;
      }
      public override BoolExpr Invoke(int j)
      {
        // Returning false for the pigeon's own index leaves the disjunction over the other pigeons
        // unchanged.
        if (this.i == j)
          return BoolExpr.NewBoolConst(false);
        else
          return this.p[j][this.k];
      }
    }
    /// <summary>
    /// Reads p[i][j] for the captured pigeon i.
    /// </summary>
    [Serializable]
    internal sealed class RowSelector : FSharpFunc<int, BoolExpr>
    {
      public BoolExpr[][] p;
      public int i;
      [DebuggerNonUserCode]
      internal RowSelector(BoolExpr[][] p, int i)
      {
        this.p = p;
        this.i = i;
      }
      public override BoolExpr Invoke(int j)
      {
        return this.p[this.i][j];
      }
    }
    [Serializable]
    internal sealed class RowDisjunction : FSharpFunc<int, BoolExpr>
    {
      public int N;
      public BoolExpr[][] p;
      [DebuggerNonUserCode]
      internal RowDisjunction(int N, BoolExpr[][] p)
      {
        this.N = N;
        this.p = p;
      }
      public override BoolExpr Invoke(int i)
      {
        BooleanFunctions.RowSelector rowSelector = new BooleanFunctions.RowSelector(this.p, i);
        int count = checked(this.N - 1);
        long num1;
        ulong num2;
        if (count < 0)
          num1 = 0;
        else
          num1 = count - 0 + 1L;
        num2 = (ulong)num1;
        ListCollector<int> listCollector = new ListCollector<int>();
        ulong num3 = 0;
        int num4 = 0;
        while (num3 < num2)
        {
          listCollector.Add(num4);
          num4 = num4 + 1;
          num3 = num3 + 1;
        }
        FSharpList<int> val = listCollector.Close();
        // ORs the N hole variables of pigeon i, stating the pigeon sits somewhere.
        return Expressions.MkListDisj(ListModule.Map<int, BoolExpr>(rowSelector, val));
      }
    }
    [Serializable]
    internal sealed class ImplicationPerCell : FSharpFunc<int, BoolExpr>
    {
      public int N;
      public BoolExpr[][] p;
      public int i;
      [DebuggerNonUserCode]
      internal ImplicationPerCell(int N, BoolExpr[][] p, int i)
      {
        this.N = N;
        this.p = p;
        this.i = i;
      }
      public override BoolExpr Invoke(int k)
      {
        // States that p_i_k implies no other pigeon occupies hole k.
        return BoolExpr.NewBoolImpl(this.p[this.i][k],
        BooleanFunctions.NegatedColumnDisjunction(this.N, this.p, this.i, k));
      }
    }
    [Serializable]
    internal sealed class RowConjunction : FSharpFunc<int, BoolExpr>
    {
      public int N;
      public BoolExpr[][] p;
      [DebuggerNonUserCode]
      internal RowConjunction(int N, BoolExpr[][] p)
      {
        this.N = N;
        this.p = p;
      }
      public override BoolExpr Invoke(int i)
      {
        BooleanFunctions.ImplicationPerCell implicationPerCell = new BooleanFunctions.ImplicationPerCell(this.N, this.p, i);
        int count = checked(this.N - 1);
        long num1;
        ulong num2;
        if (count < 0)
          num1 = 0;
        else
          num1 = count - 0 + 1L;
        num2 = (ulong)num1;
        ListCollector<int> listCollector = new ListCollector<int>();
        ulong num3 = 0;
        int num4 = 0;
        while (num3 < num2)
        {
          listCollector.Add(num4);
          num4 = num4 + 1;
          num3 = num3 + 1;
        }
        FSharpList<int> val = listCollector.Close();
        // Conjoins the per-hole implications over holes 0..N-1 for pigeon i.
        return Expressions.MkListConj(ListModule.Map<int, BoolExpr>(implicationPerCell, val));
      }
    }
  }
}
