/*
 * Restoring long division on radix-B digit arrays stored least significant digit first, with an
 * optional step-by-step trace written to a TextWriter. NatDivRestore divides non-negative numbers
 * one dividend digit at a time. IntDivRestore sign-extends B-complement inputs, takes their
 * magnitudes, calls NatDivRestore, and then reapplies signs to the quotient and remainder. The
 * helpers at the end map digits using the threshold b = (B+1)/2.
 */
using System;
using System.IO;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
  public static partial class ComputerArithmetic
  {
    /// <summary>
    /// Each outer step shifts the previous remainder rq up one position and brings x[k] in at
    /// position 0. It then subtracts y repeatedly, counting in q[k], until the value goes negative
    /// or q[k] reaches B-1. A negative result is undone by adding y back. Returns q (M digits) and
    /// the remainder rq (N digits).
    /// </summary>
    public static Tuple<int[], int[]> NatDivRestore(TextWriter ostr, bool doPrint, int B, int[] x, int[] y)
    {
      int M = x.Length;
      int N = y.Length;
      int[] q = new int[M];
      for (var i = 0; i < q.Length; i++)
        q[i] = 0;
      // r needs N+1 digits because the shifted remainder can be one position longer than y.
      int[] r = new int[N + 1];
      for (var i = 0; i < r.Length; i++)
        r[i] = 0;
      int[] rq = new int[N];
      for (var i = 0; i < rq.Length; i++)
        rq[i] = 0;
      // c[j] is the borrow or carry into position j, and c[0] is cleared before every pass.
      int[] c = new int[N + 1];
      for (var i = 0; i < c.Length; i++)
        c[i] = 0;
      bool az = false;
      string blank = "   ";
      string star = new string('-', N + 1);
      for (int ii = 0; ii <= M - 1; ii++) {
        int k = M - 1 - ii;
        blank = blank + " ";
        r[0] = x[k];
        for (int j = 1; j <= N; j++)
          r[j] = rq[j - 1];
        if (doPrint) ostr.Write("{0}{1}\n", blank, digit2Str(r));
        q[k] = 0;
        az = false;
        while (!(az || q[k] == B - 1)) {
          q[k] = q[k] + 1;
          c[0] = 0;
          for (int j = 0; j <= N - 1; j++) {
            // The digit from divmod becomes r[j], and the negated quotient part is the borrow
            // passed to position j+1.
            int cs = r[j] - (y[j] + c[j]);
            var v_1 = divmod(cs, B);
            int rjs = v_1.Item2;
            int cjs = v_1.Item1;
            r[j] = rjs;
            c[j + 1] = -cjs;
          }
          // The top position has no digit of y, so only the final borrow is taken from it.
          var v_2 = divmod(r[N] - c[N], B);
          int rNs = v_2.Item2;
          // This must read r[N] before it is overwritten on the next line; az marks that the
          // borrow exceeded the top digit, meaning the value is below zero.
          az = r[N] < c[N];
          r[N] = rNs;
          string sig = az ? "<" : ">=";
          if (doPrint) ostr.Write("{0}-{1}\n", blank, digit2Str(y));
          if (doPrint) ostr.Write("{0}{1}\n", blank, star);
          if (doPrint) ostr.Write("{0}{1} {2} 0 with q[{3}]={4}\n", blank, digit2Str(r), sig, k, dig2str(q[k]));
        }
        if (az) {
          c[0] = 0;
          for (int j = 0; j <= N - 1; j++) {
            // Only the low N digits are rebuilt into rq, and the carry out of position N-1 is not
            // kept.
            int s = c[j] + r[j] + y[j];
            var v_3 = divmod(s, B);
            rq[j] = v_3.Item2;
            c[j + 1] = v_3.Item1;
          }
          q[k] = q[k] - 1;
          if (doPrint) ostr.Write("{0}+{1} (restore)\n", blank, digit2Str(y));
          if (doPrint) ostr.Write("{0}{1}\n", blank, star);
          if (doPrint) ostr.Write("{0} {1} >= 0 with q[{2}]={3}\n", blank, digit2Str(rq), k, dig2str(q[k]));
        }
        else {
          for (int j = 0; j <= N - 1; j++)
            rq[j] = r[j];
        }
      }
      if (doPrint)
        ostr.Write("\n\nhence, {0} = {1} * {2} + {3}\n", num2Str(x, B), num2Str(y, B), num2Str(q, B), num2Str(rq, B));
      return new Tuple<int[], int[]>(q, rq);
    }
    /// <summary>
    /// Restoring division of B-complement numbers x and y: the magnitudes are divided by
    /// NatDivRestore, and the quotient gets the sign of x*y, the remainder the sign of x, so that
    /// x = y * q + r with |r| &lt; |y|. Returns q and r as B-complement numbers.
    /// </summary>
    public static Tuple<int[], int[]> IntDivRestore(TextWriter ostr, bool doPrint, int B, int[] x, int[] y)
    {
      // With B = 10, b = 5, so a top digit of 5 to 9 marks a negative number; with B = 2, b = 1.
      int b = checked(B + 1) / 2;
      bool xNeg = x[checked(x.Length - 1)] >= b;
      bool yNeg = y[checked(y.Length - 1)] >= b;
      // Appends one sign-extension digit (0 or B-1) so the complement of the most negative value
      // still fits.
      int[] x0 = ArrayModule.Append(x, new int[] { QuotientDigitBound(B, x, b, x.Length, 0) });
      int[] y0 = ArrayModule.Append(y, new int[] { QuotientDigitBound(B, y, b, y.Length, 0) });
      int[] ax = ZeroReduce(xNeg ? RadixComplement(B, x0) : x0);
      int[] ay = ZeroReduce(yNeg ? RadixComplement(B, y0) : y0);
      if (doPrint) {
        ostr.Write("{0} = {1}{2} (radix-{3})\n", num2Str(x, B), xNeg ? "-" : "", num2Str(ax, B), B);
        ostr.Write("{0} = {1}{2} (radix-{3})\n", num2Str(y, B), yNeg ? "-" : "", num2Str(ay, B), B);
        ostr.Write("\ndivision of the absolute values:\n\n");
      }
      Tuple<int[], int[]> qr = NatDivRestore(ostr, doPrint, B, ax, ay);
      // The extra 0 digit gives the complemented quotient and remainder room for a sign digit.
      int[] q0 = ArrayModule.Append(qr.Item1, new int[] { 0 });
      int[] r0 = ArrayModule.Append(qr.Item2, new int[] { 0 });
      int[] q = SignReduce(B, (xNeg != yNeg) ? RadixComplement(B, q0) : q0);
      int[] r = SignReduce(B, xNeg ? RadixComplement(B, r0) : r0);
      if (doPrint)
        ostr.Write("\nhence, as {0}-complement numbers: {1} = {2} * {3} + {4}\n", B, num2Str(x, B), num2Str(y, B), num2Str(q, B), num2Str(r, B));
      return new Tuple<int[], int[]>(q, r);
    }
    /// <summary>
    /// With B = 10 and b = 5, a digit of 7 maps to -3 and a digit of 4 stays 4.
    /// </summary>
    internal static int ReduceDigit(int B, int b, int x) {
      return x < b ? x : checked(x - B);
    }
    internal static int NormalizeNegativeDigit(int B, int y) {
      return y >= 0 ? y : checked(y + B);
    }
    internal static int QuotientDigitBound(int B, int[] x, int b, int M, int i) {
      return x[checked(M - 1)] < b ? 0 : checked(B - 1);
    }
  }
}
