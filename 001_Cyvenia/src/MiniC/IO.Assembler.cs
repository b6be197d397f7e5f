/*
 * Turns Abacus assembly text into an instruction array plus machine parameters, and also offers
 * thin entry points into the MiniC lexer and parser and two printing helpers. ParseAbacusProgram
 * creates three mutable cells: constant definitions, a label-to-index map and an
 * index-to-pending-target map. It threads them through ParseInstructionLines, which expands
 * constants, records labels and #const lines, and hands each instruction to ParseAbacusInstr. A
 * branch or jump whose target is not a number gets a zero offset and an entry in the pending map.
 * Only after every line is parsed are constants read into parameters and pending entries patched
 * in place, so labels may be used before they are defined.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class IO
    {
        /// <summary>
        /// Reads all lines from a text file
        /// </summary>
        /// <param name="filename">The path to the file</param>
        /// <returns>List of lines from the file</returns>
        public static FSharpList<string> ReadLines(string filename)
        {
            // Collects the lines in file order, with line terminators already stripped by
            // ReadLine; an empty file yields an empty list.
            var lines = new List<string>();
            var streamReader = new StreamReader(filename);
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                lines.Add(line);
            }

            streamReader.Close();
            // Copies into an immutable F# list, which ParseAbacusProgram and ParseInstructionLines
            // walk by head and tail.
            return ListModule.OfSeq(lines);
        }

        /// <summary>
        /// Parses an un-typed expression from a stream
        /// </summary>
        /// <param name="stream">The input stream</param>
        /// <returns>Parsed expression in concrete syntax</returns>
        public static Types.ExprC ParseUntypedExprFromStream(TextReader stream)
        {
            // Wraps Lexer.Token as an F# function and starts the generated parser at its Expr
            // rule, on a lexing buffer that pulls characters from the stream.
            return Parser.Expr(FuncConvert.FromFunc<LexBuffer<char>, Parser.token>(Lexer.Token), LexBuffer<char>.FromTextReader(stream));
        }

        /// <summary>
        /// Parses a variable declaration list from a stream
        /// </summary>
        /// <param name="stream">The input stream</param>
        /// <returns>List of variable declarations</returns>
        public static FSharpList<Tuple<string, Types.TypeC>> ParseDeclFromStream(TextReader stream)
        {
            // Same lexer and buffer setup as ParseUntypedExprFromStream, but enters the grammar at
            // SharedVarDecls, yielding one name and type pair per declared variable.
            return Parser.SharedVarDecls(FuncConvert.FromFunc<LexBuffer<char>, Parser.token>(Lexer.Token), LexBuffer<char>.FromTextReader(stream));
        }

        /// <summary>
        /// Reads tokens until EOF, building the list from the innermost call outward, so stack
        /// depth grows with the token count. The unit argument is not read and is passed as null on
        /// recursion.
        /// </summary>
        internal static FSharpList<Parser.token> TokenizeLexBuffer(LexBuffer<char> lexbuf, Unit unitVar0)
        {
            FSharpList<Parser.token> result;
            try
            {
                var token = Lexer.Token(lexbuf);
                // The EOF token ends the list and is not included in it.
                if (token.Equals(Parser.token.EOF, LanguagePrimitives.GenericEqualityComparer))
                    result = FSharpList<Parser.token>.Empty;
                else
                    result = FSharpList<Parser.token>.Cons(token, TokenizeLexBuffer(lexbuf, null));
            }
            catch (Exception)
            {
                // A lexer exception is caught in the call that hit it, so the tokens read before
                // it are kept and the list simply stops at that point; the error never reaches the
                // caller.
                result = FSharpList<Parser.token>.Empty;
            }

            return result;
        }

        /// <summary>
        /// Creates a printing function that writes each instruction with its line number
        /// </summary>
        /// <param name="ostr">The stream to write output to</param>
        /// <typeparam name="T">The type of instructions to print</typeparam>
        /// <returns>FSharp function that accepts line number and instruction</returns>
        internal static FSharpFunc<int, FSharpFunc<T, Unit>> CreateLineWriter<T>(TextWriter ostr)
        {
            return FuncConvert.FromFunc<int, T, Unit>((line, cmd) =>
            {
                // The format object is rebuilt on every call; the curried result takes the number
                // first and then the string.
                var print = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, Unit>>>(
                    ostr,
                    new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("%04d : %s\n"));

                object obj1 = cmd;
                string ans;
                // IFormattable values are rendered with the invariant culture so numeric output
                // does not depend on the machine locale; a null instruction or a null ToString
                // result prints as empty text.
                if (obj1 is IFormattable formattable)
                {
                    ans = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
                }
                else if (obj1 == null)
                {
                    ans = "";
                }
                else
                {
                    ans = obj1.ToString() ?? "";
                }

                return print.Invoke(line).Invoke(ans);
            });
        }

        /// <summary>
        /// Creates a printing function that writes each instruction indented and followed by its comment
        /// </summary>
        /// <param name="indent">Indentation string for formatting</param>
        /// <param name="ostr">The stream to write output to</param>
        /// <param name="cmt">Map of line numbers to comments</param>
        /// <typeparam name="T">The type of instructions to print</typeparam>
        /// <returns>F# function that accepts line number and instruction</returns>
        internal static FSharpFunc<int, FSharpFunc<T, Unit>> CreateInstructionWriter<T>(string indent, TextWriter ostr,
            FSharpMap<int, string> cmt)
        {
            // Returns a curried writer that looks up the comment for index i and prints the
            // indent, the instruction text left-aligned in a 20-character column, then // and the
            // comment.
            return FuncConvert.FromFunc<int, T, Unit>((i, instr) =>
            {
                string cmt1;
                try
                {
                    // MapModule.Find throws when i has no entry; that case prints an empty
                    // comment, so every line still ends with //.
                    cmt1 = MapModule.Find(i, cmt);
                }
                catch (Exception)
                {
                    cmt1 = "";
                }

                // %-20s pads short text to 20 characters but never cuts longer text, which simply
                // pushes the comment further right.
                var print = PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>(
                    ostr,
                    new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<string, string, string>>("%s%-20s// %s\n"));

                object obj1 = instr;
                string ans;
                // Same rendering rules as CreateLineWriter: invariant culture for IFormattable
                // values, empty text for null.
                if (obj1 is IFormattable formattable)
                {
                    ans = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
                }
                else if (obj1 == null)
                {
                    ans = "";
                }
                else
                {
                    ans = obj1.ToString() ?? "";
                }

                return print.Invoke(indent).Invoke(ans).Invoke(cmt1);
            });
        }

        /// <summary>
        /// Parses a register name such as $3 into its index
        /// </summary>
        /// <param name="ri">Register name whose first character is followed by the register number</param>
        /// <returns>The register index between 0 and 7</returns>
        internal static int ParseRegisterIndex(string ri)
        {
            // The first character is skipped without being checked, so $3 and r3 both give 3. A
            // name of one character leaves no digits, and int.Parse then fails.
            int result;
            try
            {
                var digits = ri.Length > 1 ? ri.Substring(1) : string.Empty;

                var regI = int.Parse(digits);
                // $8 and $-1 fail this range test; text such as $x already failed in int.Parse
                // above.
                if (regI < 0 || regI > 7)
                {
                    // The empty message never reaches the caller. The catch replaces it, so parse
                    // failures and values outside 0 to 7 produce the same text.
                    throw new Types.ExceptionMiniC("");
                }

                result = regI;
            }
            catch (Exception)
            {
                // Every failure, including a null name, ends here with the name echoed back, for
                // example $9 should be a register in between $0,...,$7.
                var error = ri + " should be a register in between $0,...,$7\n";
                throw new Types.ExceptionMiniC(error);
            }

            return result;
        }

        /// <summary>
        /// Parses an integer from a string with bounds checking
        /// </summary>
        /// <param name="minI">Minimum allowed value</param>
        /// <param name="maxI">Maximum allowed value</param>
        /// <param name="s">String to parse</param>
        /// <returns>Parsed integer</returns>
        internal static int ParseIntegerInRange(int minI, int maxI, string s)
        {
            // Both bounds are inclusive. Out-of-range numbers and text that is not an integer
            // produce the same message, and ParseBranchOperands and the j case depend on that
            // throw to tell a label from a number.
            int result;
            try
            {
                var n = int.Parse(s);

                if (minI <= n && n <= maxI)
                {
                    result = n;
                }
                else
                {
                    // Thrown only so that the catch below replaces it with the message that states
                    // the range.
                    throw new Types.ExceptionMiniC("");
                }
            }
            catch (Exception)
            {
                var e = minI.ToString(CultureInfo.InvariantCulture) + ".." + maxI.ToString(CultureInfo.InvariantCulture);
                // With minI -64, maxI 63 and s 70, the message reads 70 should be an integer
                // between -64..63.
                throw new Types.ExceptionMiniC(s + " should be an integer between " + e);
            }

            return result;
        }

        /// <summary>
        /// Parses a non-negative integer from a string with upper bound checking
        /// </summary>
        /// <param name="maxI">Maximum allowed value</param>
        /// <param name="s">String to parse</param>
        /// <returns>Parsed integer</returns>
        internal static int ParseNonNegativeInRange(int maxI, string s)
        {
            // Behaves like ParseIntegerInRange with minI fixed at 0; both 0 and maxI are accepted.
            int result;
            try
            {
                var n = int.Parse(s);

                // The throw expression sends out-of-range values into the same catch as text that
                // fails to parse.
                result = (0 <= n && n <= maxI)
                    ? n
                    : throw new Types.ExceptionMiniC("");
            }
            catch (Exception)
            {
                var e = "0.." + maxI.ToString(CultureInfo.InvariantCulture);
                throw new Types.ExceptionMiniC(s + " should be an integer between " + e);
            }

            return result;
        }

        /// <summary>
        /// Parses a register and a branch offset; a target label is recorded in gotoDefs and the offset set to 0
        /// </summary>
        /// <param name="gotoDefs">Mutable reference to collection of target definitions</param>
        /// <param name="idx">Index for the target label</param>
        /// <param name="a">Array containing register and offset or label</param>
        /// <returns>Tuple of register number and offset</returns>
        internal static Tuple<int, int> ParseBranchOperands(FSharpRef<FSharpMap<int, string>> gotoDefs, int idx, string[] a)
        {
            // Tries the target as a signed 7-bit offset, -64 to 63, first. If that throws for any
            // reason, the text is taken as a label name, stored under idx in gotoDefs, and the
            // offset is left as 0 for CreateLabelFixup to patch.
            Tuple<int, int> result;
            try
            {
                // The offset is parsed before the register, so a number outside the range, such as
                // 100, is treated as a label named 100 and later fails in ResolveTargetOffset as
                // not found.
                var imm = ParseIntegerInRange(-64, 63, a[1]);

                result = new Tuple<int, int>(ParseRegisterIndex(a[0]), imm);
            }
            catch (Exception)
            {
                // FSharpMap.Add replaces an existing key, so only the last target recorded for an
                // index survives. If a[1] is missing, this access throws out of the catch and the
                // caller reports a syntax error.
                gotoDefs.contents = gotoDefs.contents.Add(idx, a[1]);
                // The register is parsed on this path as well, so a bad register name fails
                // whether the target is a number or a label.
                result = Tuple.Create(ParseRegisterIndex(a[0]), 0);
            }

            return result;
        }

        /// <summary>
        /// Turns the text of one instruction into one or more instructions. Most mnemonics give
        /// one; mod, modu, modi, modiu and the compare-and-branch forms give two, and
        /// ParseInstructionLines advances its index by the list length. Any exception inside, such
        /// as a missing operand or a bad register, is reported as a syntax error with the original
        /// text.
        /// </summary>
        internal static FSharpList<Types.AbacusInstr>
            ParseAbacusInstr(TextWriter ostr, FSharpRef<FSharpMap<int, string>> gotoDefs, int index, string instr)
        {
            // Commas, spaces and tabs all separate tokens and empty pieces are dropped, so add $1,
            // $2,$3 becomes add, $1, $2, $3.
            var a = instr.Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

            // Returns at most last tokens after the mnemonic. For add $1 $2 with last 3, end is
            // min(3, 2) = 2, which gives $1 and $2; tokens past last are ignored, and a bare
            // mnemonic gives an empty array.
            string[] Operands(int last)
            {
                var end = last < a.Length ? last : a.Length - 1;
                return end <= 0 ? Array.Empty<string>() : a.Skip(1).Take(end).ToArray();
            }

            Tuple<int, int, int> p1;

            Tuple<int, int> p2;

            Tuple<int, int> p3;

            Types.AbacusInstr acn;

            FSharpList<Types.AbacusInstr> result;

            try
            {
                // a[0] is the mnemonic, and string switch matching is case-sensitive, so ADD falls
                // to the default branch. An empty instruction leaves no a[0], and the catch
                // reports a syntax error.
                switch (a[0])
                {
                    case "add":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        // Even single instructions are wrapped in an F# list so that every case
                        // shares one return type.
                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcAdd(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "addu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcAddU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "addi":
                        p1 = ParseRegistersWithImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcAddI(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "addiu":
                        p1 = ParseRegistersWithUnsignedImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcAddIU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "sub":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSub(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "subu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSubU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "subi":
                        p1 = ParseRegistersWithImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSubI(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "subiu":
                        p1 = ParseRegistersWithUnsignedImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSubIU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "mul":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcMul(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "mulu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcMulU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "muli":
                        p1 = ParseRegistersWithImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcMulI(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "muliu":
                        p1 = ParseRegistersWithUnsignedImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcMulIU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "div":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcDiv(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "divu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcDivU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "divi":
                        p1 = ParseRegistersWithImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcDivI(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "diviu":
                        p1 = ParseRegistersWithUnsignedImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcDivIU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "slt":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSlt(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "sltu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSltU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "sle":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSle(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "sleu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSleU(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "seq":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSeq(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "sne":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSne(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "and":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcAnd(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "or":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcOr(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "xor":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcXor(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "neg":
                        p2 = ParseRegisterPair(ostr, instr, Operands(2));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcNeg(p2.Item1, p2.Item2) });
                        break;

                    case "sft":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcShift(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "ld":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcLoad(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "st":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcStore(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    // ldi and sti take the same operand form as the unsigned-immediate arithmetic
                    // instructions.
                    case "ldi":
                        p1 = ParseRegistersWithUnsignedImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcLoadI(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "sti":
                        p1 = ParseRegistersWithUnsignedImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcStoreI(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "mov":
                        p2 = ParseRegisterWithImmediate(ostr, instr, Operands(2));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcMove(p2.Item1, p2.Item2) });
                        break;

                    // ovf and jmp read a[1] directly; without an operand the index access throws
                    // and the outer catch reports a syntax error.
                    case "ovf":
                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcOvf(ParseRegisterIndex(a[1])) });
                        break;

                    case "ll":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcLdLink(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    case "sc":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcStCond(p1.Item1, p1.Item2, p1.Item3) });
                        break;

                    // sync takes no operands; any extra tokens are ignored because a[1] is never
                    // read.
                    case "sync":
                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.AbcSync });
                        break;

                    // The target may be a number or a label, as ParseBranchOperands decides; a
                    // pending label is keyed by this instruction's own index.
                    case "bez":
                        p3 = ParseBranchOperands(gotoDefs, index, Operands(2));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcBez(p3.Item1, p3.Item2) });
                        break;

                    case "bnz":
                        p3 = ParseBranchOperands(gotoDefs, index, Operands(2));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcBnz(p3.Item1, p3.Item2) });
                        break;

                    case "jmp":
                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcJmp(ParseRegisterIndex(a[1])) });
                        break;

                    // The range -8388608 to 8388607 is a signed 24-bit offset and matches the
                    // width 24 used for J in CreateLabelFixup.
                    case "j":
                        try
                        {
                            result = ListModule.OfArray(new[]
                                { Types.AbacusInstr.NewAbcJ(ParseIntegerInRange(-8388608, 8388607, a[1])) });
                        }
                        catch (Exception)
                        {
                            // The operand is not a number in range, so it is taken as a label;
                            // J(0) is a placeholder patched after the whole program is parsed.
                            gotoDefs.contents = gotoDefs.contents.Add(index, a[1]);
                            result = ListModule.OfArray(new[]
                                { Types.AbacusInstr.NewAbcJ(0) });
                        }

                        break;

                    // Encoded as a jump by offset 1. ResolveTargetOffset measures offsets as
                    // destination minus the jumping instruction's index, so this continues with
                    // the next instruction.
                    case "nop":
                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcJ(1) });
                        break;

                    // A register copy written as addiu with immediate 0.
                    case "movr":
                        p2 = ParseRegisterPair(ostr, instr, Operands(2));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcAddIU(p2.Item1, p2.Item2, 0) });
                        break;

                    // Emits the division followed by ovf on the same destination register, as two
                    // consecutive instructions.
                    case "mod":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                        {
                            Types.AbacusInstr.NewAbcDiv(p1.Item1, p1.Item2, p1.Item3),
                            Types.AbacusInstr.NewAbcOvf(p1.Item1)
                        });
                        break;

                    case "modu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                        {
                            Types.AbacusInstr.NewAbcDivU(p1.Item1, p1.Item2, p1.Item3),
                            Types.AbacusInstr.NewAbcOvf(p1.Item1)
                        });
                        break;

                    case "modi":
                        p1 = ParseRegistersWithImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                        {
                            Types.AbacusInstr.NewAbcDivI(p1.Item1, p1.Item2, p1.Item3),
                            Types.AbacusInstr.NewAbcOvf(p1.Item1)
                        });
                        break;

                    case "modiu":
                        p1 = ParseRegistersWithUnsignedImmediate(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                        {
                            Types.AbacusInstr.NewAbcDivIU(p1.Item1, p1.Item2, p1.Item3),
                            Types.AbacusInstr.NewAbcOvf(p1.Item1)
                        });
                        break;

                    // Emitted as slt with the second and third registers swapped: sgt $1,$2,$3
                    // becomes slt $1,$3,$2.
                    case "sgt":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSlt(p1.Item1, p1.Item3, p1.Item2) });
                        break;

                    case "sgtu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSltU(p1.Item1, p1.Item3, p1.Item2) });
                        break;

                    // sge and sgeu likewise become sle and sleu with the source registers swapped.
                    case "sge":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSle(p1.Item1, p1.Item3, p1.Item2) });
                        break;

                    case "sgeu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        result = ListModule.OfArray(new[]
                            { Types.AbacusInstr.NewAbcSleU(p1.Item1, p1.Item3, p1.Item2) });
                        break;

                    // Takes four operands, as in blt $1,$2,$3,loop: the comparison is written into
                    // $1 (a[1]), then bnz tests $1 and jumps to a[4], so the first register is
                    // overwritten by the comparison result.
                    case "blt":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        acn = Types.AbacusInstr.NewAbcSlt(p1.Item1, p1.Item2, p1.Item3);
                        // The bnz is the second instruction emitted, at index + 1; a pending label
                        // is keyed there so the fixup patches the bnz, and its offset is measured
                        // from it. At index 10 with loop at 4, the offset is 4 - 11 = -7. A
                        // missing a[4] throws and becomes a syntax error.
                        p3 = ParseBranchOperands(gotoDefs, checked(index + 1), new[] { a[1], a[4] });

                        result = ListModule.OfArray(new[]
                        {
                            acn, Types.AbacusInstr.NewAbcBnz(p3.Item1, p3.Item2)
                        });
                        break;

                    case "bltu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        acn = Types.AbacusInstr.NewAbcSltU(p1.Item1, p1.Item2, p1.Item3);
                        p3 = ParseBranchOperands(gotoDefs, checked(index + 1), new[] { a[1], a[4] });

                        result = ListModule.OfArray(new[]
                        {
                            acn, Types.AbacusInstr.NewAbcBnz(p3.Item1, p3.Item2)
                        });
                        break;

                    case "ble":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        acn = Types.AbacusInstr.NewAbcSle(p1.Item1, p1.Item2, p1.Item3);
                        p3 = ParseBranchOperands(gotoDefs, checked(index + 1), new[] { a[1], a[4] });

                        result = ListModule.OfArray(new[]
                        {
                            acn, Types.AbacusInstr.NewAbcBnz(p3.Item1, p3.Item2)
                        });
                        break;

                    case "bleu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        acn = Types.AbacusInstr.NewAbcSleU(p1.Item1, p1.Item2, p1.Item3);
                        p3 = ParseBranchOperands(gotoDefs, checked(index + 1), new[] { a[1], a[4] });

                        result = ListModule.OfArray(new[]
                        {
                            acn, Types.AbacusInstr.NewAbcBnz(p3.Item1, p3.Item2)
                        });
                        break;

                    // bgt, bgtu, bge and bgeu swap the source registers in the comparison, as sgt
                    // and sge do, and then branch the same way as blt.
                    case "bgt":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        acn = Types.AbacusInstr.NewAbcSlt(p1.Item1, p1.Item3, p1.Item2);
                        p3 = ParseBranchOperands(gotoDefs, checked(index + 1), new[] { a[1], a[4] });

                        result = ListModule.OfArray(new[]
                        {
                            acn, Types.AbacusInstr.NewAbcBnz(p3.Item1, p3.Item2)
                        });
                        break;

                    case "bgtu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        acn = Types.AbacusInstr.NewAbcSltU(p1.Item1, p1.Item3, p1.Item2);
                        p3 = ParseBranchOperands(gotoDefs, checked(index + 1), new[] { a[1], a[4] });

                        result = ListModule.OfArray(new[]
                        {
                            acn, Types.AbacusInstr.NewAbcBnz(p3.Item1, p3.Item2)
                        });
                        break;

                    case "bge":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        acn = Types.AbacusInstr.NewAbcSle(p1.Item1, p1.Item3, p1.Item2);
                        p3 = ParseBranchOperands(gotoDefs, checked(index + 1), new[] { a[1], a[4] });

                        result = ListModule.OfArray(new[]
                        {
                            acn, Types.AbacusInstr.NewAbcBnz(p3.Item1, p3.Item2)
                        });
                        break;

                    case "bgeu":
                        p1 = ParseRegisterTriple(ostr, instr, Operands(3));

                        acn = Types.AbacusInstr.NewAbcSleU(p1.Item1, p1.Item3, p1.Item2);
                        p3 = ParseBranchOperands(gotoDefs, checked(index + 1), new[] { a[1], a[4] });

                        result = ListModule.OfArray(new[]
                        {
                            acn, Types.AbacusInstr.NewAbcBnz(p3.Item1, p3.Item2)
                        });
                        break;

                    default:
                        // Unrecognised mnemonics are reported with the full instruction text
                        // rather than only the mnemonic.
                        result = Types.ReportProblem<FSharpList<Types.AbacusInstr>>(ostr, "unknown instruction " + instr);
                        break;
                }
            }
            catch (Exception)
            {
                // Catches every exception from operand parsing, so a specific message such as a
                // register range error is replaced by this generic one.
                result = Types.ReportProblem<FSharpList<Types.AbacusInstr>>(ostr, "syntax error: " + instr);
            }

            return result;
        }

        /// <summary>
        /// Applies each definition as a plain ordinal substring replacement, newest first, since
        /// ParseInstructionLines conses new definitions onto the front. Replacement works by
        /// substring, not by whole word: with #const N 5, the text NOP becomes 5OP.
        /// </summary>
        internal static string ExpandMacros(FSharpList<Tuple<string, string>> mDefs, string s)
        {
            // TailOrNull is null only on the empty list, so the loop visits every definition
            // exactly once.
            while (mDefs.TailOrNull != null)
            {
                var definition = mDefs.HeadOrDefault;
                s = s.Replace(definition.Item1, definition.Item2);
                mDefs = mDefs.TailOrNull;
            }

            return s;
        }

        /// <summary>
        /// Walks the source lines, skipping blank and #const lines inside the loop, and recurses
        /// once per instruction line, putting that line's instructions in front of the rest, so
        /// recursion depth grows with the number of instruction lines. index is the position in the
        /// final array of the next instruction emitted.
        /// </summary>
        internal static FSharpList<Types.AbacusInstr> ParseInstructionLines(
            TextWriter ostr,
            char[] WhiteSpaces,
            FSharpRef<FSharpList<Tuple<string, string>>> macroDefs,
            FSharpRef<FSharpMap<string, int>> lblDefs,
            FSharpRef<FSharpMap<int, string>> gotoDefs,
            int index,
            FSharpList<string> sL)
        {
            while (sL.TailOrNull != null)
            {
                var rest = sL.TailOrNull;
                // Constants are expanded before comments are stripped and before the #const check,
                // so earlier constants also apply inside comments, labels and later #const lines;
                // a #const that repeats an earlier name has that name replaced before it is read.
                var s1 = ExpandMacros(macroDefs.contents, sL.HeadOrDefault);
                // Everything after the first // is a comment and is dropped.
                var code = s1.Split(new[] { "//" }, StringSplitOptions.None)[0];

                var line = code.Trim(WhiteSpaces);

                if (line.Equals(""))
                {
                    sL = rest;
                    continue;
                }

                // #const NAME VALUE adds a definition to the front of macroDefs, emits no
                // instruction and does not advance index. Only the first two words after #const
                // are used; a line with fewer throws IndexOutOfRangeException out of this method,
                // since nothing here catches it.
                if (line.StartsWith("#const"))
                {
                    var consts = line.Split(WhiteSpaces, StringSplitOptions.RemoveEmptyEntries);
                    macroDefs.contents =
                        FSharpList<Tuple<string, string>>.Cons(
                            Tuple.Create(consts[1], consts[2]), macroDefs.contents);

                    sL = rest;
                    continue;
                }

                // A label is the text before the first colon and maps to index, the position of
                // the first instruction emitted from this line. Text after a second colon is
                // dropped, and Add replaces an existing label, so the last definition of a name
                // wins.
                var a = line.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                string instr;

                if (a.Length == 1)
                {
                    instr = line;
                }
                else
                {
                    var label = a[0].Trim(WhiteSpaces);

                    lblDefs.contents = lblDefs.contents.Add(label, index);

                    instr = a[1].Trim(WhiteSpaces);
                }

                var h = ParseAbacusInstr(ostr, gotoDefs, index, instr);
                // Advancing by the list length keeps labels and pending targets aligned with the
                // final array: a mod at index 0 emits two instructions, so the next line starts at
                // 2. checked makes an overflowing count throw instead of wrapping.
                var m = checked(index + h.Length);

                return ListModule.Append(h, ParseInstructionLines(ostr, WhiteSpaces, macroDefs, lblDefs, gotoDefs, m, rest));
            }

            return FSharpList<Types.AbacusInstr>.Empty;
        }

        /// <summary>
        /// Converts a label into an offset relative to the instruction at index that refers to it,
        /// and checks that it fits a signed n-bit field. With n 7, maxI is 64 and offsets -64 to 63
        /// pass; with n 24 the range is -8388608 to 8388607. A label at 3 referenced from index 10
        /// gives 3 - 10 = -7.
        /// </summary>
        internal static int ResolveTargetOffset(TextWriter ostr, FSharpRef<FSharpMap<string, int>> lblDefs, int n, int index,
            string targetName)
        {
            int dest;
            try
            {
                dest = MapModule.Find(targetName, lblDefs.contents);
            }
            catch (Exception)
            {
                // For a missing label, whatever value ReportProblem returns is used as the
                // destination.
                dest = Types.ReportProblem<int>(ostr, $"target {targetName} not found\n");
            }

            index = checked(dest - index);

            var maxI = 1 << checked(n - 1);

            // -1 - maxI < index is the same as index >= -maxI, so both ends match a
            // two's-complement n-bit field.
            return checked(-1 - maxI) < index && index < maxI
                ? index
                : Types.ReportProblem<int>(ostr, "branch/jump target too far away\n");
        }

        /// <summary>
        /// Builds the callback that MapModule.Iterate runs over gotoDefs, one call per pending
        /// index and label pair. It overwrites the placeholder at that index in the array passed
        /// in, so the caller's array changes in place. An instruction at that index that is not
        /// bez, bnz or j is left unchanged.
        /// </summary>
        internal static FSharpFunc<int, FSharpFunc<string, Unit>> CreateLabelFixup(TextWriter ostr, FSharpRef<FSharpMap<string, int>> lblDefs,
            Types.AbacusInstr[] instructions)
        {
            return FuncConvert.FromFunc<int, string, Unit>((index, tgtName) =>
            {
                var instr = instructions[index];

                if (instr is Types.AbacusInstr.BranchIfZeroInstruction bez)
                {
                    // bez and bnz keep their register and get a 7-bit offset, the same width
                    // ParseBranchOperands accepts for numeric offsets.
                    instructions[index] = Types.AbacusInstr.NewAbcBez(bez.Item1,
                        ResolveTargetOffset(ostr, lblDefs, 7, index, tgtName));
                }
                else if (instr is Types.AbacusInstr.BranchIfNonZeroInstruction bnz)
                {
                    instructions[index] = Types.AbacusInstr.NewAbcBnz(bnz.Item1,
                        ResolveTargetOffset(ostr, lblDefs, 7, index, tgtName));
                }
                else if (instr.IsAbcJ)
                {
                    // j gets a 24-bit offset, matching the numeric range accepted in
                    // ParseAbacusInstr.
                    instructions[index] = Types.AbacusInstr.NewAbcJ(
                        ResolveTargetOffset(ostr, lblDefs, 24, index, tgtName));
                }

                // null is the value of F# unit here.
                return null;
            });
        }

        /// <summary>
        /// Assembles a program held as lines. The three ref cells are shared by every recursive
        /// ParseInstructionLines call and by the fixup, so they are created once per program and
        /// never reused across programs.
        /// </summary>
        public static Tuple<Types.AbcParamsType, Types.AbacusInstr[]> ParseAbacusProgram(TextWriter ostr,
            FSharpList<string> sL)
        {
            var whiteSpaces = new[] { ' ', '\t' };

            var macroDefs = new FSharpRef<FSharpList<Tuple<string, string>>>(FSharpList<Tuple<string, string>>.Empty);

            var lblDefs = new FSharpRef<FSharpMap<string, int>>(MapModule.Empty<string, int>());

            var gotoDefs = new FSharpRef<FSharpMap<int, string>>(MapModule.Empty<int, string>());

            // Parsing starts at index 0, so recorded label and target indices are positions in
            // this array.
            Types.AbacusInstr[] p = ArrayModule.OfList(
                ParseInstructionLines(ostr, whiteSpaces, macroDefs, lblDefs, gotoDefs, 0, sL));

            // macroDefs is newest first and MapModule.OfList lets later list entries overwrite
            // earlier ones, so when one name appears twice the earliest #const wins here.
            var constants = MapModule.OfList(macroDefs.contents);

            // Each numeric parameter falls back to its default when the constant is absent (Find
            // throws) or is not an integer (int.Parse throws): #const DataWidth 32 gives 32, while
            // #const DataWidth wide gives 16.
            int dataWidth;
            try
            {
                dataWidth = int.Parse(MapModule.Find("DataWidth", constants));
            }
            catch (Exception)
            {
                dataWidth = 16;
            }

            int blockSize;
            try
            {
                blockSize = int.Parse(MapModule.Find("BlockSize", constants));
            }
            catch (Exception)
            {
                blockSize = 4;
            }

            int setAssoc;
            try
            {
                setAssoc = int.Parse(MapModule.Find("SetAssoc", constants));
            }
            catch (Exception)
            {
                setAssoc = 2;
            }

            int cacheSize;
            try
            {
                cacheSize = int.Parse(MapModule.Find("CacheSize", constants));
            }
            catch (Exception)
            {
                cacheSize = 16;
            }

            int memSize;
            try
            {
                memSize = int.Parse(MapModule.Find("MemSize", constants));
            }
            catch (Exception)
            {
                memSize = 64;
            }

            int pipeFetch;
            try
            {
                pipeFetch = int.Parse(MapModule.Find("PipeFetch", constants));
            }
            catch (Exception)
            {
                pipeFetch = 1;
            }

            int pipeDecode;
            try
            {
                pipeDecode = int.Parse(MapModule.Find("PipeDecode", constants));
            }
            catch (Exception)
            {
                pipeDecode = 2;
            }

            int pipeExecute;
            try
            {
                pipeExecute = int.Parse(MapModule.Find("PipeExecute", constants));
            }
            catch (Exception)
            {
                pipeExecute = 3;
            }

            int pipeMemAcs;
            try
            {
                pipeMemAcs = int.Parse(MapModule.Find("PipeMemAcs", constants));
            }
            catch (Exception)
            {
                pipeMemAcs = 4;
            }

            int pipeRegWrite;
            try
            {
                pipeRegWrite = int.Parse(MapModule.Find("PipeRegWrite", constants));
            }
            catch (Exception)
            {
                pipeRegWrite = 5;
            }

            // A flag is true only for the exact text yes; any other value, such as Yes or no,
            // gives false. An absent constant gives the default, which is true for RegBypass and
            // false for the other three flags.
            bool regBypass;
            try
            {
                regBypass = MapModule.Find("RegBypass", constants) == "yes";
            }
            catch (Exception)
            {
                regBypass = true;
            }

            bool forwarding;
            try
            {
                forwarding = MapModule.Find("Forwarding", constants) == "yes";
            }
            catch (Exception)
            {
                forwarding = false;
            }

            bool branchInDecode;
            try
            {
                branchInDecode = MapModule.Find("BranchInDecode", constants) == "yes";
            }
            catch (Exception)
            {
                branchInDecode = false;
            }

            bool singleCycle;

            try
            {
                singleCycle = MapModule.Find("SingleCycle", constants) == "yes";
            }
            catch (Exception)
            {
                singleCycle = false;
            }

            var parameters = new Types.AbcParamsType(dataWidth, blockSize, setAssoc, cacheSize, memSize, pipeFetch,
                pipeDecode, pipeExecute, pipeMemAcs, pipeRegWrite, regBypass, forwarding, branchInDecode,
                singleCycle);

            // Parameters are checked before any label is patched.
            Types.CheckParameters(ostr, parameters);

            // Runs only now, when lblDefs holds every label in the program, so forward references
            // resolve; it mutates p, which is the array returned below.
            MapModule.Iterate(CreateLabelFixup(ostr, lblDefs, p), gotoDefs.contents);

            return new Tuple<Types.AbcParamsType, Types.AbacusInstr[]>(parameters, p);
        }

        /// <summary>
        /// Parses an Abacus program from a file
        /// </summary>
        /// <param name="ostr">The output stream</param>
        /// <param name="filename">Path to the program file</param>
        /// <returns>Tuple of parameter values and parsed instructions</returns>
        public static Tuple<Types.AbcParamsType, Types.AbacusInstr[]> ParseAbacusProgramFromFile(TextWriter ostr,
            string filename)
        {
            FSharpList<string> lines;
            try
            {
                // Any read failure, such as a missing file, becomes ExceptionMiniC naming the
                // file; errors raised while parsing the lines are not wrapped.
                lines = ReadLines(filename);
            }
            catch (Exception)
            {
                throw new Types.ExceptionMiniC($"file {filename} not readable");
            }

            return ParseAbacusProgram(ostr, lines);
        }

        /// <summary>
        /// Exception type carrying a single text payload, with equality and hashing based only on
        /// that text.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Exception)]
        public class ParseError : Exception, IStructuralEquatable
        {
            /// <summary>
            /// Stays null when the object is built with the parameterless or serialization
            /// constructor.
            /// </summary>
            internal string errorText;

            public ParseError(string data0)
            {
                this.errorText = data0;
            }

            public ParseError()
            {
            }

            protected ParseError(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Data0 => this.errorText;

            /// <summary>
            /// Formats the whole exception with F# %+A structured printing instead of returning
            /// errorText directly.
            /// </summary>
            public override string Message =>
                ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParseError, string>>(
                    new PrintfFormat<FSharpFunc<ParseError, string>, Unit, string, string, ParseError>("%+A")
                ).Invoke(this);

            /// <summary>
            /// hash starts at 0, so both shift terms are 0 and the result is the constant plus the
            /// text's hash, with null text counting as 0. comp is not used.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                var hash = 0;
                var text = this.Data0;
                var textHash = text == null ? 0 : text.GetHashCode();
                hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Two ParseError values are equal when their texts are equal by ordinal comparison,
            /// and two null texts count as equal; any other exception type or null gives false.
            /// comp is ignored.
            /// </summary>
            public bool Equals(Exception obj, IEqualityComparer comp)
            {
                if (obj != null)
                {
                    if (obj is ParseError other)
                    {
                        return string.Equals(this.Data0, other.Data0);
                    }

                    return false;
                }

                return false;
            }

            /// <summary>
            /// An object that is not an exception is never equal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is Exception exception)
                {
                    return this.Equals(exception, comp);
                }

                return false;
            }

            public bool Equals(Exception obj)
            {
                if (obj != null)
                {
                    if (obj is ParseError other)
                    {
                        return string.Equals(this.Data0, other.Data0);
                    }

                    return false;
                }

                return false;
            }

            /// <summary>
            /// Uses the same text rule as the comparer overloads, so Equals and GetHashCode agree.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is Exception exception)
                {
                    return this.Equals(exception);
                }

                return false;
            }
        }
    }
}
