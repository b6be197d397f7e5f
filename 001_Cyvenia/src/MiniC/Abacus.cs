// Cyvenia.MiniC.Abacus: the Abacus machine that the teaching tools simulate: its state (registers,
// overflow register, data cache, main memory), a step-by-step run of a program (Simulate) with the
// counts the tools print (executions, pipeline stalls, taken branches, cache hits and misses),
// Types.GetInstructionClass and random programs (RandomAbacusProg).
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class Types
    {
        /// <summary>ALU (arithmetic, logic, mov, ovf, sync), MEM (loads and stores), BRC (bez, bnz), JMP (j, jmp).</summary>
        public static InstructionClass GetInstructionClass(AbacusInstr instr)
        {
            // Only the listed memory and control tags are singled out. Every other tag, including
            // sync, ovf, mov and all arithmetic, logic and compare forms, falls to the default and
            // is classed ALU.
            switch (instr.Tag)
            {
                case AbacusInstr.Tags.AbcLoad: case AbacusInstr.Tags.AbcStore: case AbacusInstr.Tags.AbcLoadI:
                case AbacusInstr.Tags.AbcStoreI: case AbacusInstr.Tags.AbcLdLink: case AbacusInstr.Tags.AbcStCond:
                    return InstructionClass.MEM;
                case AbacusInstr.Tags.AbcBez: case AbacusInstr.Tags.AbcBnz:
                    return InstructionClass.BRC;
                case AbacusInstr.Tags.AbcJ: case AbacusInstr.Tags.AbcJmp:
                    return InstructionClass.JMP;
                default:
                    return InstructionClass.ALU;
            }
        }
    }

    /// <summary>
    /// Holds the machine model. Simulate builds one Machine per run, steps the program through its
    /// registers and cache, and adds a deep-copied AbacusState after every step; DataStalls and the
    /// branch rule in Simulate produce the pipeline counts, and RandomAbacusProg makes programs to
    /// run.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Abacus
    {
        /// <summary>The tags of Types.InstructionClass.</summary>
        public static class InstructionClassTag
        {
            /// <summary>
            /// These numbers equal the tags given to the InstructionClass instances ALU, MEM, BRC
            /// and JMP, 0 to 3 in that order.
            /// </summary>
            public const int Arithmetic = 0;
            public const int Memory = 1;
            public const int Branching = 2;
            public const int Jumping = 3;
        }

        /// <summary>One line of the data cache: tag, valid and dirty bits, and the bytes of the block.</summary>
        [Serializable]
        public sealed class cacheBlock : IEquatable<cacheBlock>, IStructuralEquatable
        {
            /// <summary>
            /// Machine.Line changes these fields in place as lines are filled and evicted, so a
            /// block kept in a returned state must be a separate copy; Machine.Snapshot makes one
            /// for every line.
            /// </summary>
            public int tag;
            public bool valid;
            public bool dirty;
            /// <summary>
            /// Holds BlockSize bytes; the byte at byte address a sits at index a % BlockSize.
            /// </summary>
            public byte[] data;

            public cacheBlock(int tag, bool valid, bool dirty, byte[] data)
            {
                this.tag = tag;
                this.valid = valid;
                this.dirty = dirty;
                this.data = data;
            }

            /// <summary>
            /// Equality and hashing both go through this tuple, so blocks with the same tag, bits
            /// and bytes are equal and hash alike; the byte array is compared by content through F#
            /// generic equality.
            /// </summary>
            private Tuple<int, bool, bool, byte[]> Fields() => Tuple.Create(tag, valid, dirty, data);
            public bool Equals(object obj, IEqualityComparer comp) => obj is cacheBlock that && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Fields(), that.Fields());
            public bool Equals(cacheBlock obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            public override bool Equals(object obj) => obj is cacheBlock that && Equals(that);
            public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Fields());
            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The machine after a step: program counter, registers, overflow register, cache lines and
        /// memory words (bytes least significant first), the instruction just executed, and its
        /// memory access: memAccessPos = its index + 1 (0: none), cacheHit = Some(hit) (None: no cache access).
        /// </summary>
        [Serializable]
        public sealed class AbacusState : IEquatable<AbacusState>, IStructuralEquatable
        {
            /// <summary>
            /// The pc to run next, not the one just run: Simulate snapshots with next, so after a
            /// taken branch this is the branch target.
            /// </summary>
            public int pc;
            /// <summary>
            /// Eight registers, each bytesPerWord bytes, least significant byte first; read them
            /// with Signed or Unsigned.
            /// </summary>
            public byte[][] regs;
            /// <summary>
            /// Replaced by every arithmetic, logic and compare step: it takes the bits above the
            /// word for add, sub, mul and shift, the remainder for div, and zero for the rest.
            /// </summary>
            public byte[] overflow;
            public cacheBlock[] cache;
            /// <summary>
            /// Main memory only. A store that goes through the cache changes the line and marks it
            /// dirty, so these words show the new value only after that line is evicted and written
            /// back.
            /// </summary>
            public byte[][] main;
            public string instr;
            public int memAccessPos;
            public FSharpOption<bool> cacheHit;

            public AbacusState(int pc, byte[][] regs, byte[] overflow, cacheBlock[] cache, byte[][] main, string instr, int memAccessPos, FSharpOption<bool> cacheHit)
            {
                this.pc = pc;
                this.regs = regs;
                this.overflow = overflow;
                this.cache = cache;
                this.main = main;
                this.instr = instr;
                this.memAccessPos = memAccessPos;
                this.cacheHit = cacheHit;
            }

            /// <summary>
            /// The last two fields are nested in a pair so the whole state fits one seven-element
            /// tuple for equality and hashing.
            /// </summary>
            private Tuple<int, byte[][], byte[], cacheBlock[], byte[][], string, Tuple<int, FSharpOption<bool>>> Fields() => Tuple.Create(pc, regs, overflow, cache, main, instr, Tuple.Create(memAccessPos, cacheHit));
            public bool Equals(object obj, IEqualityComparer comp) => obj is AbacusState that && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Fields(), that.Fields());
            public bool Equals(AbacusState obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            public override bool Equals(object obj) => obj is AbacusState that && Equals(that);
            public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Fields());
            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A run: states (the start first), steps (the states after each step), whether it ended in
        /// an error, and per instruction: executions, pipeline stall cycles (stalls) and taken
        /// branches (taken); the cache accesses are counted from the states.
        /// </summary>
        [Serializable]
        public sealed class SimulationRun : IEquatable<SimulationRun>, IStructuralEquatable
        {
            /// <summary>
            /// Always holds at least the start state, which Simulate adds before the first step;
            /// ArrayModule.Tail needs that one element.
            /// </summary>
            public AbacusState[] states;
            public AbacusState[] steps;
            public bool error;
            public int[] executions;
            public int[] stalls;
            public int[] taken;

            public SimulationRun(AbacusState[] states, bool error, int[] executions, int[] stalls, int[] taken)
            {
                this.states = states;
                // Derived here, so steps has one entry fewer than states and shares the same
                // AbacusState objects.
                this.steps = ArrayModule.Tail(states);
                this.error = error;
                this.executions = executions;
                this.stalls = stalls;
                this.taken = taken;
            }

            private Tuple<AbacusState[], bool, int[], int[], int[]> Fields() => Tuple.Create(states, error, executions, stalls, taken);
            public bool Equals(object obj, IEqualityComparer comp) => obj is SimulationRun that && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Fields(), that.Fields());
            public bool Equals(SimulationRun obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            public override bool Equals(object obj) => obj is SimulationRun that && Equals(that);
            public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Fields());
            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Writes the low n bytes of v, least significant first, and drops the rest: v = 0x1234
        /// with n = 1 gives [0x34], and v = -1 with n = 2 gives [0xFF, 0xFF].
        /// </summary>
        internal static byte[] ToBytes(long v, int n)
        {
            var b = new byte[n];
            for (int i = 0; i < n; i++)
                b[i] = (byte)(v >> (8 * i));
            return b;
        }

        /// <summary>
        /// Builds the value by walking down from the last (most significant) byte: [0x34, 0x12]
        /// gives 0x1234.
        /// </summary>
        internal static long Unsigned(byte[] b)
        {
            long v = 0;
            for (int i = b.Length - 1; i >= 0; i--)
                v = (v << 8) | b[i];
            return v;
        }

        /// <summary>
        /// Reads the bytes as two's complement of 8 * b.Length bits: [0xFF] is 255, which is at
        /// least 128, so the result is 255 - 256 = -1, while [0x7F] stays 127.
        /// </summary>
        internal static long Signed(byte[] b)
        {
            int bits = 8 * b.Length;
            long v = Unsigned(b);
            return v >= (1L << (bits - 1)) ? v - (1L << bits) : v;
        }

        /// <summary>The registers an instruction reads and the register it writes (-1: none).</summary>
        internal static Tuple<int[], int> RegistersOf(Types.AbacusInstr i)
        {
            // DataStalls matches the read list against earlier writes, and Simulate records the
            // written register in recent, so each case here has to agree with how Simulate runs
            // that instruction.
            switch (i)
            {
                case Types.AbacusInstr.AbcNeg x: return Tuple.Create(new[] { x.item2 }, x.item1);
                case Types.AbacusInstr.AbcMove x: return Tuple.Create(new int[0], x.item1);
                case Types.AbacusInstr.OverflowInstr x: return Tuple.Create(new int[0], x.item);
                // A store reads the value register (item1) and both address registers, and writes
                // no register.
                case Types.AbacusInstr.AbcStore x: return Tuple.Create(new[] { x.item1, x.item2, x.item3 }, -1);
                case Types.AbacusInstr.AbcStoreI x: return Tuple.Create(new[] { x.item1, x.item2 }, -1);
                // Store-conditional reads its value and address registers and then overwrites
                // item1 with the success flag, so item1 is both read and written.
                case Types.AbacusInstr.AbcStCond x: return Tuple.Create(new[] { x.item1, x.item2, x.item3 }, x.item1);
                case Types.AbacusInstr.BranchIfZeroInstruction x: return Tuple.Create(new[] { x.item1 }, -1);
                case Types.AbacusInstr.BranchIfNonZeroInstruction x: return Tuple.Create(new[] { x.item1 }, -1);
                case Types.AbacusInstr.JumpAbsInstr x: return Tuple.Create(new[] { x.item }, -1);
                // A relative jump uses only its constant offset, so it reads no register.
                case Types.AbacusInstr.JumpInstr _: return Tuple.Create(new int[0], -1);
                default:
                {
                    if (i.IsAbcSync)
                        return Tuple.Create(new int[0], -1);
                    // the three-operand forms rd, rl, rr (or immediate)
                    Func<string, int> item = name => (int)i.GetType().GetProperty(name).GetValue(i);
                    // Immediate forms carry a constant in Item3, so only Item2 is read; loadI
                    // belongs here and reads just its base register.
                    bool immed = i.IsAbcAddI || i.IsAbcAddIU || i.IsAbcSubI || i.IsAbcSubIU || i.IsAbcMulI || i.IsAbcMulIU || i.IsAbcDivI || i.IsAbcDivIU || i.IsAbcLoadI;
                    // The remaining cases are read through reflection on their public Item1, Item2
                    // and Item3 int properties, so any case that reaches this point must have all
                    // three.
                    int rd = item("Item1"), rl = item("Item2"), rr = item("Item3");
                    // For example, add r1, r2, r3 gives reads {2, 3} and write 1, while addI r1,
                    // r2, 5 gives reads {2} and write 1.
                    return Tuple.Create(immed ? new[] { rl } : new[] { rl, rr }, rd);
                }
            }
        }

        /// <summary>
        /// The mutable machine for one Simulate run: registers, overflow register, byte-addressed
        /// memory, and the cache with its LRU clock. Snapshot copies it into an AbacusState.
        /// </summary>
        internal sealed class Machine
        {
            internal readonly Types.AbcParamsType pars;
            internal readonly int bytesPerWord;
            internal readonly byte[][] regs = new byte[8][];
            internal byte[] overflow;
            internal readonly byte[] mem;
            internal readonly cacheBlock[] cache;
            /// <summary>
            /// lastUse[l] is the time at which line l was last hit or filled; time only grows, so
            /// the smallest value in a set marks its least recently used line.
            /// </summary>
            internal readonly int[] lastUse;
            internal int time;
            /// <summary>
            /// Set by load-linked and cleared by every store-conditional, whether or not it stored;
            /// no address is kept, so any later ldlink sets it again.
            /// </summary>
            internal bool link;

            internal Machine(Types.AbcParamsType pars)
            {
                this.pars = pars;
                // Whole bytes per word: DataWidth 32 gives 4, and widths below 8 still give 1.
                bytesPerWord = Math.Max(1, pars.DataWidth / 8);
                for (int r = 0; r < 8; r++)
                    regs[r] = new byte[bytesPerWord];
                overflow = new byte[bytesPerWord];
                mem = new byte[pars.MemSize];
                // Line count: CacheSize 32 with BlockSize 4 gives 8 lines. CacheSize 0 gives no
                // lines, and Access then reads and writes mem directly.
                int lines = pars.CacheSize / Math.Max(1, pars.BlockSize);
                cache = new cacheBlock[lines];
                for (int l = 0; l < lines; l++)
                    cache[l] = new cacheBlock(0, false, false, new byte[pars.BlockSize]);
                lastUse = new int[lines];
            }

            /// <summary>
            /// Copies every register, the overflow register, each cache line and memory, so later
            /// steps, which change the machine in place, leave earlier states untouched.
            /// </summary>
            internal AbacusState Snapshot(int pc, string instr, int memAccessPos, FSharpOption<bool> cacheHit)
            {
                // Memory is cut into whole words; bytes past the last full word are left out, so
                // MemSize 10 with 4-byte words shows words 0 and 1 only.
                var words = new byte[mem.Length / bytesPerWord][];
                for (int w = 0; w < words.Length; w++)
                {
                    words[w] = new byte[bytesPerWord];
                    Array.Copy(mem, w * bytesPerWord, words[w], 0, bytesPerWord);
                }
                return new AbacusState(pc, Array.ConvertAll(regs, r => (byte[])r.Clone()), (byte[])overflow.Clone(),
                    Array.ConvertAll(cache, c => new cacheBlock(c.tag, c.valid, c.dirty, (byte[])c.data.Clone())), words, instr, memAccessPos, cacheHit);
            }

            /// <summary>The cache line holding the block of byte address a (loaded on a miss); hit tells which.</summary>
            internal cacheBlock Line(int a, out bool hit)
            {
                int blockNo = a / pars.BlockSize;
                int sets = cache.Length / Math.Max(1, pars.SetAssoc);
                int set = blockNo % sets, tag = blockNo / sets;
                int first = set * pars.SetAssoc, victim = first;
                for (int l = first; l < first + pars.SetAssoc; l++)
                {
                    if (cache[l].valid && cache[l].tag == tag)
                    {
                        hit = true;
                        // A hit refreshes the line's use time, which makes it the last line in its
                        // set to be evicted.
                        lastUse[l] = ++time;
                        return cache[l];
                    }
                    // Victim rule: the first invalid line in the set is chosen and never displaced
                    // by a later line; if all lines are valid, the one with the smallest lastUse
                    // is chosen.
                    if (!cache[l].valid ? cache[victim].valid || victim == l : cache[victim].valid && lastUse[l] < lastUse[victim])
                        victim = l;
                }
                hit = false;
                cacheBlock v = cache[victim];
                // A dirty victim is written back first, to the address rebuilt from its old tag
                // and this set, (tag * sets + set) * BlockSize; filling the line before this step
                // would lose the stored bytes.
                if (v.valid && v.dirty)
                    Array.Copy(v.data, 0, mem, (v.tag * sets + set) * pars.BlockSize, pars.BlockSize);
                // Then the wanted block is copied in, and the line takes the new tag, is marked
                // valid and clean, and gets a fresh use time.
                Array.Copy(mem, blockNo * pars.BlockSize, v.data, 0, pars.BlockSize);
                v.tag = tag;
                v.valid = true;
                v.dirty = false;
                lastUse[victim] = ++time;
                return v;
            }

            /// <summary>Reads or writes the word at word address adr, through the cache if there is one.</summary>
            internal byte[] Access(long adr, byte[] store, out FSharpOption<bool> hit)
            {
                // adr counts words and a is its first byte. With 2-byte words adr 5 covers bytes
                // 10 and 11; in a 12-byte memory adr 6 would need bytes 12 and 13, so it throws
                // ExceptionMiniC and Simulate ends the run with an error.
                long a = adr * bytesPerWord;
                if (adr < 0 || a + bytesPerWord > mem.Length)
                    throw new Types.ExceptionMiniC("memory address " + adr.ToString() + " out of range");
                var word = new byte[bytesPerWord];
                // Stays null when there are no cache lines, which the state reads as no cache
                // access.
                hit = null;
                // Each byte goes through the cache on its own, so every byte advances the LRU
                // clock and a word spanning two blocks can touch two lines; only the first byte's
                // hit or miss is reported.
                for (int k = 0; k < bytesPerWord; k++)
                {
                    int b = (int)a + k;
                    if (cache.Length == 0)
                    {
                        // Without a cache the store goes straight to memory, and the word read
                        // back is the one just stored.
                        if (store != null) mem[b] = store[k];
                        word[k] = mem[b];
                        continue;
                    }
                    bool h;
                    cacheBlock line = Line(b, out h);
                    if (k == 0)
                        hit = FSharpOption<bool>.Some(h);
                    if (store != null)
                    {
                        // Write-back: a store changes only the cached byte and marks the line
                        // dirty; Line copies the block to mem when the line is evicted.
                        line.data[b % pars.BlockSize] = store[k];
                        line.dirty = true;
                    }
                    word[k] = line.data[b % pars.BlockSize];
                }
                return word;
            }
        }

        /// <summary>
        /// Runs prog from pc 0 until the pc leaves the program, a jump to itself (j 0), an error
        /// (bad memory address, division by zero) or maxSteps steps.
        /// </summary>
        public static SimulationRun Simulate(Types.AbcParamsType pars, Types.AbacusInstr[] prog, int maxSteps)
        {
            var m = new Machine(pars);
            int n = prog.Length;
            // Per-instruction counters, indexed by pc.
            int[] executions = new int[n], stalls = new int[n], taken = new int[n];
            // The start state has pc 0, no instruction text and no memory access.
            var states = new List<AbacusState> { m.Snapshot(0, "", 0, null) };
            // Kept newest first because each step inserts at index 0; DataStalls looks only at the
            // first PipeRegWrite entries.
            var recent = new List<Tuple<int, bool>>(); // registers written by the last instructions, and whether by a load
            int pc = 0;
            bool error = false;
            int bits = 8 * m.bytesPerWord;
            // Word mask: 16-bit words give 0xFFFF. For 64 bits the shift would wrap, so all ones
            // is used instead.
            long mask = bits >= 64 ? -1L : (1L << bits) - 1;
            // states holds the start plus one entry per step, so at most maxSteps steps run; with
            // maxSteps 3 the loop runs while the count is 1, 2 or 3.
            while (pc >= 0 && pc < n && states.Count <= maxSteps)
            {
                Types.AbacusInstr instr = prog[pc];
                int next = pc + 1, memAccessPos = 0;
                FSharpOption<bool> cacheHit = null;
                // Counted before the instruction runs, so an instruction that fails still gets its
                // execution and its data stalls counted.
                executions[pc]++;
                Tuple<int[], int> rw = RegistersOf(instr);
                // Stalls come from this instruction's reads against the writers already in recent;
                // the instruction joins recent only after it runs.
                stalls[pc] += DataStalls(pars, rw.Item1, recent);
                try
                {
                    Func<int, long> S = r => Signed(m.regs[r]);
                    Func<int, long> U = r => Unsigned(m.regs[r]);
                    // Every Set replaces both rd, cut to the word by mask, and the overflow
                    // register, so compares and logic leave overflow at zero.
                    Action<int, long, long> Set = (rd, v, ovf) => { m.regs[rd] = ToBytes(v & mask, m.bytesPerWord); m.overflow = ToBytes(ovf, m.bytesPerWord); };
                    // Overflow is whatever lies above the word: with 8-bit words, 200 + 100 = 300
                    // stores 44 in rd and 1 in overflow.
                    Action<int, long> Arith = (rd, v) => Set(rd, v, v >> bits);
                    // The quotient goes to rd and the remainder to overflow, using C# truncating
                    // division: -7 / 2 gives -3 with remainder -1. A zero divisor, from a register
                    // or an immediate, throws and ends the run with an error.
                    Action<int, long, long, bool> Div = (rd, a, b, unsgn) =>
                    {
                        if (b == 0)
                            throw new Types.ExceptionMiniC("division by zero");
                        Set(rd, a / b, a % b);
                    };
                    switch (instr)
                    {
                        // Signed forms read registers with S and unsigned forms with U; immediate
                        // forms add item3 as a plain number.
                        case Types.AbacusInstr.AbcAdd x: Arith(x.item1, S(x.item2) + S(x.item3)); break;
                        case Types.AbacusInstr.AbcAddU x: Arith(x.item1, U(x.item2) + U(x.item3)); break;
                        case Types.AbacusInstr.AbcAddI x: Arith(x.item1, S(x.item2) + x.item3); break;
                        case Types.AbacusInstr.AbcAddIU x: Arith(x.item1, U(x.item2) + x.item3); break;
                        case Types.AbacusInstr.AbcSub x: Arith(x.item1, S(x.item2) - S(x.item3)); break;
                        case Types.AbacusInstr.AbcSubU x: Arith(x.item1, U(x.item2) - U(x.item3)); break;
                        case Types.AbacusInstr.AbcSubI x: Arith(x.item1, S(x.item2) - x.item3); break;
                        case Types.AbacusInstr.AbcSubIU x: Arith(x.item1, U(x.item2) - x.item3); break;
                        case Types.AbacusInstr.AbcMul x: Arith(x.item1, S(x.item2) * S(x.item3)); break;
                        case Types.AbacusInstr.AbcMulU x: Arith(x.item1, U(x.item2) * U(x.item3)); break;
                        case Types.AbacusInstr.AbcMulI x: Arith(x.item1, S(x.item2) * x.item3); break;
                        case Types.AbacusInstr.AbcMulIU x: Arith(x.item1, U(x.item2) * x.item3); break;
                        case Types.AbacusInstr.AbcDiv x: Div(x.item1, S(x.item2), S(x.item3), false); break;
                        case Types.AbacusInstr.AbcDivU x: Div(x.item1, U(x.item2), U(x.item3), true); break;
                        case Types.AbacusInstr.AbcDivI x: Div(x.item1, S(x.item2), x.item3, false); break;
                        case Types.AbacusInstr.AbcDivIU x: Div(x.item1, U(x.item2), x.item3, true); break;
                        // Compares store 1 or 0 in rd and clear overflow.
                        case Types.AbacusInstr.SetLessThan x: Set(x.item1, S(x.item2) < S(x.item3) ? 1 : 0, 0); break;
                        case Types.AbacusInstr.SetLessThanUnsigned x: Set(x.item1, U(x.item2) < U(x.item3) ? 1 : 0, 0); break;
                        case Types.AbacusInstr.SetLessEqualInstruction x: Set(x.item1, S(x.item2) <= S(x.item3) ? 1 : 0, 0); break;
                        case Types.AbacusInstr.SetLessEqualUnsignedInstruction x: Set(x.item1, U(x.item2) <= U(x.item3) ? 1 : 0, 0); break;
                        case Types.AbacusInstr.AbcSeq x: Set(x.item1, U(x.item2) == U(x.item3) ? 1 : 0, 0); break;
                        case Types.AbacusInstr.SetNotEqual x: Set(x.item1, U(x.item2) != U(x.item3) ? 1 : 0, 0); break;
                        case Types.AbacusInstr.AbcAnd x: Set(x.item1, U(x.item2) & U(x.item3), 0); break;
                        case Types.AbacusInstr.BitOr x: Set(x.item1, U(x.item2) | U(x.item3), 0); break;
                        case Types.AbacusInstr.AbcXor x: Set(x.item1, U(x.item2) ^ U(x.item3), 0); break;
                        // Neg is a bitwise not of the unsigned value, then masked to the word.
                        case Types.AbacusInstr.AbcNeg x: Set(x.item1, ~U(x.item2), 0); break;
                        case Types.AbacusInstr.AbcShift x:
                        {
                            // A non-negative count shifts the unsigned value left and a negative
                            // count shifts the signed value right, both capped at 63. With 8-bit
                            // words, 0x81 shifted by 1 gives 0x102, so rd gets 0x02 and overflow
                            // gets 1.
                            long s = S(x.item3);
                            long v = s >= 0 ? U(x.item2) << (int)Math.Min(s, 63) : S(x.item2) >> (int)Math.Min(-s, 63);
                            Set(x.item1, v, v >> bits);
                            break;
                        }
                        // Move writes the masked immediate and, unlike Set, leaves overflow
                        // unchanged.
                        case Types.AbacusInstr.AbcMove x: m.regs[x.item1] = ToBytes(x.item2 & mask, m.bytesPerWord); break;
                        // A copy, so rd and the overflow register never share one array.
                        case Types.AbacusInstr.OverflowInstr x: m.regs[x.item] = (byte[])m.overflow.Clone(); break;
                        // Load addresses are word addresses: the sum of two unsigned registers, or
                        // a register plus an immediate. memAccessPos records pc + 1 so that 0 can
                        // mean no access.
                        case Types.AbacusInstr.AbcLoad x: m.regs[x.item1] = m.Access(U(x.item2) + U(x.item3), null, out cacheHit); memAccessPos = pc + 1; break;
                        case Types.AbacusInstr.AbcLoadI x: m.regs[x.item1] = m.Access(U(x.item2) + x.item3, null, out cacheHit); memAccessPos = pc + 1; break;
                        case Types.AbacusInstr.AbcLdLink x: m.regs[x.item1] = m.Access(U(x.item2) + U(x.item3), null, out cacheHit); m.link = true; memAccessPos = pc + 1; break;
                        case Types.AbacusInstr.AbcStore x: m.Access(U(x.item2) + U(x.item3), m.regs[x.item1], out cacheHit); memAccessPos = pc + 1; break;
                        case Types.AbacusInstr.AbcStoreI x: m.Access(U(x.item2) + x.item3, m.regs[x.item1], out cacheHit); memAccessPos = pc + 1; break;
                        // A store-conditional stores only when link is set. It reads the value
                        // register before item1 is overwritten with 1 for success or 0 for
                        // failure, and it always clears link.
                        case Types.AbacusInstr.AbcStCond x:
                        {
                            bool ok = m.link;
                            if (ok)
                            {
                                m.Access(U(x.item2) + U(x.item3), m.regs[x.item1], out cacheHit);
                                memAccessPos = pc + 1;
                            }
                            m.link = false;
                            m.regs[x.item1] = ToBytes(ok ? 1 : 0, m.bytesPerWord);
                            break;
                        }
                        case Types.AbacusInstr.BranchIfZeroInstruction x:
                            // Branch offsets are relative to the branch itself: at pc 5 an offset
                            // of -3 goes to 2. An offset of 1 counts as taken but adds no branch
                            // stall, because next is still pc + 1.
                            if (U(x.item1) == 0) { next = pc + x.item2; taken[pc]++; }
                            break;
                        case Types.AbacusInstr.BranchIfNonZeroInstruction x:
                            if (U(x.item1) != 0) { next = pc + x.item2; taken[pc]++; }
                            break;
                        // j 0 sets next to pc, which ends the loop after this step is recorded.
                        case Types.AbacusInstr.JumpInstr x: next = pc + x.item; break;
                        // jmp takes its absolute target from a register; a value outside the
                        // program ends the loop at the next check.
                        case Types.AbacusInstr.JumpAbsInstr x: next = (int)U(x.item); break;
                    }
                }
                catch (Types.ExceptionMiniC)
                {
                    // No state is added for the failing instruction; the run ends here with error
                    // set.
                    error = true;
                    break;
                }
                // A change of flow costs the cycles from fetch to the stage that decides it:
                // PipeFetch 1 with PipeExecute 3 gives 2 stalls, and PipeDecode 2 with
                // BranchInDecode gives 1.
                if (next != pc + 1 && !pars.SingleCycle)
                    stalls[pc] += (pars.BranchInDecode ? pars.PipeDecode : pars.PipeExecute) - pars.PipeFetch;
                // Records the register written (-1 for none) and whether the step was a load;
                // ldlink counts as a load, store-conditional does not.
                recent.Insert(0, Tuple.Create(rw.Item2, instr.IsAbcLoad || instr.IsAbcLoadI || instr.IsAbcLdLink));
                states.Add(m.Snapshot(next, instr.ToString(), memAccessPos, cacheHit));
                // A self-jump stops the run only after its state has been added.
                if (next == pc)
                    break;
                pc = next;
            }
            // A run that used all maxSteps steps leaves maxSteps + 1 states and is marked as an
            // error here.
            if (states.Count > maxSteps)
                error = true;
            return new SimulationRun(states.ToArray(), error, executions, stalls, taken);
        }

        /// <summary>
        /// Stall cycles before an instruction reading the registers reads, after the instructions in
        /// recent (the last one first): a register is read in PipeDecode (PipeExecute with forwarding)
        /// and is there after PipeRegWrite (with forwarding: after PipeExecute, or PipeMemAcs for a load).
        /// </summary>
        internal static int DataStalls(Types.AbcParamsType pars, int[] reads, List<Tuple<int, bool>> recent)
        {
            // A single-cycle machine has no pipeline, so there is nothing to stall.
            if (pars.SingleCycle)
                return 0;
            int stall = 0;
            // d is the distance back, where 1 is the instruction just before; writers more than
            // PipeRegWrite instructions back have finished and are not checked.
            for (int d = 1; d <= recent.Count && d <= pars.PipeRegWrite; d++)
            {
                Tuple<int, bool> w = recent[d - 1];
                // Only writers of a register this instruction reads count, and -1 means no
                // register was written.
                if (w.Item1 < 0 || Array.IndexOf(reads, w.Item1) < 0)
                    continue;
                // With forwarding, PipeExecute 3 and PipeMemAcs 4: a load at d = 1 gives 4 - 3 + 1
                // - 1 = 1 stall, and an ALU result gives 0. Without forwarding, with PipeRegWrite
                // 5, PipeDecode 2 and no bypass: d = 1 gives 3 and d = 2 gives 2. Negative needs
                // end up as 0.
                int need = pars.Forwarding
                    ? (w.Item2 ? pars.PipeMemAcs : pars.PipeExecute) - pars.PipeExecute + 1 - d
                    : pars.PipeRegWrite - pars.PipeDecode + (pars.RegBypass ? 0 : 1) - d;
                // The largest need over all writers wins; distances count instructions in recent,
                // not the stall cycles already spent.
                stall = Math.Max(stall, need);
            }
            return stall;
        }

        /// <summary>
        /// A random program of len instructions whose classes (ALU, MEM, BRC, JMP) are drawn with
        /// the given weights; branch and jump targets stay inside the program.
        /// </summary>
        public static Types.AbacusInstr[] RandomAbacusProg<a>(Random rng, a aluP, a memP, a brcP, a jmpP, int len)
        {
            double pa = Convert.ToDouble(aluP), pm = Convert.ToDouble(memP), pb = Convert.ToDouble(brcP), pj = Convert.ToDouble(jmpP);
            double total = pa + pm + pb + pj;
            // If the weights sum to zero or less, every instruction is drawn as ALU, because x
            // then always falls below pa = 1.
            if (total <= 0) { pa = 1; total = 1; }
            var prog = new Types.AbacusInstr[len];
            // Registers are drawn from 0 to 7, the eight a Machine has.
            Func<int> R = () => rng.Next(8);
            Func<int[], int> Pick = xs => xs[rng.Next(xs.Length)];
            for (int i = 0; i < len; i++)
            {
                // x picks the class by cumulative ranges: weights 2, 1, 1, 0 give ALU for x below
                // 2, MEM below 3, BRC below 4, and JMP never.
                double x = rng.NextDouble() * total;
                // Branch offset toward a random target in 0 to len - 1, clamped to -64..63. At i =
                // 100 a target of 10 gives -90, which is clamped to -64, so the branch goes to 36
                // and stays inside the program.
                Func<int> Off = () => Math.Max(-64, Math.Min(63, rng.Next(len) - i));
                // Memory draws pick loadI or storeI with an offset of 0 to 127, which Simulate
                // checks only at run time. Jump draws get an unclamped offset to a random in-range
                // target, and an offset of 0 makes an instruction that jumps to itself.
                if (x < pa)
                {
                    // Ten ALU forms with equal chance. Immediates lie in -64 to 63 for addI, 0 to
                    // 255 for mov, and 0 to 127 for addIU.
                    int op = rng.Next(10);
                    switch (op)
                    {
                        case 0: prog[i] = Types.AbacusInstr.NewAbcAdd(R(), R(), R()); break;
                        case 1: prog[i] = Types.AbacusInstr.NewAbcAddI(R(), R(), rng.Next(-64, 64)); break;
                        case 2: prog[i] = Types.AbacusInstr.NewAbcSub(R(), R(), R()); break;
                        case 3: prog[i] = Types.AbacusInstr.NewAbcMul(R(), R(), R()); break;
                        case 4: prog[i] = Types.AbacusInstr.NewAbcSlt(R(), R(), R()); break;
                        case 5: prog[i] = Types.AbacusInstr.NewAbcAnd(R(), R(), R()); break;
                        case 6: prog[i] = Types.AbacusInstr.NewAbcOr(R(), R(), R()); break;
                        case 7: prog[i] = Types.AbacusInstr.NewAbcXor(R(), R(), R()); break;
                        case 8: prog[i] = Types.AbacusInstr.NewAbcMove(R(), rng.Next(0, 256)); break;
                        default: prog[i] = Types.AbacusInstr.NewAbcAddIU(R(), R(), rng.Next(0, 128)); break;
                    }
                }
                else if (x < pa + pm)
                    prog[i] = rng.Next(2) == 0 ? Types.AbacusInstr.NewAbcLoadI(R(), R(), rng.Next(0, 128)) : Types.AbacusInstr.NewAbcStoreI(R(), R(), rng.Next(0, 128));
                else if (x < pa + pm + pb)
                    prog[i] = rng.Next(2) == 0 ? Types.AbacusInstr.NewAbcBez(R(), Off()) : Types.AbacusInstr.NewAbcBnz(R(), Off());
                else
                    prog[i] = Types.AbacusInstr.NewAbcJ(rng.Next(len) - i);
            }
            // Holds exactly len instructions; len 0 gives an empty program, which Simulate ends at
            // once with only the start state.
            return prog;
        }
    }
}
