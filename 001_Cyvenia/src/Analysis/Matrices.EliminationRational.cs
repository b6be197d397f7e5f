/*
 * Exact fraction arithmetic and helpers for systems of two-sided linear inequalities, each row
 * being lower ≤ coefficients·variables ≤ upper. Rational keeps an int numerator and denominator,
 * uses a zero denominator for ±infinity, and runs its arithmetic in checked mode so overflow
 * throws. The search helpers take a starting row or column index and walk down to zero, returning
 * the first match or null. FindEliminableColumn asks GetBoundFlags about each column, and
 * RemoveElement and RemoveRational delete one index from name and coefficient arrays. The Print
 * methods write LaTeX array rows to a TextWriter.
 */
namespace Cyvenia.Analysis;

using Microsoft.FSharp.Core;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

public static partial class Matrices {
  public static void PrintLinearInequalitySystemLatex(TextWriter ostr, string[] vars, LinearInequality[] liq) {
    // An empty system writes nothing, not even the array frame; with rows present, the column
    // count comes from the first row.
    if (liq.Length == 0) {
      return;
    }
    int numLiq = liq.Length;
    int numVars = liq[0].coefficients.Length;
    int maxRow = checked(numLiq - 1);
    // maxCol is -1 when rows have no coefficients, and the body then prints as the literal 0.
    int maxCol = checked(numVars - 1);
    ostr.Write("\\left(\n");
    ostr.Write("\\begin{array}{ccccc}\n");
    for (int i = 0; i <= maxRow; i++) {
      // A missing bound stands for an unbounded side, so every row prints with both sides filled.
      string lhsStr = liq[i].lowerBound == null ? "-\\infty" : Rational.toLatex(liq[i].lowerBound.Value);
      string rhsStr = liq[i].upperBound == null ? "+\\infty" : Rational.toLatex(liq[i].upperBound.Value);
      FSharpFunc<int, string> term = new LatexTermRenderer(vars, liq, i);
      string body = maxCol == -1
        ? "0"
        : string.Join(" + ", Enumerable.Range(0, maxCol + 1).Select(j => term.Invoke(j)));
      ostr.Write(lhsStr + " & \\leq & " + body + " & \\leq & " + rhsStr + " \\\\\n");
    }
    ostr.Write("\\end{array}\n");
    ostr.Write("\\right)\n");
  }

  internal static string[] RemoveElement(int j, string[] x) {
    // Keeps indices 0..j-1 and skips through j, e.g. j=2 on five items takes two, skips three,
    // giving items 0,1,3,4; j=0 takes none.
    string[] head = x.Take(Math.Min(checked(j - 1), x.Length - 1) + 1).ToArray();
    string[] tail = x.Skip(Math.Max(checked(j + 1), 0)).ToArray();
    return head.Concat(tail).ToArray();
  }

  internal static Rational[] RemoveRational(int j, Rational[] x) {
    Rational[] head = x.Take(Math.Min(checked(j - 1), x.Length - 1) + 1).ToArray();
    Rational[] tail = x.Skip(Math.Max(checked(j + 1), 0)).ToArray();
    return head.Concat(tail).ToArray();
  }

  internal static FSharpFunc<LinearInequality, LinearInequality> DropColumn(int j) {
    return new ColumnDropper(j);
  }

  internal static Rational DotProduct(Rational[] x1, Rational[] x2) {
    // Starts from 0/1, so empty arrays give zero; x2 must be at least as long as x1, because only
    // x1's length drives the loop.
    Rational scalarProduct = new Rational(0, 1);
    int last = checked(x1.Length - 1);
    for (int i = 0; i <= last; i++) {
      scalarProduct = scalarProduct + x1[i] * x2[i];
    }
    return scalarProduct;
  }

