using System;
using System.IO;
using System.Globalization;
namespace Cyvenia.TeachingTools;

public static partial class ComputerArithmetic {
  public static void printSubCRA( 
      TextWriter ostr
    , bool printVars
    , bool isBC      // has input & output to be treated BC encoded numbers?
    , int B          // the base
    , int[] x        // the digit string (in LSMSD) of the number to be subtracted
    , int[] y        // the digit string (in LSMSD) of the number from which x is to be subtracted
  ) {
    int m = x.Length;
    int n = y.Length;
    var t = IntNatSubCRA( isBC, B, x, y );
    var z = t.Item2; // the output (in LSMSD)
    var b = t.Item1; // the carry bits (in MSMSD)

    // Symbolic names are longer than digits, so they get the smaller font.
    string vfs = printVars ? "8px" : "12px";
    int unit = checked(CellSize + CellSize);
    // Width leaves room for n digit cells plus two more units for the incoming arrow and its
    // label.
    int M = checked((n+2)*unit);
    int N = checked(3*CellSize);
    string fstr  = "font-family=\"verdana\" font-size=\""+vfs+"\" text-anchor=middle baseline-shift=-6";
    string fstr2 = "font-family=\"verdana\" font-size=\""+vfs+"\" text-anchor=middle baseline-shift=+6";
    string fstr3 = "font-family=\"verdana\" font-size=\""+vfs+"\" text-anchor=left baseline-shift=-6";
    //
    ostr.Write( string.Format( CultureInfo.InvariantCulture, "<svg id=\"SubCRA\" width=\"{0}\" height=\"{1}\">\n", M, N ));


    // initialize a marker for arrows
    ostr.Write( "<!-- marker def for arrows -->\n" );
    ostr.Write( "<defs>\n" );
    // refX=10 puts the arrow tip at the end of the line.
    ostr.Write( "  <marker id=\"myArrow\" viewBox=\"0 0 10 10\" refX=\"10\" refY=\"5\"\n" );
    ostr.Write( "        markerUnits=\"strokeWidth\" orient=\"auto\"\n" );
    ostr.Write( "        markerWidth=\"4\" markerHeight=\"3\">\n" );
    ostr.Write( "        <polyline points=\"0,0 10,5 0,10 1,5\" fill=\"blue\" />\n" );
    ostr.Write( "  </marker>\n" );
    ostr.Write( "</defs>\n" );


    for (int i = 0; i <= n-1; i++) WriteDiagramSvg( ostr, printVars, x, y, n, z, b, unit, fstr, fstr2, fstr3, i );
    //
    var pos = Tuple.Create( checked((n-0+1)*unit), CellSize );
    int px = pos.Item1;                      // first x position of nodes in row
    // row1 and row2 are x coordinates and col1 is a y coordinate.
    int row1 = checked(px+CellSize+CellSize/2);        // the center of the label is placed at 'row1'
    int row2 = checked(px+CellSize+CellSize);          // the start of the arrow is placed at 'row2'
    int col1 = checked(CellSize+CellSize/2);           // the y position of nodes in column
    // The arrow runs leftwards into the lowest cell and is labelled 0 as its initial input.
    ostr.Write( string.Format( CultureInfo.InvariantCulture, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" {4}/>\n",
      row2, col1, checked(px+CellSize), col1, "style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"" ));
    //
    ostr.Write( string.Format( CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" {2}>{3}</text>", 
       row1, col1, fstr2, "0"));

    ostr.Write( "</svg>\n" );

}
  //
  internal static int ReduceBalancedDigit(  // compute the second operand in the multiplication below, based on bc
         bool   isBC
       , int    B
       , int    b
       , int    x
       ) {
    // With B=10 and b=5, digit 7 becomes -3 and digit 4 stays 4; only the most significant
    // positions are reduced below.
    if (isBC)
      return x < b ? x : checked(x - B);
    else
      return x;
    }
  //
  internal static int WrapNegativeDigit2(  // compute the second operand in the multiplication below, based on bc
         bool   isBC
       , int    B
       , int    y
       ) {
    if (isBC)
      return y >= 0 ? y : checked(y + B);
    else
      return y;
    }
  //
  public static Tuple<int[,],int[,],int[]> IntNatMultCRA
       ( bool   isBC        // has input & output to be treated BC encoded numbers?
       , int    B           // the base
       , int[]  x           // the digit string (in LSMSD) of the multiplicand (the first factor)
       , int[]  y           // the digit string (in LSMSD) of the multiplier (the second factor)
       ) {
    // Integer division rounds down, so B=10 gives 5 and B=7 gives 4; this is the threshold from
    // which a top digit is read as negative.
    int bc_delta = checked(B+1)/2;
    int m = x.Length;
    int n = y.Length;
    //
    // The costs to perform BC correction could surpass the benefits of BC arithmetic.
    //
    // So, we change the operands of multiplication instead:
    //
    // Before using x and y as inputs to multiplication below, we apply
    // ReduceBalancedDigit and WrapNegativeDigit2.
    //
    var cp = new int[m, checked(n+1)];
    var pp = new int[m, n];
    var p  = new int[checked(m+n)];
    //
    for (int i = 0; i <= m-1; i++) {
      for (int j = 0; j <= n-1; j++) {
        int xi = (i == m-1) ? ReduceBalancedDigit(isBC, B, bc_delta, x[i]) : x[i];
        int yj = (j == n-1) ? ReduceBalancedDigit(isBC, B, bc_delta, y[j]) : y[j];
        // The first row has no incoming value; in the last column the value taken from the row
        // above is reduced like a top digit.
        int cq = (i == 0) ? 0 : ((j == n-1) ? ReduceBalancedDigit(isBC, B, bc_delta, cp[i-1,j+1]) : cp[i-1,j+1]);
        // Column 0 has no left neighbour, so it adds 0.
        int bq = (j == 0) ? 0 : pp[i,j-1];
        int c_p__bq = checked(xi*yj + cq + bq);
        var qr = divmod(c_p__bq, B);
        int pij = qr.Item1;
        int cij = qr.Item2;
        pp[i,j] = pij;  //
        cp[i,j] = cij;  //
      }
      // Column n of cp holds the row's last pp value wrapped to a plain digit. y must be
      // non-empty, else pp[i,-1] throws IndexOutOfRangeException.
      cp[i,n] = WrapNegativeDigit2(isBC, B, pp[i,n-1]);
    }
    // The low m digits of p come from column 0 of each row, the high n digits from the last row,
    // giving m+n digits.
    for (int i = 0; i <= m-1; i++) { p[i]   = cp[i,0]; }
    for (int j = 0; j <= n-1; j++) { p[j+m] = cp[m-1,j+1]; }
    //
    return Tuple.Create(cp, pp, p);
  }
  //
  internal static string DigitLabelX( bool printVars, int[] x, int i ) {
    if (printVars)
      return "x[" + i.ToString(CultureInfo.InvariantCulture) + "]";
    else
      return dig2str(x[i]);
    }
  //
  internal static string DigitLabelY( bool printVars, int[] y, int j ) {
    if (printVars)
      return "y[" + j.ToString(CultureInfo.InvariantCulture) + "]";
    else
      return dig2str(y[j]);
    }
  internal static string DigitLabelP( bool printVars, int[] p, int k ) {
    if (printVars)
      return "p[" + k.ToString(CultureInfo.InvariantCulture) + "]";
    else
      return dig2str(p[k]);
    }
  //
  internal static string CellLabelCp( bool printVars, int[,] cp, int i, int j ) {
    if (printVars)
      return "cp[" + i.ToString(CultureInfo.InvariantCulture) + "," + j.ToString(CultureInfo.InvariantCulture) + "]";
    else
      return dig2str(cp[i,j]);
    }
  internal static string CellLabelPp( bool printVars, int[,] pp, int i, int j ) {
    if (printVars)
      return "pp[" + i.ToString(CultureInfo.InvariantCulture) + "," + j.ToString(CultureInfo.InvariantCulture) + "]";
    else
      return dig2str(pp[i,j]);
    }
  // the size of a cell of the diagrams (and half the distance between cells)
  internal static int CellSize => 40;
  //
  // one cell of the carry-ripple subtraction: it computes x[i]-y[i]-b[i] and yields the digit
  // z[i] (arrow down) and the borrow b[i+1] (arrow left); the last cell turns its borrow into
  // the leading digit z[N]
  internal static void WriteDiagramSvg(TextWriter ostr, bool printVars, int[] x, int[] y, int N, int[] z, int[] b,
      int unit2, string fstr, string fstr2, string fstr3, int i) {
    int px = checked((N - i + 1) * unit2);
    int leftOut = checked(px - CellSize);
    int labelX = checked(px + CellSize / 2);
    int labelLeft = checked(px - CellSize / 2);
    int midY = checked(CellSize + CellSize / 2);
    int downY = checked(CellSize + CellSize);
    int labelDownY = checked(downY + CellSize / 2);
    int endDownY = checked(downY + CellSize);
    string arrow = "style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"";
    ostr.Write(string.Format(CultureInfo.InvariantCulture, "<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{2}\" style=\"fill: rgb(220,220,255)\"/>\n", px, CellSize, CellSize));
    ostr.Write(string.Format(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" {2}>{3}</text>", labelX, midY, fstr, DigitTextOfX(printVars, x, i) + "-" + DigitTextOfY(printVars, y, i)));
    ostr.Write(string.Format(CultureInfo.InvariantCulture, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{0}\" y2=\"{2}\" {3}/>\n", labelX, downY, endDownY, arrow));
    ostr.Write(string.Format(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" {2}>{3}</text>", checked(labelX + 4), labelDownY, fstr3, DigitTextOfS(printVars, z, i)));
    if (i == checked(N - 1)) {
      ostr.Write(string.Format(CultureInfo.InvariantCulture, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{1}\" {3}/>\n", px, midY, leftOut, "style=\"stroke:blue;stroke-width:2\""));
      ostr.Write(string.Format(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" {2}>{3}</text>", labelLeft, midY, fstr2, DigitTextOfC(printVars, b, N)));
      ostr.Write(string.Format(CultureInfo.InvariantCulture, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{0}\" y2=\"{2}\" {3}/>\n", leftOut, midY, endDownY, arrow));
      ostr.Write(string.Format(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" {2}>{3}</text>", checked(leftOut + 4), labelDownY, fstr3, DigitTextOfS(printVars, z, N)));
      return;
    }
    ostr.Write(string.Format(CultureInfo.InvariantCulture, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{1}\" {3}/>\n", px, midY, checked(px - CellSize), arrow));
    ostr.Write(string.Format(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" {2}>{3}</text>", labelLeft, midY, fstr2, DigitTextOfC(printVars, b, checked(i + 1))));
  }
  //
  internal static Tuple<int,int> GridPosition (int M,int unit2,int i,int j) {
    // Cells with equal i+j share an x position; larger i moves a cell upwards.
    int x = checked((i+j+1)*unit2);
    int y = checked((M-i-1) * unit2+CellSize);
    return Tuple.Create(x, y);
    }
  //
  //
}
