/*
 * Converts residue number system (RNS) vectors back to integers using the Chinese Remainder
 * Theorem, and optionally writes each step as HTML to standard output. DecodeRNS computes the
 * product P of the moduli, then for each modulus builds a unit vector from P/prime and its
 * inverse, which ExtEuclid supplies and CrtCombiner reduces mod P. Each input vector is then
 * passed to DecodeRnsNumber with those units. The file also holds small console printers for
 * vectors, polynomials and matrices, a power-of-two term builder and a closure that scales
 * ArithmeticNumber values.
 */
using System;
using System.IO;
using System.Numerics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
  public static partial class ComputerArithmetic
  {
    /// <summary>
    /// Decodes every vector in rnsNums against the moduli in primes and returns the integers in
    /// input order; quiet suppresses all HTML output. Example: primes (3,5) give P=15, pp=(5,3),
    /// alpha=(2,2), units=(10,6), and the vector (2,3) decodes to (2*10+3*6) mod 15 = 8, which
    /// indeed leaves 2 mod 3 and 3 mod 5.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, 1 })]
    public static System.Numerics.BigInteger[] DecodeRNS(bool quiet, System.Numerics.BigInteger[] primes, System.Numerics.BigInteger[][] rnsNums)
    {
      // ArrayModule.Reduce throws on an empty array, so primes must hold at least one modulus.
      System.Numerics.BigInteger product = ArrayModule.Reduce(FuncConvert.FromFunc<BigInteger, BigInteger, BigInteger>((x, y) => x * y), primes);
      PrintUnlessQuiet(quiet, PrintfModule.PrintFormatToStringThen<FSharpFunc<BigInteger, string>>(new PrintfFormat<FSharpFunc<BigInteger, string>, Unit, string, string, System.Numerics.BigInteger>("<p>Product of all prime numbers is P=%A.</p>\n")).Invoke(product));
      System.Numerics.BigInteger[] pp = new System.Numerics.BigInteger[primes.Length];
      for (int i = 0; i < pp.Length; i++)
      {
        pp[i] = product / primes[i];
      }
      System.Numerics.BigInteger[] alpha = new System.Numerics.BigInteger[primes.Length];
      for (int i = 0; i < alpha.Length; i++)
      {
        System.Numerics.BigInteger prime = primes[i];
        // Item1 of ExtEuclid is the inverse of P/prime modulo prime only when the two are coprime,
        // so the moduli are expected to be pairwise coprime.
        alpha[i] = ExtEuclid(product / prime, prime).Item1;
      }
      // Map2 pairs alpha[i] with pp[i] through CrtCombiner, giving unit[i], which is 1 modulo
      // prime[i] and 0 modulo every other prime.
      System.Numerics.BigInteger[] units = ArrayModule.Map2<BigInteger, BigInteger, BigInteger>(new CrtCombiner(product), alpha, pp);
      PrintUnlessQuiet(quiet, "<h3>Encoding of Unit Vectors</h3>\n");
      PrintUnlessQuiet(quiet, "<ul>\n");
      int last = checked(ArrayModule.Length(primes) - 1);
      for (int i = 0; i <= last; i++)
      {
        PrintUnlessQuiet(quiet, PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("<li>computing unit[%d]:\n")).Invoke(i));
        PrintUnlessQuiet(quiet, "<ul>\n");
        // The report lines are only formatted here; they are printed below in the order pp, alpha,
        // check, unit.
        string ppLine = FSharpFunc<int, int>.InvokeFast(PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Numerics.BigInteger, string>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Numerics.BigInteger, string>>>, Unit, string, string, Tuple<int, int, System.Numerics.BigInteger>>("<li>pp[%d] := P/prime[%d] = %A </li>\n")), i, i, pp[i]);
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, string>>>>>> alphaFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, string>>>>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, string>>>>>>, Unit, string, string, Tuple<int, int, int, System.Numerics.BigInteger, System.Numerics.BigInteger, System.Numerics.BigInteger>>("<li>alpha[%d] := MultInv(pp[%d],prime[%d]) = MultInv(%A,%A) = %A"));
        string alphaLine = FSharpFunc<int, int>.InvokeFast(alphaFormat, i, i, i, pp[i], primes[i]).Invoke(alpha[i]);
        FSharpFunc<BigInteger, FSharpFunc<BigInteger, FSharpFunc<BigInteger, string>>> checkFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, string>>>>(new PrintfFormat<FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, string>>>, Unit, string, string, Tuple<System.Numerics.BigInteger, System.Numerics.BigInteger, System.Numerics.BigInteger>>(", i.e., (%A * %A) mod %A = 1</li>\n"));
        string checkLine = FSharpFunc<BigInteger, BigInteger>.InvokeFast(checkFormat, alpha[i], pp[i], primes[i]);
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, string>>>>>>>> unitFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, string>>>>>>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, FSharpFunc<System.Numerics.BigInteger, string>>>>>>>>, Unit, string, string, Tuple<int, int, int, System.Numerics.BigInteger, System.Numerics.BigInteger, System.Numerics.BigInteger, System.Numerics.BigInteger, Tuple<System.Numerics.BigInteger>>>("<li>unit[%d] := (alpha[%d] * pp[%d]) mod %A = (%A * %A) mod %A = %A</li>\n"));
        // The unit format takes eight arguments: the first five are applied here and the remaining
        // three (pp, P, unit) are applied when the line is printed.
        FSharpFunc<BigInteger, FSharpFunc<BigInteger, FSharpFunc<BigInteger, string>>> unitRest = FSharpFunc<int, int>.InvokeFast(unitFormat, i, i, i, product, alpha[i]);
        PrintUnlessQuiet(quiet, ppLine);
        PrintUnlessQuiet(quiet, alphaLine);
        PrintUnlessQuiet(quiet, checkLine);
        PrintUnlessQuiet(quiet, FSharpFunc<BigInteger, BigInteger>.InvokeFast(unitRest, pp[i], product, units[i]));
        PrintUnlessQuiet(quiet, "</ul></li>\n");
      }
      PrintUnlessQuiet(quiet, "</ul>\n");
      PrintUnlessQuiet(quiet, "<h3>Decoding of Given RNS Numbers</h3>\n");
      PrintUnlessQuiet(quiet, "<ul>\n");
      System.Numerics.BigInteger[] decoded = new System.Numerics.BigInteger[rnsNums.Length];
      for (int i = 0; i < decoded.Length; i++)
      {
        // Each vector is decoded and reported independently with the shared product and units.
        decoded[i] = DecodeRnsNumber(quiet, product, units, rnsNums[i]);
      }
      PrintUnlessQuiet(quiet, "</ul>\n");
      return decoded;
    }

    /// <summary>
    /// Renders a byte as exactly eight binary digits, most significant first, by peeling off the
    /// low bit eight times and prepending it. Example: 5 yields "00000101".
    /// </summary>
    internal static string ToBinaryString(byte x)
    {
      byte value = x;
      string str = "";
      for (int i = 1; i < 9; i++)
      {
        byte half = (byte)(value / 2);
        // Doubling the halved value gets the original back only when the low bit is 0.
        if ((byte)(half * 2) == value)
        {
          str = "0" + str;
        }
        else
        {
          str = "1" + str;
        }
        value = half;
      }
      return str;
    }

    /// <summary>
    /// Prints an n-by-n grid to the console, where n is the number of rows, so each row must have
    /// at least n entries; each cell is right-aligned in eight characters.
    /// </summary>
    public static void PrintMatrix(ArithmeticNumber[][] m)
    {
      int size = m.Length;
      int last = checked(size - 1);
      for (int i = 0; i <= last; i++)
      {
        int lastColumn = checked(size - 1);
        for (int j = 0; j <= lastColumn; j++)
        {
          PrintfModule.PrintFormatToTextWriter<FSharpFunc<ArithmeticNumber, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<ArithmeticNumber, Unit>, TextWriter, Unit, Unit, ArithmeticNumber>("%8O  ")).Invoke(m[i][j]);
        }
        PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\n"));
      }
    }

    /// <summary>
    /// Builds the exponent i*j*w1Exp, or i*j*w1InvExp - p when mkInv is set, and passes it with n
    /// to ArithmeticNumber.PowerOf2. Example: i=2, j=3, w1Exp=4 gives exponent 24. The checked
    /// arithmetic throws OverflowException rather than wrapping.
    /// </summary>
    internal static ArithmeticNumber PowerOfTwoTerm(bool mkInv, int n, int p, int w1Exp, int w1InvExp, int i, int j)
    {
      int exponent;
      if (mkInv)
      {
        exponent = (checked((checked((checked(i * j) * w1InvExp))) - p));
      }
      else
      {
        exponent = (checked((checked(i * j)) * w1Exp));
      }
      return ArithmeticNumber.PowerOf2(n, exponent);
    }

    /// <summary>
    /// Prints xVec as a polynomial in radixB from the highest index down to index 0. Example: three
    /// coefficients print as "x = c2 * B^2 + c1 * B^1 + c0 * B^0". xVec must be non-empty, because
    /// the head term reads its last element.
    /// </summary>
    internal static void PrintPolynomial(string xName, string radixB, ArithmeticNumber[] xVec)
    {
      FSharpFunc<string, FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>> headFormat = PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>>>(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>>, TextWriter, Unit, Unit, Tuple<string, ArithmeticNumber, string, int>>("     %s = %O * %s^%d"));
      checked
      {
        FSharpFunc<string, ArithmeticNumber>.InvokeFast(headFormat, xName, xVec[((xVec.Length) - 1)], radixB, (xVec.Length - 1));
      }
      // The head term already covers the highest index, so the loop starts one below it.
      for (int i = checked(xVec.Length - 2); i >= 0; i--)
      {
        FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>> termFormat = PrintfModule.PrintFormatToTextWriter<FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>>(Console.Out, new PrintfFormat<FSharpFunc<ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<ArithmeticNumber, string, int>>(" + %O * %s^%d"));
        FSharpFunc<ArithmeticNumber, string>.InvokeFast(termFormat, xVec[i], radixB, i);
      }
      PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\n"));
    }

    /// <summary>
    /// Prints xVec as a parenthesised, comma-separated tuple; the first element is read
    /// unconditionally, so xVec must be non-empty.
    /// </summary>
    internal static void PrintVector(string xName, ArithmeticNumber[] xVec)
    {
      FSharpFunc<string, FSharpFunc<ArithmeticNumber, Unit>> headFormat = PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<ArithmeticNumber, Unit>>>(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<ArithmeticNumber, Unit>>, TextWriter, Unit, Unit, Tuple<string, ArithmeticNumber>>("     %s = (%O"));
      FSharpFunc<string, ArithmeticNumber>.InvokeFast(headFormat, xName, xVec[0]);
      for (int i = 1; i < xVec.Length; i++)
      {
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<ArithmeticNumber, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<ArithmeticNumber, Unit>, TextWriter, Unit, Unit, ArithmeticNumber>(", %O")).Invoke(xVec[i]);
      }
      PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>(")\n"));
    }

    /// <summary>
    /// Wraps mI in a closure that multiplies any ArithmeticNumber by mI modulo that number's own
    /// FermatNum.
    /// </summary>
    internal static FSharpFunc<ArithmeticNumber, ArithmeticNumber> MakeZFnumScaler(System.Numerics.BigInteger mI)
    {
      return new ZFnumScaler(mI);
    }

    // PrintUnlessQuiet quiet s prints s unless quiet is set
    internal static void PrintUnlessQuiet(bool quiet, string s)
    {
      if (!quiet)
      {
        Console.Out.Write(s);
      }
    }

    // DecodeRnsNumber quiet P units x decodes the RNS number x as (sum of x[i]*unit[i]) mod P
    internal static BigInteger DecodeRnsNumber(bool quiet, BigInteger product, BigInteger[] units, BigInteger[] x)
    {
      BigInteger sum = BigInteger.Zero;
      // The sum covers units.Length terms, and Map2 in the report throws if x and units differ in
      // length, so x must have exactly one residue per modulus.
      for (int i = 0; i < units.Length; i++)
      {
        sum = sum + x[i] * units[i];
      }
      // BigInteger.Remainder takes the sign of the dividend, so negative residues can give a
      // negative remainder, which adding product moves into 0..P-1.
      BigInteger r = BigInteger.Remainder(sum, product);
      if (r < 0)
      {
        r = r + product;
      }
      PrintUnlessQuiet(quiet, "<li>(" + string.Join(",", x) + ") decodes to (" + string.Join(" + ", ArrayModule.Map2<BigInteger, BigInteger, string>(FuncConvert.FromFunc<BigInteger, BigInteger, string>((xi, ui) => xi + "*" + ui), x, units)) + ") mod " + product + " = " + r + "</li>\n");
      return r;
    }

    // ExtEuclid a b = (s,t,g) with s*a + t*b = g = gcd(a,b), where 0 <= s < b/g for b>1, so that s
    // is the multiplicative inverse of a modulo b if g = 1
    internal static Tuple<BigInteger, BigInteger, BigInteger> ExtEuclid(BigInteger a, BigInteger b)
    {
      BigInteger r0 = a, r1 = b, s0 = BigInteger.One, s1 = BigInteger.Zero, t0 = BigInteger.Zero, t1 = BigInteger.One;
      while (!r1.IsZero)
      {
        // BigInteger.Divide truncates toward zero, which is all the Euclidean step needs, since r1
        // stays non-zero while the loop runs.
        BigInteger q = BigInteger.Divide(r0, r1);
        BigInteger r2 = r0 - q * r1; r0 = r1; r1 = r2;
        BigInteger s2 = s0 - q * s1; s0 = s1; s1 = s2;
        BigInteger t2 = t0 - q * t1; t0 = t1; t1 = t2;
      }
      // Shifts s by a multiple of b/g into 0..b/g-1, and shifts t the opposite way so that s*a +
      // t*b = g still holds. Example: a=5, b=3 leave the loop with s=-1, t=2; k becomes -1, giving
      // s=2, t=-3, and 2*5 - 3*3 = 1.
      if (!r0.IsZero && b > 1)
      {
        BigInteger m = b / r0;
        BigInteger k = BigInteger.Divide(s0, m);
        // Truncating division leaves k one too high for negative s0; this step turns it into floor
        // division.
        if (s0 - k * m < 0)
        {
          k = k - 1;
        }
        s0 = s0 - k * m;
        t0 = t0 + k * (a / r0);
      }
      return new Tuple<BigInteger, BigInteger, BigInteger>(s0, t0, r0);
    }

    // CrtCombiner P alpha pp = (alpha * pp) mod P
    [Serializable]
    internal sealed class CrtCombiner : OptimizedClosures.FSharpFunc<BigInteger, BigInteger, BigInteger>
    {
      /// <summary>
      /// The modulus P used by every Invoke call of this closure.
      /// </summary>
      public BigInteger product;

      internal CrtCombiner(BigInteger product)
      {
        this.product = product;
      }

      /// <summary>
      /// Deriving from the optimized two-argument closure lets ArrayModule.Map2 call this with both
      /// arguments at once; the result is brought into 0..P-1 even if the product is negative.
      /// </summary>
      public override BigInteger Invoke(BigInteger alpha, BigInteger pp)
      {
        BigInteger r = BigInteger.Remainder(alpha * pp, product);
        return r < 0 ? r + product : r;
      }
    }

    // ZFnumScaler m x = m*x modulo the Fermat number of x
    [Serializable]
    internal sealed class ZFnumScaler : FSharpFunc<ArithmeticNumber, ArithmeticNumber>
    {
      public BigInteger mI;

      internal ZFnumScaler(BigInteger mI)
      {
        this.mI = mI;
      }

      /// <summary>
      /// The result keeps x's FermatNum and Index and replaces only the value, which is normalised
      /// into 0..FermatNum-1.
      /// </summary>
      public override ArithmeticNumber Invoke(ArithmeticNumber x)
      {
        BigInteger r = BigInteger.Remainder(mI * x.Value, x.FermatNum);
        return new ArithmeticNumber(x.FermatNum, x.Index, r < 0 ? r + x.FermatNum : r);
      }
    }
  }
}