  internal static FSharpOption<int> FindEqualityRow(LinearInequality[] liq, int i) {
    while (true) {
      // The static Equals returns true when both bounds are missing, so the null test keeps only
      // rows with two equal, present bounds.
      if (Equals(liq[i].lowerBound, liq[i].upperBound) && liq[i].upperBound != null) {
        return FSharpOption<int>.Some(i);
      }
      if (i == 0) {
        return null;
      }
      i = checked(i - 1);
    }
  }

  /// <summary>
  /// For column j, a row with a positive coefficient counts its lower bound toward the first flag
  /// and its upper bound toward the second; a negative coefficient swaps which bound counts, and
  /// zero coefficients are skipped.
  /// </summary>
  internal static Tuple<bool, bool> GetBoundFlags(LinearInequality[] liq, int maxRow, int j) {
    bool hasNonNull = false;
    bool hasNonInf = false;
    for (int i = 0; i <= maxRow; i++) {
      Rational coef = liq[i].coefficients[j];
      if (Rational.isZero(coef)) {
        continue;
      }
      if (((IComparable)coef).CompareTo(new Rational(0, 1)) > 0) {
        hasNonNull = hasNonNull || liq[i].lowerBound != null;
        hasNonInf = hasNonInf || liq[i].upperBound != null;
      }
      else {
        hasNonNull = hasNonNull || liq[i].upperBound != null;
        hasNonInf = hasNonInf || liq[i].lowerBound != null;
      }
    }
    return new Tuple<bool, bool>(hasNonNull, hasNonInf);
  }

  internal static FSharpOption<Tuple<int, bool, bool>> FindEliminableColumn(LinearInequality[] liq, int maxRow, int j) {
    while (true) {
      Tuple<bool, bool> flags = GetBoundFlags(liq, maxRow, j);
      bool hasNonNull = flags.Item1;
      bool hasNonInf = flags.Item2;
      // A column qualifies when at least one flag is false, and the flags go out with it so the
      // caller knows which side is missing.
      if (!(hasNonNull && hasNonInf)) {
        return FSharpOption<Tuple<int, bool, bool>>.Some(new Tuple<int, bool, bool>(j, hasNonNull, hasNonInf));
      }
      if (j == 0) {
        return null;
      }
      j = checked(j - 1);
    }
  }

  internal static FSharpFunc<LinearInequality, Tuple<Rational, FSharpOption<Rational>, FSharpOption<Rational>, Rational[]>> SplitInequality(int k) {
    return new BoundsExtractor(k);
  }

  internal static void PrintCombinedInequalityLatex<TAlpha, TBeta>(TextWriter ostr, string[] vars, int maxCol, string[] varsJ, FSharpOption<TAlpha> alpha1, Rational[] gamma1, FSharpOption<TBeta> beta2, Rational[] gamma2)
    where TAlpha : Rational
    where TBeta : Rational {
    // alpha1 and beta2 must hold values, since OptionModule.GetValue throws on None.
    string varName = vars[maxCol];
    string alphaStr = Rational.toLatex(OptionModule.GetValue(alpha1));
    string betaStr = Rational.toLatex(OptionModule.GetValue(beta2));
    int termCount = Math.Max(maxCol, 0);
    FSharpFunc<int, string> alphaTerm = new AlphaTermFormatter(varsJ, gamma1);
    string alphaSum = string.Join(" + ", Enumerable.Range(0, termCount).Select(j => alphaTerm.Invoke(j)));
    FSharpFunc<int, string> betaTerm = new BetaTermFormatter(varsJ, gamma2);
    string betaSum = string.Join(" + ", Enumerable.Range(0, termCount).Select(j => betaTerm.Invoke(j)));
    string alphaRest;
    // Parentheses wrap the subtracted sum only when it has two or more terms, e.g. maxCol 2 gives
    // " - \left(a + b\right)", maxCol 1 a bare " - a", and maxCol 0 nothing.
    if (maxCol > 1) {
      alphaRest = " - \\left(" + alphaSum + "\\right)";
    }
    else if (maxCol == 1) {
      alphaRest = " - " + alphaSum;
    }
    else {
      alphaRest = "";
    }
    string betaRest;
    if (maxCol > 1) {
      betaRest = " - \\left(" + betaSum + "\\right)";
    }
    else if (maxCol == 1) {
      betaRest = " - " + betaSum;
    }
    else {
      betaRest = "";
    }
    ostr.Write("  " + alphaStr + alphaRest + " & \\leq & " + varName + " & \\leq & " + betaStr + betaRest + " \\\\\n");
  }

