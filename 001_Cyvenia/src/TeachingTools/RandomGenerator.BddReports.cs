/*
 * Writes LaTeX report sections for BDD exercises. Each method writes a subsection heading to the
 * report stream and applies the given F# BDD function to its operand(s) to get a result node. It
 * saves that single node as a Graphviz .gv file named from the index q and the file suffix, then
 * writes includegraphics lines for the operand and result PDFs. The operand files P{q}_Bdd1 and
 * P{q}_Bdd2 are only referenced here, not written.
 */
using System;
using System.Globalization;
using System.IO;
using Cyvenia.Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class RandomGenerator
    {
        /// <summary>
        /// Use a BDD for a binary operation
        /// </summary>
        internal static void WriteBinaryBddReport<TIndex, TFirst, TSecond>(StreamWriter ostr, TIndex q, string ops, FSharpFunc<TFirst, FSharpFunc<TSecond, int>> bddFun, string file, TFirst bdd1, TSecond bdd2)
        {
            ostr.Write("\\subsection{{{0}}}\n", ops);
            // InvokeFast applies the curried two-argument function to both operands in one call;
            // the result is an int BDD node.
            int bddFormula = FSharpFunc<TFirst, TSecond>.InvokeFast(bddFun, bdd1, bdd2);
            // An IFormattable q is formatted with the invariant culture, so q = 3 gives "P3" on
            // any locale; a null q gives just "P".
            string priStr = "P" + ((q is IFormattable ? ((IFormattable)q).ToString(null, CultureInfo.InvariantCulture) : q?.ToString()) ?? "");
            string outFileName1 = priStr + "_Bdd1";
            priStr = "P" + ((q is IFormattable ? ((IFormattable)q).ToString(null, CultureInfo.InvariantCulture) : q?.ToString()) ?? "");
            string outFileName2 = priStr + "_Bdd2";
            priStr = "P" + ((q is IFormattable ? ((IFormattable)q).ToString(null, CultureInfo.InvariantCulture) : q?.ToString()) ?? "");
            // For example, q = 3 and file = "And" give the base name "P3_BddAnd".
            string outFileName = priStr + "_Bdd" + file;
            // The relative path puts the .gv file in the current working directory, overwriting
            // any file of the same name.
            StreamWriter outputFile = new StreamWriter(outFileName + ".gv");
            BDD.WriteBddList2DotFile(false, false, FSharpList<int>.Cons(bddFormula, FSharpList<int>.Empty), outputFile);
            // Closing flushes the writer; without it the .gv file could be left incomplete.
            outputFile.Close();
            ostr.Write("\\[\n");
            ostr.Write(" \\includegraphics[scale=0.6]{{{0}.pdf}}\n", (object)outFileName1);
            ostr.Write(" \\includegraphics[scale=0.6]{{{0}.pdf}}\n", (object)outFileName2);
            ostr.Write(" \\includegraphics[scale=0.6]{{{0}.pdf}}\n", (object)outFileName);
            ostr.Write("\\]\n");
        }

        /// <summary>
        /// Use a BDD for a unary operation
        /// </summary>
        internal static void WriteUnaryBddReport<TIndex, TArg>(StreamWriter ostr, TIndex q, string ops, FSharpFunc<TArg, int> bddFun, string file, TArg bddArg)
        {
            ostr.Write("\\subsection{{{0}}}\n", ops);
            // The unary form applies the function directly and has only one operand, so only
            // P{q}_Bdd1 is referenced.
            int bddFormula = bddFun.Invoke(bddArg);
            string priStr = "P" + ((q is IFormattable ? ((IFormattable)q).ToString(null, CultureInfo.InvariantCulture) : q?.ToString()) ?? "");
            string outFileName1 = priStr + "_Bdd1";
            priStr = "P" + ((q is IFormattable ? ((IFormattable)q).ToString(null, CultureInfo.InvariantCulture) : q?.ToString()) ?? "");
            string str = priStr + "_Bdd" + file;
            StreamWriter outputFile = new StreamWriter(str + ".gv");
            BDD.WriteBddList2DotFile(false, false, FSharpList<int>.Cons(bddFormula, FSharpList<int>.Empty), outputFile);
            outputFile.Close();
            ostr.Write("\\[\n");
            ostr.Write(" \\includegraphics[scale=0.6]{{{0}.pdf}}\n", (object)outFileName1);
            ostr.Write(" \\includegraphics[scale=0.6]{{{0}.pdf}}\n", (object)str);
            ostr.Write("\\]\n");
        }
    }
}
