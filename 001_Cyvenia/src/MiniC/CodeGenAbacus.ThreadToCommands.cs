// The parts of CodeGenAbacus: the ranges of immediates and
// constants, EmitLoadConstant, EmitBinaryInstr, the comment folder
// CommandLabelMapper, the rest of CompiledThread's order, ConflictEdgesAt, SimplifyAndColor (the
// simplify/select loop of ChaitinBriggsColoring) and CompileThread with the translation of a thread
// into commands (Types.CmdType), which CompileMC runs for every thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class Types
    {
        /// <summary>
        /// Variables that a command may read (MustReadByCmd: those it reads on every run); constant
        /// operands are left out.
        /// </summary>
        public static FSharpSet<string> MayReadByCmd(CmdType cmd)
        {
            // Collects the read operands of each command kind as strings, and some of these may be
            // constants. Which items are read follows each case, e.g. the array name, offset and
            // value for CmdAssignArr.
            string[] xs;
            switch (cmd)
            {
                case CmdType.CmdCopy c: xs = new[] { c.item2 }; break;
                case CmdType.CmdSglAssign c: xs = new[] { c.item2, c.item4 }; break;
                case CmdType.CmdDblAssign c: xs = new[] { c.item3, c.item5 }; break;
                case CmdType.CmdAccessArr c: xs = new[] { c.item2, c.item3 }; break;
                case CmdType.CmdAssignArr c: xs = new[] { c.item1, c.item2, c.item3 }; break;
                case CmdType.CmdAssignCnd c: xs = new[] { c.item2, c.item3, c.item4 }; break;
                case CmdType.CmdIfGoto c: xs = new[] { c.item1 }; break;
                case CmdType.CmdAssert c: xs = new[] { c.item }; break;
                case CmdType.CmdReturn c: xs = new[] { c.item }; break;
                // Other commands, such as goto and sync, read no variables here.
                default: xs = new string[0]; break;
            }
            // isVarname drops the constant operands, so CmdSglAssign(t, "x", op, "3") gives {x}; a
            // variable read twice appears once in the set.
            return SetModule.OfArray(Array.FindAll(xs, isVarname));
        }
    }

    public static partial class CodeGenAbacus
    {
        /// <summary>Immediates of addi/subi/muli/divi: 7 bits signed.</summary>
        internal static bool FitsSignedImmediate(int n) => -64 <= n && n <= 63;

        /// <summary>Immediates of addiu/subiu/ldi/sti...: 7 bits unsigned.</summary>
        internal static bool FitsUnsignedImmediate(int n) => 0 <= n && n <= 127;

        /// <summary>Constants a mov can load: one data word (16 bits), signed.</summary>
        internal static bool FitsSignedConstant(int n) => -32768 <= n && n <= 32767;

        /// <summary>Constants a mov can load: one data word (16 bits), unsigned.</summary>
        internal static bool FitsUnsignedConstant(int n) => 0 <= n && n <= 65535;

        /// <summary>
        /// Loads the constant c into register r (mov r,c), as a signed or unsigned word.
        /// </summary>
        internal static void EmitLoadConstant(FSharpRef<FSharpMap<int, Types.AbacusInstr>> progAbc, FSharpRef<int> progAbcLine, bool unsgn, int r, int c)
        {
            // The range check depends on signedness: 40000 passes as unsigned (at most 65535) but
            // throws as signed (above 32767), and -1 passes only as signed.
            if (!(unsgn ? FitsUnsignedConstant(c) : FitsSignedConstant(c)))
                throw new Types.ExceptionMiniC("constant " + c.ToString() + " too big");
            // One move instruction with no splitting into parts, so the check above is the only
            // guard on the value.
            AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcMove(r, c));
        }

        /// <summary>
        /// y := x1 op x2: x1 in a register (its own, or r0), x2 in a register (its own, or r7) or,
        /// where the operation has an immediate form and the constant fits, as immediate; the result
        /// goes to y's register, or through r7 to y's memory cell.
        /// </summary>
        internal static void EmitBinaryInstr(FSharpMap<string, int> regMap, FSharpMap<string, int> memMap, FSharpRef<FSharpMap<int, Types.AbacusInstr>> progAbc, FSharpRef<int> progAbcLine, bool unsgn,
                                             FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr> mkInstr, FSharpOption<FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>> mkImmed, string y, string x1, string x2)
        {
            // x1 always ends up in a register, and any loads it needs are emitted before those of
            // x2.
            int r1 = LoadOperandToReg(regMap, memMap, progAbc, progAbcLine, unsgn, x1);
            // The flag says whether an immediate form exists (mkImmed is None, that is null,
            // otherwise). Item1 of the result tells whether Item2 is an immediate value rather
            // than a register number.
            Tuple<bool, int> op2 = LoadOperandOrImmed(regMap, memMap, progAbc, progAbcLine, unsgn, mkImmed != null, x2);
            // When Item1 is true, y has the register Item2; otherwise Item3 is used below as y's
            // memory address.
            Tuple<bool, int, int> dst = LookupRegOrMem(regMap, memMap, y);
            // A y that lives in memory is computed into r7 first.
            int reg = dst.Item1 ? dst.Item2 : 7;
            // The immediate form is chosen only when x2 came back as an immediate, which was
            // allowed only when mkImmed is Some.
            FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr> mk = op2.Item1 ? mkImmed.Value : mkInstr;
            // The arguments are the destination register, the register of x1, then the register or
            // immediate of x2.
            AppendInstr(progAbc, progAbcLine, mk.Invoke(Tuple.Create(reg, r1, op2.Item2)));
            if (dst.Item1)
                return;
            // Spill path: y's address is loaded into r0 as an unsigned constant, which throws
            // above 65535. r0 can be reused here because the instruction that read x1 from it has
            // already been emitted.
            EmitLoadConstant(progAbc, progAbcLine, true, 0, dst.Item3);
            // r7 is then stored through the address in r0 with offset 0.
            AppendInstr(progAbc, progAbcLine, Types.AbacusInstr.NewAbcStoreI(7, 0, 0));
        }

        /// <summary>
        /// Folds the line map (command line -> first instruction) into comments: the first
        /// instruction of a command gets the command as its comment.
        /// </summary>
        [Serializable]
        internal sealed class CommandLabelMapper<T> : OptimizedClosures.FSharpFunc<FSharpMap<T, string>, int, T, FSharpMap<T, string>>
        {
            /// <summary>
            /// The command program keyed by command line, used to render each command as text.
            /// </summary>
            public FSharpMap<int, Types.CmdType> cmdp;

            internal CommandLabelMapper(FSharpMap<int, Types.CmdType> cmdp)
            {
                this.cmdp = cmdp;
            }

            /// <summary>
            /// Called once per (command line, first instruction) pair while folding the line map;
            /// cmts is the accumulator.
            /// </summary>
            public override FSharpMap<T, string> Invoke(FSharpMap<T, string> cmts, int cmdl, T abcl)
            {
                // D4 pads the line number to four digits, so command 7 gives "0007: " followed by
                // Cmd2String of that command. MapModule.Find throws if cmdl is not in cmdp, and a
                // repeated abcl replaces its earlier comment.
                return cmts.Add(abcl, cmdl.ToString("D4") + ": " + Compiler.Cmd2String(MapModule.Find(cmdl, cmdp)));
            }
        }

        /// <summary>Adds the string argument of a curried int/string printer after its int argument.</summary>
        [Serializable]
        internal sealed class IntCurriedStringActionSixth : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            /// <summary>
            /// The wrapped printer takes the int first and the string second.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;

            internal IntCurriedStringActionSixth(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Applies the int at once and wraps the partly applied printer, so the string is
            /// supplied later through StringActionInvoker.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(int value)
            {
                return new StringActionInvoker(this.Inner.Invoke(value));
            }
        }

        /// <summary>The fields of CompiledThread after memoryMap, in order (CompareThreads).</summary>
        internal static int CompareThreadsRest(CompiledThread @this, CompiledThread obj, Unit unitVar)
        {
            // Uses the default generic comparer; the unit argument is not used.
            return CompareThreadsRestWith(LanguagePrimitives.GenericComparer, @this, obj, null);
        }

        internal static int CompareThreadsRestWith(IComparer comp, CompiledThread @this, CompiledThread obj, Unit unitVar)
        {
            // Compares in lexicographic order: registerMap, nextAddress, commandProgram,
            // abacusProgram, commentMap. The first nonzero comparison decides, and 0 comes back
            // only when all five are equal.
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.registerMap, obj.registerMap);
            if (c != 0) return c;
            c = @this.nextAddress.CompareTo(obj.nextAddress);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.commandProgram, obj.commandProgram);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.abacusProgram, obj.abacusProgram);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.commentMap, obj.commentMap);
        }

        /// <summary>The interference edges found at line l (see InterferencePairsAt).</summary>
        internal static FSharpSet<Tuple<string, string>> ConflictEdgesAt(FSharpMap<int, FSharpSet<string>> liveVars, FSharpMap<int, FSharpSet<string>> usedVars, int l)
        {
            // Curried call: it starts from the empty edge set, takes line l, then the unit
            // argument.
            return InterferencePairsAt<Unit>(liveVars, usedVars).Invoke(SetModule.Empty<Tuple<string, string>>()).Invoke(l).Invoke(null);
        }

        /// <summary>
        /// Chaitin/Briggs: takes out a node of least degree, colours the rest, and gives the node the
        /// least register from AVR() on that none of its neighbours has; a node that finds none of the
        /// registers AVR() to LVR() free gets colour 0 and lives in memory.
        /// </summary>
        internal static FSharpMap<A, int> SimplifyAndColor<A>(FSharpList<Tuple<A, int, FSharpSet<A>>> nodes)
        {
            // The recursion goes one level per node, so its depth equals the node count.
            if (nodes.IsEmpty)
                return MapModule.Empty<A, int>();
            // The degree is recomputed as the size of each node's neighbour set; the incoming int
            // is discarded.
            FSharpList<Tuple<A, int, FSharpSet<A>>> withDegree = ListModule.Map(FuncConvert.FromFunc((Tuple<A, int, FSharpSet<A>> n) => Tuple.Create(n.Item1, n.Item3.Count, n.Item3)), nodes);
            // The head of the list under DegreeOrdering is the node taken out first.
            FSharpList<Tuple<A, int, FSharpSet<A>>> sorted = ListModule.SortWith(DegreeOrdering<A, int, FSharpSet<A>, FSharpSet<A>>(), withDegree);
            Tuple<A, int, FSharpSet<A>> v = sorted.Head;
            // The rest is coloured first, with each remaining node passed through NodeSimplifierOf
            // with v's name. v then picks its colour against that result, so colours are chosen in
            // reverse order of removal.
            FSharpMap<A, int> coloring = SimplifyAndColor(ListModule.Map(NodeSimplifierOf<A, A, int>(v.Item1), sorted.Tail));
            // Colours held by v's neighbours; a neighbour that is absent from coloring counts as
            // 0, the same as a spilled one.
            FSharpSet<int> used = SetModule.Map(FuncConvert.FromFunc((A n) => coloring.ContainsKey(n) ? coloring[n] : 0), v.Item3);
            // The search for a free colour starts at AVR().
            int c = FirstFreeColor(used, GlobalVars.AVR());
            // A colour beyond LVR() means no register was free, and 0 sends the node to memory.
            return coloring.Add(v.Item1, c > GlobalVars.LVR() ? 0 : c);
        }

        /// <summary>
        /// Translates the statements of a thread into commands: three-address commands on variables
        /// and temporaries (_t0, _t1, ...), array and tuple elements by their offset in the variable's
        /// memory block, and jumps (CmdGoto/CmdIfGoto) to command lines.
        /// </summary>
        internal sealed class CmdTranslator
        {
            /// <summary>
            /// Commands in the order they are emitted; a command's index becomes its line.
            /// </summary>
            internal readonly List<Types.CmdType> cmds = new List<Types.CmdType>();
            /// <summary>
            /// Maps each negative label to the line it marks, that is the index of the next command
            /// emitted after Place.
            /// </summary>
            internal readonly Dictionary<int, int> labels = new Dictionary<int, int>();
            /// <summary>
            /// Declared types, with globals first; local declarations are added as they are met and
            /// are never removed.
            /// </summary>
            internal readonly Dictionary<string, Types.TypeC> types = new Dictionary<string, Types.TypeC>();
            /// <summary>
            /// Every local declaration in order of appearance, handed on for allocation.
            /// </summary>
            internal readonly List<Tuple<string, Types.TypeC>> locals = new List<Tuple<string, Types.TypeC>>();
            /// <summary>
            /// Temporaries; each name is unique because a new one is numbered by the set's current
            /// size.
            /// </summary>
            internal FSharpSet<string> temps = SetModule.Empty<string>();
            internal int nextLabel;
            internal int endLabel;

            internal CmdTranslator(Tuple<string, Types.TypeC>[] globals)
            {
                foreach (Tuple<string, Types.TypeC> d in globals)
                    types[d.Item1] = d.Item2;
                // endLabel is made first, so it is -1. Return jumps to it, and Finish places it
                // after the last command.
                endLabel = NewLabel();
            }

            /// <summary>
            /// Labels are negative (-1, -2, ...) so that Finish can tell them apart from line
            /// numbers, which are nonnegative.
            /// </summary>
            internal int NewLabel() => -(++nextLabel);

            /// <summary>
            /// Each label made in this class is placed exactly once.
            /// </summary>
            internal void Place(int label) => labels[label] = cmds.Count;

            internal void Emit(Types.CmdType cmd) => cmds.Add(cmd);

            internal string NewTemp()
            {
                // With _t0 and _t1 taken, the set has 2 entries, so the next name is _t2.
                string t = "_t" + temps.Count.ToString();
                temps = temps.Add(t);
                return t;
            }

            internal Types.TypeC TypeOf(string x)
            {
                Types.TypeC t;
                // This lookup also serves as the declaration check for Operand.
                if (!types.TryGetValue(x, out t))
                    throw new Types.ExceptionMiniC("undeclared variable " + x);
                return t;
            }

            /// <summary>
            /// Only Cint counts as signed; for loops use this to choose LeqZ and AddZ over LeqN and
            /// AddN.
            /// </summary>
            internal static bool IsSigned(Types.TypeC t) => t.IsCint;

            /// <summary>The variable holding an element, the offset of the element (an operand) and its type.</summary>
            internal Tuple<string, string, Types.TypeC> Element(Types.LhsExprC lhs)
            {
                // Returns (base variable, offset operand, element type). Offsets build up from the
                // outermost variable, so nested accesses address one flat memory block.
                switch (lhs)
                {
                    case Types.LhsExprC.LhsVar v:
                        // A whole variable starts at the constant offset "0".
                        return Tuple.Create(v.item, "0", TypeOf(v.item));
                    case Types.LhsExprC.LhsArrAcc a:
                    {
                        // Resolves the array expression first, so a[i][j] adds its offset to that
                        // of a[i].
                        Tuple<string, string, Types.TypeC> arr = Element(a.item1);
                        Types.TypeC.Carray at = arr.Item3 as Types.TypeC.Carray;
                        if (at == null)
                            throw new Types.ExceptionMiniC("array access to a non-array");
                        // The index may be a constant, or it may emit commands into a temporary.
                        string idx = Operand(a.item2);
                        int size = at.item1.Size();
                        // The index is scaled by the element size, with no multiply for size 1.
                        // Element size 3 and index i give _tk := i MulN 3, and the offset is then
                        // base + _tk.
                        if (size != 1)
                            idx = Binary(Types.BinaryOp.MulN, idx, size.ToString());
                        return Tuple.Create(arr.Item1, Add(arr.Item2, idx), at.item1);
                    }
                    default:
                    {
                        Types.LhsExprC.LhsTupAcc t = (Types.LhsExprC.LhsTupAcc)lhs;
                        Tuple<string, string, Types.TypeC> tup = Element(t.item1);
                        Types.TypeC.Ctuple tt = tup.Item3 as Types.TypeC.Ctuple;
                        // The component index must be below the tuple's arity.
                        if (tt == null || t.item2 >= tt.item.Length)
                            throw new Types.ExceptionMiniC("tuple access to a non-tuple");
                        int off = 0;
                        // Sums the sizes of the components before the chosen one: sizes 1 and 3
                        // put component 2 at offset 4.
                        for (int i = 0; i < t.item2; i++)
                            off += tt.item[i].Size();
                        return Tuple.Create(tup.Item1, Add(tup.Item2, off.ToString()), tt.item[t.item2]);
                    }
                }
            }

            internal string Add(string x1, string x2)
            {
                // "0" is the identity on either side, and two constants are summed now ("2" and
                // "3" give "5"). Otherwise an AddN temporary is emitted.
                if (x2 == "0") return x1;
                if (x1 == "0") return x2;
                if (!Types.isVarname(x1) && !Types.isVarname(x2))
                    return (int.Parse(x1) + int.Parse(x2)).ToString();
                return Binary(Types.BinaryOp.AddN, x1, x2);
            }

            /// <summary>A variable holding the operand x (a constant is copied into a temporary).</summary>
            internal string Var(string x)
            {
                // CmdIfGoto and CmdAssignArr get their variables through this; a constant such as
                // "5" becomes _tk := 5.
                if (Types.isVarname(x))
                    return x;
                string t = NewTemp();
                Emit(Types.CmdType.NewCmdCopy(t, x));
                return t;
            }

            /// <summary>
            /// Every result gets a fresh temporary; none is reused.
            /// </summary>
            internal string Binary(Types.BinaryOp op, string x1, string x2)
            {
                string t = NewTemp();
                Emit(Types.CmdType.NewCmdSglAssign(t, x1, op, x2));
                return t;
            }

            /// <summary>An operand (variable or constant) holding the value of a scalar expression.</summary>
            internal string Operand(Types.ExprC e)
            {
                switch (e)
                {
                    case Types.ExprC.RhsVar v:
                        // Only a declaration check, which throws for an undeclared name.
                        TypeOf(v.item);
                        return v.item;
                    case Types.ExprC.ConstB b:
                        // Booleans become the constants 1 and 0.
                        return b.item ? "1" : "0";
                    case Types.ExprC.ConstN n:
                        return n.item.ToString();
                    case Types.ExprC.ConstZ z:
                        return z.item.ToString();
                    default:
                    {
                        // A compound expression is evaluated into a new temporary.
                        string t = NewTemp();
                        AssignTo(t, e);
                        return t;
                    }
                }
            }

            /// <summary>Commands for the scalar assignment y := e.</summary>
            internal void AssignTo(string y, Types.ExprC e)
            {
                switch (e)
                {
                    case Types.ExprC.Apply1 a:
                        // Emitted as y := x EqqN 0, where x is the operand of the application
                        // reduced to an operand.
                        Emit(Types.CmdType.NewCmdSglAssign(y, Operand(a.item2), Types.BinaryOp.EqqN, "0"));
                        break;
                    case Types.ExprC.Apply2 a:
                    {
                        // The commands of the left operand come before those of the right.
                        string x1 = Operand(a.item2);
                        string x2 = Operand(a.item3);
                        Emit(Types.CmdType.NewCmdSglAssign(y, x1, a.item1, x2));
                        break;
                    }
                    case Types.ExprC.CndExpr c:
                    {
                        // Layout: if c goto Then; y := else; goto End; Then: y := then; End:. The
                        // false branch falls through, so item3 is emitted first.
                        int lThen = NewLabel(), lEnd = NewLabel();
                        // Var makes the condition a variable even when it reduces to a constant.
                        Emit(Types.CmdType.NewCmdIfGoto(Var(Operand(c.item1)), lThen));
                        AssignTo(y, c.item3);
                        Emit(Types.CmdType.NewCmdGoto(lEnd));
                        Place(lThen);
                        AssignTo(y, c.item2);
                        Place(lEnd);
                        break;
                    }
                    case Types.ExprC.RhsArrAcc _:
                    case Types.ExprC.RhsTupAcc _:
                    {
                        // Read accesses are rebuilt as left-hand sides so that Element's offset
                        // computation can be reused.
                        Types.LhsExprC lhs = e is Types.ExprC.RhsArrAcc a ? Types.LhsExprC.NewLhsArrAcc(a.item1, a.item2) : Types.LhsExprC.NewLhsTupAcc(((Types.ExprC.RhsTupAcc)e).item1, ((Types.ExprC.RhsTupAcc)e).item2);
                        Tuple<string, string, Types.TypeC> el = Element(lhs);
                        // Reads the word at that offset of the base variable into y.
                        Emit(Types.CmdType.NewCmdAccessArr(y, el.Item1, el.Item2));
                        break;
                    }
                    case Types.ExprC.FunApp f:
                        // Calls must be expanded before translation, as CompileThread does.
                        throw new Types.ExceptionMiniC("function call " + f.item1 + " is not expanded");
                    case Types.ExprC.ArrNew _:
                    case Types.ExprC.TupNew _:
                        // Aggregate expressions are handled only by Store.
                        throw new Types.ExceptionMiniC("array or tuple expression in a scalar context");
                    default:
                        // Variables and constants become a plain copy.
                        Emit(Types.CmdType.NewCmdCopy(y, Operand(e)));
                        break;
                }
            }

            /// <summary>Commands storing the value of e into the memory block of v from offset off on.</summary>
            internal void Store(string v, string off, Types.TypeC ty, Types.ExprC e)
            {
                // Literal arrays and tuples are split into their items; for anything else items is
                // null.
                Types.ExprC[] items = e is Types.ExprC.ArrNew a ? a.item : e is Types.ExprC.TupNew t ? t.item : null;
                if (items != null)
                {
                    int pos = 0;
                    for (int i = 0; i < items.Length; i++)
                    {
                        // The item's type is the array's element type or the matching tuple
                        // component. It falls back to Cnat when the tuple has fewer components
                        // than items, or when ty is neither an array nor a tuple.
                        Types.TypeC ti = ty is Types.TypeC.Carray at ? at.item1 : ty is Types.TypeC.Ctuple tt && i < tt.item.Length ? tt.item[i] : Types.TypeC.Cnat;
                        // Each item goes to off + pos, with pos advancing by the item's size:
                        // items of sizes 1 and 2 stored at offset "4" go to 4 and 5.
                        Store(v, Add(off, pos.ToString()), ti, items[i]);
                        pos += ti.Size();
                    }
                }
                else if (ty.Size() == 1 || !(e is Types.ExprC.RhsVar))
                {
                    // A one-word type, or an expression that is not a variable, gives a single
                    // store of its value at off.
                    Emit(Types.CmdType.NewCmdAssignArr(v, off, Var(Operand(e))));
                }
                else
                {
                    string src = ((Types.ExprC.RhsVar)e).item;
                    // A variable of several words is copied one word at a time. A source b of size
                    // 2 stored into a at offset "1" gives _tk := b[0]; a[1] := _tk; _tm := b[1];
                    // a[2] := _tm.
                    for (int i = 0; i < ty.Size(); i++)
                    {
                        string tmp = NewTemp();
                        Emit(Types.CmdType.NewCmdAccessArr(tmp, src, i.ToString()));
                        Emit(Types.CmdType.NewCmdAssignArr(v, Add(off, i.ToString()), tmp));
                    }
                }
            }

            internal void Stmt(Types.Statement s)
            {
                switch (s)
                {
                    case Types.Statement.SglAssign a:
                    {
                        // A scalar variable is assigned directly. Anything else, including a whole
                        // non-scalar variable, goes through Element and Store.
                        if (a.item1 is Types.LhsExprC.LhsVar v && Scalar(TypeOf(v.item)))
                            AssignTo(v.item, a.item2);
                        else
                        {
                            Tuple<string, string, Types.TypeC> el = Element(a.item1);
                            Store(el.Item1, el.Item2, el.Item3, a.item2);
                        }
                        break;
                    }
                    case Types.Statement.DblAssign d:
                    {
                        Types.ExprC.Apply2 e = d.item3 as Types.ExprC.Apply2;
                        // Both targets must be variables and the source a binary application;
                        // otherwise it throws.
                        if (e == null || !(d.item1 is Types.LhsExprC.LhsVar y1) || !(d.item2 is Types.LhsExprC.LhsVar y2))
                            throw new Types.ExceptionMiniC("a double assignment needs two variables and a binary operation");
                        // Both operands are evaluated before the single double-assignment command
                        // is emitted.
                        string x1 = Operand(e.item2), x2 = Operand(e.item3);
                        Emit(Types.CmdType.NewCmdDblAssign(y1.item, y2.item, x1, e.item1, x2));
                        break;
                    }
                    case Types.Statement.AssertMC a:
                        // The assertion keeps its operand as it is, which may be a constant.
                        Emit(Types.CmdType.NewCmdAssert(Operand(a.item)));
                        break;
                    case Types.Statement.FunCall f:
                        throw new Types.ExceptionMiniC("call of " + f.item1 + " is not expanded");
                    case Types.Statement.Sequence q:
                        Stmt(q.item1);
                        Stmt(q.item2);
                        break;
                    case Types.Statement.IfThenElse i:
                    {
                        // Same layout as conditional expressions: the else branch (item3) falls
                        // through, and the then branch follows lThen.
                        int lThen = NewLabel(), lEnd = NewLabel();
                        Emit(Types.CmdType.NewCmdIfGoto(Var(Operand(i.item1)), lThen));
                        Stmt(i.item3);
                        Emit(Types.CmdType.NewCmdGoto(lEnd));
                        Place(lThen);
                        Stmt(i.item2);
                        Place(lEnd);
                        break;
                    }
                    case Types.Statement.WhileDo w:
                    {
                        // Layout: Test: if c goto Body; goto End; Body: ...; goto Test; End:. The
                        // test is emitted once and runs again on each iteration.
                        int lTest = NewLabel(), lBody = NewLabel(), lEnd = NewLabel();
                        Place(lTest);
                        Emit(Types.CmdType.NewCmdIfGoto(Var(Operand(w.item1)), lBody));
                        Emit(Types.CmdType.NewCmdGoto(lEnd));
                        Place(lBody);
                        Stmt(w.item2);
                        Emit(Types.CmdType.NewCmdGoto(lTest));
                        Place(lEnd);
                        break;
                    }
                    case Types.Statement.DoWhile d:
                    {
                        // The body always runs once. The condition jumps back while it is true and
                        // falls through otherwise.
                        int lBody = NewLabel();
                        Place(lBody);
                        Stmt(d.item1);
                        Emit(Types.CmdType.NewCmdIfGoto(Var(Operand(d.item2)), lBody));
                        break;
                    }
                    case Types.Statement.ForLoop f:
                    {
                        // The signedness of the loop variable chooses both the comparison and the
                        // increment.
                        bool z = IsSigned(TypeOf(f.item1));
                        int lTest = NewLabel(), lBody = NewLabel(), lEnd = NewLabel();
                        // The initial value is assigned once, before the test label.
                        AssignTo(f.item1, f.item2);
                        Place(lTest);
                        // The upper bound is evaluated after lTest, so it is computed again on
                        // every iteration; the loop runs while var <= hi.
                        string hi = Operand(f.item3);
                        Emit(Types.CmdType.NewCmdIfGoto(Binary(z ? Types.BinaryOp.LeqZ : Types.BinaryOp.LeqN, f.item1, hi), lBody));
                        Emit(Types.CmdType.NewCmdGoto(lEnd));
                        Place(lBody);
                        Stmt(f.item4);
                        // Adds 1 after the body, then jumps back to the test.
                        Emit(Types.CmdType.NewCmdSglAssign(f.item1, f.item1, z ? Types.BinaryOp.AddZ : Types.BinaryOp.AddN, "1"));
                        Emit(Types.CmdType.NewCmdGoto(lTest));
                        Place(lEnd);
                        break;
                    }
                    case Types.Statement.LocDec l:
                        // Declarations enter the type table before the body is translated, so a
                        // reused name keeps its new type for the rest of the translation.
                        foreach (Tuple<string, Types.TypeC> d in l.item1)
                        {
                            types[d.Item1] = d.Item2;
                            locals.Add(d);
                        }
                        Stmt(l.item2);
                        break;
                    case Types.Statement.Return _:
                        // Return becomes a jump to the end label, which Finish resolves.
                        Emit(Types.CmdType.NewCmdGoto(endLabel));
                        break;
                    default:
                        // Of the remaining statements only CSync emits a command; the others emit
                        // nothing.
                        if (s.IsCSync)
                            Emit(Types.CmdType.CmdSync);
                        break;
                }
            }

            internal static bool Scalar(Types.TypeC t) => IsScalarType(t);

            /// <summary>
            /// The commands by line, with the labels replaced by lines. A jump to an assertion goes to
            /// the command after it (assertions give no code); the end of the thread, if jumped to,
            /// is a jump to itself.
            /// </summary>
            internal FSharpMap<int, Types.CmdType> Finish()
            {
                // The end label marks the line after the last command.
                Place(endLabel);
                Func<int, int> target = l =>
                {
                    // Negative values are labels and are looked up; other values are already
                    // lines.
                    int line = l < 0 ? labels[l] : l;
                    // A target that falls on an assertion moves to the first command after it that
                    // is not an assertion, which may be cmds.Count.
                    while (line < cmds.Count && cmds[line].IsCmdAssert)
                        line++;
                    return line;
                };
                bool needEnd = false;
                for (int i = 0; i < cmds.Count; i++)
                {
                    if (cmds[i] is Types.CmdType.CmdGoto g)
                        cmds[i] = Types.CmdType.NewCmdGoto(target(g.item));
                    else if (cmds[i] is Types.CmdType.CmdIfGoto ig)
                        cmds[i] = Types.CmdType.NewCmdIfGoto(ig.item1, target(ig.item2));
                    else
                        continue;
                    // Checked after rewriting: true when one of the jump's successors is the line
                    // after the last command.
                    needEnd |= Types.SuccOfCmd(i, cmds[i]).Contains(cmds.Count);
                }
                if (needEnd)
                    cmds.Add(Types.CmdType.NewCmdGoto(cmds.Count));
                FSharpMap<int, Types.CmdType> cmdp = MapModule.Empty<int, Types.CmdType>();
                for (int i = 0; i < cmds.Count; i++)
                    cmdp = cmdp.Add(i, cmds[i]);
                return cmdp;
            }
        }

        /// <summary>
        /// Compiles one thread: expands the function calls, translates the statements into commands,
        /// runs the liveness analysis, colours the interference graph of the scalar locals and
        /// temporaries (Chaitin/Briggs), places the rest in memory after nextAddress (MkMemRegMaps)
        /// and compiles the commands to Abacus code (CompileCommands). With ostr given, the options
        /// print 0: the liveness analysis, 1: the live intervals, 2: the register allocation,
        /// 3: the memory map; cgi: the interference graph as a dot graph.
        /// </summary>
        internal static Tuple<int, FSharpMap<string, int>, CompiledThread[]> CompileThread<TWriter>(FSharpOption<TWriter> ostr, bool prnOptions_0, bool prnOptions_1, bool prnOptions_2, bool prnOptions_3, bool cgi,
            Tuple<string, Types.TypeC>[] glbDecls, Types.MiniCFunction[] funcArr, int nextAddress, FSharpMap<string, int> memMap, CompiledThread[] threads, string thrdName, Types.Statement stmt) where TWriter : TextWriter
        {
            // The globals seed the type table.
            CmdTranslator tr = new CmdTranslator(glbDecls);
            // Calls are expanded before translation, because the translator throws on any call.
            tr.Stmt(CodeTransformations.ExpandFunCallsInStmtC(funcArr, stmt));
            // Finish must follow Stmt, since it places the end label and resolves the jumps.
            FSharpMap<int, Types.CmdType> cmdp = tr.Finish();
            Tuple<string, Types.TypeC>[] localDecls = tr.locals.ToArray();
            FSharpSet<string> tmpVars = tr.temps;

            // The liveness printer gets the writer only for option 0; null stands for None.
            FSharpOption<TWriter> livenessOut = prnOptions_0 ? ostr : null;
            Tuple<FSharpMap<int, FSharpSet<string>>, FSharpMap<int, FSharpSet<string>>> live = LivenessAnalysis(livenessOut, cmdp);
            // Item2 holds the may-live variables of each line.
            FSharpMap<int, FSharpSet<string>> mayLive = live.Item2;

            // The nodes: the scalar locals and the temporaries; two of them interfere where one is
            // written or live while the other is live.
            FSharpSet<string> nodesIG = tmpVars + SetModule.OfSeq(ArrayModule.Map(FuncConvert.FromFunc((Tuple<string, Types.TypeC> d) => d.Item1),
                                                                                   ArrayModule.Filter(VariableTypeTest.DefaultVariableTypeTest, localDecls)));
            FSharpMap<int, FSharpSet<string>> activeVars = MapModule.Empty<int, FSharpSet<string>>();
            // Per line, collects the variables live before it, live before any of its successors,
            // or written by it, restricted to the nodes. A successor with no liveness entry, such
            // as the line after the end, adds nothing.
            foreach (KeyValuePair<int, Types.CmdType> kv in cmdp)
            {
                FSharpSet<string> liveOut = SetModule.Empty<string>();
                foreach (int s in Types.SuccOfCmd(kv.Key, kv.Value))
                    if (mayLive.ContainsKey(s))
                        liveOut = liveOut + mayLive[s];
                FSharpSet<string> active = SetModule.Intersect(nodesIG, mayLive[kv.Key] + liveOut + Types.WrittenByCmd(kv.Value));
                activeVars = activeVars.Add(kv.Key, active);
            }
            // Edges are folded over all lines, with activeVars passed as both maps.
            FSharpSet<Tuple<string, string>> edgesIG = MapModule.Fold(new ConflictSetAccumulator<Types.CmdType>(activeVars, activeVars), SetModule.Empty<Tuple<string, string>>(), cmdp);
            // Filtered by EdgeInGraphTest over the node set.
            edgesIG = SetModule.Filter(new EdgeInGraphTest(nodesIG), edgesIG);
            // Colour per node: a register, or 0 for memory.
            FSharpMap<string, int> coloring = ChaitinBriggsColoring(nodesIG, edgesIG);

            // Returns the register map, the next free address and the extended memory map.
            Tuple<FSharpMap<string, int>, int, FSharpMap<string, int>> maps = MkMemRegMaps(glbDecls, localDecls, tmpVars, coloring, nextAddress, memMap);
            FSharpMap<string, int> regMap = maps.Item1;
            int nxtAdr = maps.Item2;
            FSharpMap<string, int> newMemMap = maps.Item3;
            // Item1 holds the instructions by line and Item2 the comments by line.
            Tuple<FSharpMap<int, Types.AbacusInstr>, FSharpMap<int, string>> abc = CompileCommands(regMap, newMemMap, cmdp);

            // Printing comes after allocation and code generation, and options 1 to 3 and cgi need
            // a writer.
            if (ostr != null)
            {
                TWriter w = ostr.Value;
                if (prnOptions_1)
                {
                    w.WriteLine("// live intervals of thread {0}:", thrdName);
                    // The intervals come from the same active sets that produced the edges.
                    MapModule.Iterate(new RangeWriter<TWriter>(w), getLiveIntervals(activeVars));
                }
                if (prnOptions_2)
                {
                    w.WriteLine("// register allocation of thread {0}:", thrdName);
                    MapModule.Iterate(new NodeAddressWriter<TWriter>(w), regMap);
                }
                if (prnOptions_3)
                {
                    w.WriteLine("// memory map of thread {0}:", thrdName);
                    MapModule.Iterate(new MemoryWriter<TWriter>(w), newMemMap);
                }
                if (cgi)
                    InferenceGraph2DotFile(w, coloring, nodesIG, edgesIG);
            }
            // The thread keeps its new next address and memory map.
            CompiledThread th = new CompiledThread(thrdName, localDecls, tmpVars, newMemMap, regMap, nxtAdr, cmdp, abc.Item1, abc.Item2);
            // Returns a new array with the thread appended, leaving the input array unchanged; the
            // next address and the memory map are returned so that a later call can start from
            // them.
            return new Tuple<int, FSharpMap<string, int>, CompiledThread[]>(nxtAdr, newMemMap, ArrayModule.Append(threads, new[] { th }));
        }
    }
}