  internal static bool HasQueryParameter(NameValueCollection qscoll, string name) {
    // NameValueCollection.Get returns null for an absent key, so only absence gives false; a key
    // present with an empty value gives true.
    string parameter = qscoll.Get(name);
    if (string.Equals(parameter, null)) {
      return false;
    }
    return true;
  }

  [Serializable]
  public partial class Rational : IComparable {
    internal int numerator;
    internal int denominator;

    public Rational(int numerator, int denominator) {
      this.numerator = numerator;
      this.denominator = denominator;
    }

    public int Numerator {
      get { return numerator; }
    }

    public int Denominator {
      get { return denominator; }
    }

    public static Rational operator +(Rational r1, Rational r2) {
      // Cross-multiplies before reducing, e.g. 1/2 + 1/3 forms n=5, d=6, then divides both by
      // gcd(n, d).
      int n = checked(r1.numerator * r2.denominator + r2.numerator * r1.denominator);
      int d = checked(r1.denominator * r2.denominator);
      int g = gcd(n, d);
      return new Rational(n / g, d / g);
    }

    public static Rational operator -(Rational r1, Rational r2) {
      int n = checked(r1.numerator * r2.denominator - r2.numerator * r1.denominator);
      int d = checked(r1.denominator * r2.denominator);
      int g = gcd(n, d);
      return new Rational(n / g, d / g);
    }

    public static Rational operator *(Rational r1, Rational r2) {
      int n = checked(r1.numerator * r2.numerator);
      int d = checked(r1.denominator * r2.denominator);
      int g = gcd(n, d);
      return new Rational(n / g, d / g);
    }

    public static Rational operator /(Rational r1, Rational r2) {
      // Multiplies by the flipped divisor, so dividing by a zero value builds a zero denominator,
      // the encoding read as infinity below.
      return r1 * new Rational(r2.denominator, r2.numerator);
    }

    public static Rational negate(Rational r) {
      return new Rational(checked(-r.numerator), r.denominator);
    }

    public static Rational inverse(Rational r) {
      return new Rational(r.denominator, r.numerator);
    }

    public static Rational max(Rational r1, Rational r2) {
      if (((IComparable)r1).CompareTo(r2) < 0) {
        return r2;
      }
      return r1;
    }

    public static Rational min(Rational r1, Rational r2) {
      if (((IComparable)r1).CompareTo(r2) < 0) {
        return r1;
      }
      return r2;
    }

    public static bool isZero(Rational r) {
      // The denominator test keeps 0/0 from counting as zero.
      return r.numerator == 0 && r.denominator != 0;
    }

    public static bool isPosInfinity(Rational r) {
      return r.numerator > 0 && r.denominator == 0;
    }

    public static bool isNegInfinity(Rational r) {
      return r.numerator < 0 && r.denominator == 0;
    }

    public static bool isPositive(Rational r) {
      // Accounts for negative denominators, so 1/-2 is negative and -1/-2 positive; a zero
      // denominator counts with the positive-denominator case.
      return (r.numerator > 0 && r.denominator >= 0) || (r.numerator < 0 && r.denominator < 0);
    }

    public static bool isNegative(Rational r) {
      return (r.numerator < 0 && r.denominator >= 0) || (r.numerator > 0 && r.denominator < 0);
    }

    public override int GetHashCode() {
      int g = gcd(numerator, denominator);
      int n = numerator / g;
      // Reduces by gcd first so equal fractions such as 1/2 and 2/4 can hash alike, then mixes
      // 33·n with the reduced denominator.
      return ((n << 5) + n) ^ (denominator / g);
    }

    public override bool Equals(object yobj) {
      Rational other = yobj as Rational;
      if (other != null) {
        // Cross-multiplication makes 1/2 equal 2/4 without reducing; a null or non-Rational
        // argument throws instead of returning false.
        return checked(numerator * other.denominator == other.numerator * denominator);
      }
      throw new ArgumentException("cannot compare values of different types", "yobj");
    }

    public override string ToString() {
      // The zero test runs before the infinity test, so 0/0 prints as "0".
      if (numerator == 0) {
        return "0";
      }
      if (denominator == 1) {
        return numerator.ToString(null, CultureInfo.InvariantCulture);
      }
      if (denominator == 0) {
        return numerator > 0 ? "+oo" : "-oo";
      }
      return "(" + numerator.ToString(null, CultureInfo.InvariantCulture) + "/" + denominator.ToString(null, CultureInfo.InvariantCulture) + ")";
    }

    public static string toLatex(Rational r) {
      if (r.numerator == 0) {
        return "0";
      }
      if (r.denominator == 1) {
        return r.numerator.ToString(null, CultureInfo.InvariantCulture);
      }
      if (r.denominator == 0) {
        return r.numerator > 0 ? "+\\infty" : "-\\infty";
      }
      // The sign comes from the product, so 3/-4 renders as -\frac{3}{4} with both parts made
      // absolute.
      string sign = checked(r.numerator * r.denominator) < 0 ? "-" : "";
      return sign + "\\frac{" + Math.Abs(r.numerator).ToString(CultureInfo.InvariantCulture) + "}{" + Math.Abs(r.denominator).ToString(CultureInfo.InvariantCulture) + "}";
    }

    public static double toFloat(Rational r) {
      // Plain double division, so a zero denominator yields ±Infinity, or NaN for 0/0.
      return (double)r.numerator / (double)r.denominator;
    }

    public static Rational ofFloat(double x) {
      double scale = PowerOfTwo(24);
      // Truncates toward zero after scaling; a scaled value outside int range throws
      // OverflowException because of the checked cast.
      int n = checked((int)Math.Truncate(x * scale));
      int d = checked((int)scale);
      int g = gcd(n, d);
      return new Rational(n / g, d / g);
    }

    public static Rational parse(string s) {
      // Empty pieces are dropped, so "3/4" gives 3/4 and "5" gives 5/1; parts after the second are
      // ignored, and an empty string throws on the index access.
      int[] parts = s.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
      if (parts.Length == 1) {
        return new Rational(parts[0], 1);
      }
      return new Rational(parts[0], parts[1]);
    }

    int IComparable.CompareTo(object yobj) {
      Rational other = yobj as Rational;
      if (other != null) {
        // The cross difference alone has the right sign only when both denominators share a sign;
        // a zero denominator counts as negative here.
        int sign1 = denominator > 0 ? 1 : -1;
        int sign2 = other.denominator > 0 ? 1 : -1;
        // E.g. 1/2 vs 1/-3: signs differ, diff = 1·(-3) - 1·2 = -5, negated to 5, so 1/2 compares
        // greater.
        int diff = checked(numerator * other.denominator - other.numerator * denominator);
        if (sign1 == sign2) {
          return diff;
        }
        return checked(-diff);
      }
      throw new ArgumentException("cannot compare values of different types", "yobj");
    }
  }

  [Serializable]
  internal sealed class ColumnTermFormatter : FSharpFunc<int, string> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, string> Inner;

    [DebuggerNonUserCode]
    internal ColumnTermFormatter(FSharpFunc<int, string> inner) {
      Inner = inner;
    }

    public override string Invoke(int arg) {
      return Inner.Invoke(arg);
    }
  }

  [Serializable]
  internal sealed partial class CurriedTermFormatter : FSharpFunc<int, FSharpFunc<int, string>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, string>> Inner;
  }
}
