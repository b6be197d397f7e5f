/*
 * Lets a code generator feed curried F# function values one argument at a time, and holds the
 * captured state of a string predicate. Each curried wrapper keeps an inner FSharpFunc. Its Invoke
 * applies that function to the one argument it gets and wraps the partial result in the next
 * wrapper of its chain; the last wrapper just forwards the final argument. Three chains end in
 * Unit, three take two strings and return a string, and four take an int and two strings and
 * return a string. A pair of type functions fixes both generic arguments of FormatSlotBuffer, one
 * per step. BufferFilter carries the flags, maps, reference cells and stream arrays its predicate
 * works over.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC;

public static partial class CodeGenSCAD
{
    internal sealed partial class CurriedStringAction4 : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        /// <summary>
        /// Takes the first of two strings and applies Inner to it. The one-string action that comes
        /// back is wrapped in StringProcessor, which, by its return type, is the function that
        /// later receives the second string.
        /// </summary>
        public override FSharpFunc<string, Unit> Invoke(string first)
        {
            FSharpFunc<string, Unit> next = Inner.Invoke(first);
            // Returns a fresh wrapper on each call. Applying the same first string twice therefore
            // yields two independent StringProcessor objects, each around its own partial result.
            return new CodeGenSCAD.StringProcessor(next);
        }
    }

    /// <summary>
    /// Second link of the four-argument Unit chain. It receives the int that follows the one
    /// consumed by CurriedIntIntStringAction2, then hands the two-string remainder to
    /// CurriedStringAction4.
    /// </summary>
    [Serializable]
    internal sealed class CurriedIntStringAction3 : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
    {
        public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> InnerFunction;

        /// <summary>
        /// The constructor does not check its argument; a null function only fails later, when
        /// Invoke dereferences it.
        /// </summary>
        internal CurriedIntStringAction3(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int value)
        {
            FSharpFunc<string, FSharpFunc<string, Unit>> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.CurriedStringAction4(next);
        }
    }

    /// <summary>
    /// Head of a chain for a Unit-returning function of int, int, string, string. For a function f,
    /// Invoke(1) yields CurriedIntStringAction3 over f 1. Invoke(2) on that yields
    /// CurriedStringAction4 over f 1 2. Then "a" gives StringProcessor over f 1 2 "a", and "b"
    /// finally reaches the action itself.
    /// </summary>
    [Serializable]
    internal sealed class CurriedIntIntStringAction2 : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
    {
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> InnerFunction;

        internal CurriedIntIntStringAction2(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        /// <summary>
        /// Consumes only the first int. Both ints must be supplied, in order, before any string can
        /// be passed.
        /// </summary>
        public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(int value)
        {
            FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.CurriedIntStringAction3(next);
        }
    }

    /// <summary>
    /// Terminal link for the two-int Unit chain. It holds the function already applied to the first
    /// int and returns whatever Unit that function returns for the second.
    /// </summary>
    [Serializable]
    internal sealed class IntAction3 : FSharpFunc<int, Unit>
    {
        public FSharpFunc<int, Unit> InnerFunction;

        internal IntAction3(FSharpFunc<int, Unit> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override Unit Invoke(int value)
        {
            return InnerFunction.Invoke(value);
        }
    }

    /// <summary>
    /// Head of a Unit chain over two ints. Invoke(4) applies the inner function to 4 and returns an
    /// IntAction3 that waits for the second int.
    /// </summary>
    [Serializable]
    internal sealed class CurriedIntAction2 : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
        public FSharpFunc<int, FSharpFunc<int, Unit>> InnerFunction;

        internal CurriedIntAction2(FSharpFunc<int, FSharpFunc<int, Unit>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<int, Unit> Invoke(int value)
        {
            FSharpFunc<int, Unit> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.IntAction3(next);
        }
    }

    /// <summary>
    /// Terminal link for the two-string Unit chain: forwards the second string to the function
    /// already applied to the first.
    /// </summary>
    [Serializable]
    internal sealed class StringAction3 : FSharpFunc<string, Unit>
    {
        public FSharpFunc<string, Unit> InnerFunction;

        internal StringAction3(FSharpFunc<string, Unit> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override Unit Invoke(string value)
        {
            return InnerFunction.Invoke(value);
        }
    }

    /// <summary>
    /// Head of a Unit chain over two strings. The first string is bound here, and the returned
    /// StringAction3 takes the second.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringAction2 : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunction;

        internal CurriedStringAction2(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, Unit> Invoke(string value)
        {
            FSharpFunc<string, Unit> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.StringAction3(next);
        }
    }

    /// <summary>
    /// Type-level entry point with two stages. Specializing it at TFirst gives a
    /// GenericSpecializer&lt;TFirst&gt;, and specializing that at TSecond gives a renderer function
    /// value for FormatSlotBuffer&lt;TFirst, TSecond&gt;.
    /// </summary>
    [Serializable]
    internal sealed class GenericSpecializerRoot : FSharpTypeFunc
    {
        internal GenericSpecializerRoot()
        {
        }

        /// <summary>
        /// Passes itself to each GenericSpecializer it creates, so the root reference travels down
        /// the chain together with the first type argument.
        /// </summary>
        public override object Specialize<TFirst>()
        {
            return new CodeGenSCAD.GenericSpecializer<TFirst>(this);
        }

        /// <summary>
        /// One shared instance is enough, because the root has no fields and every specialization
        /// creates new objects.
        /// </summary>
        internal static readonly CodeGenSCAD.GenericSpecializerRoot Instance = new CodeGenSCAD.GenericSpecializerRoot();
    }

    /// <summary>
    /// Second stage of the type-level chain. TFirst is fixed by its class type parameter, so only
    /// TSecond remains to be chosen.
    /// </summary>
    [Serializable]
    internal sealed class GenericSpecializer<TFirst> : FSharpTypeFunc
    {
        public CodeGenSCAD.GenericSpecializerRoot Root;

        internal GenericSpecializer(CodeGenSCAD.GenericSpecializerRoot root)
        {
            Root = root;
        }

        /// <summary>
        /// Builds the value-level function from both type arguments. For example, specializing the
        /// root at int and then at string yields a PairSequenceRenderer&lt;int, string&gt;.
        /// </summary>
        public override object Specialize<TSecond>()
        {
            return new CodeGenSCAD.PairSequenceRenderer<TFirst, TSecond>(Root, this);
        }
    }

    /// <summary>
    /// Function value that turns a sequence of option pairs into a string. It can only be obtained
    /// after both type arguments are chosen through the root and then GenericSpecializer.
    /// </summary>
    [Serializable]
    internal sealed class PairSequenceRenderer<TFirst, TSecond> : FSharpFunc<IEnumerable<Tuple<FSharpOption<TFirst>, FSharpOption<TSecond>>>, string>
    {
        public CodeGenSCAD.GenericSpecializerRoot Root;
        public CodeGenSCAD.GenericSpecializer<TFirst> Specializer;

        /// <summary>
        /// Keeps both stages of the type-level chain that produced this renderer.
        /// </summary>
        internal PairSequenceRenderer(CodeGenSCAD.GenericSpecializerRoot root, CodeGenSCAD.GenericSpecializer<TFirst> specializer)
        {
            Root = root;
            Specializer = specializer;
        }

        /// <summary>
        /// This passes the sequence to FormatSlotBuffer using the same two type arguments the chain was
        /// specialized with.
        /// </summary>
        public override string Invoke(IEnumerable<Tuple<FSharpOption<TFirst>, FSharpOption<TSecond>>> buf)
        {
            return CodeGenSCAD.FormatSlotBuffer<TFirst, TSecond>(buf);
        }
    }

    /// <summary>
    /// Terminal link of the LsuAdrPrinter chain. It forwards the second string to the function
    /// already applied to the first and returns its string.
    /// </summary>
    [Serializable]
    internal sealed class StringStep2A : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> InnerFunction;

        internal StringStep2A(FSharpFunc<string, string> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override string Invoke(string value)
        {
            return InnerFunction.Invoke(value);
        }
    }

    /// <summary>
    /// Head of a two-string chain that returns a string. Invoke("x") applies the inner function to
    /// "x" and wraps the result in StringStep2A. Calling that with "y" returns the inner function's
    /// result for "x" and "y".
    /// </summary>
    [Serializable]
    internal sealed class LsuAdrPrinter : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;

        internal LsuAdrPrinter(FSharpFunc<string, FSharpFunc<string, string>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.StringStep2A(next);
        }
    }

    [Serializable]
    internal sealed class StringStep2B : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> InnerFunction;

        internal StringStep2B(FSharpFunc<string, string> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override string Invoke(string value)
        {
            return InnerFunction.Invoke(value);
        }
    }

    /// <summary>
    /// Same two-string shape as LsuAdrPrinter, but it ends in StringStep2B. The inner function
    /// alone decides which string comes out.
    /// </summary>
    [Serializable]
    internal sealed class LsuValPrinter : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;

        internal LsuValPrinter(FSharpFunc<string, FSharpFunc<string, string>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.StringStep2B(next);
        }
    }

    [Serializable]
    internal sealed class StringStep2C : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> InnerFunction;

        internal StringStep2C(FSharpFunc<string, string> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override string Invoke(string value)
        {
            return InnerFunction.Invoke(value);
        }
    }

    /// <summary>
    /// Same two-string shape again, ending in StringStep2C.
    /// </summary>
    [Serializable]
    internal sealed class LsuOutPrinter : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;

        internal LsuOutPrinter(FSharpFunc<string, FSharpFunc<string, string>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.StringStep2C(next);
        }
    }

    [Serializable]
    internal sealed class StringStep3A : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> InnerFunction;

        internal StringStep3A(FSharpFunc<string, string> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override string Invoke(string value)
        {
            return InnerFunction.Invoke(value);
        }
    }

    /// <summary>
    /// Middle link of the PuInLPrinter chain. It binds the first string and returns StringStep3A,
    /// which takes the second.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringStep2A : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;

        internal CurriedStringStep2A(FSharpFunc<string, FSharpFunc<string, string>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.StringStep3A(next);
        }
    }

    /// <summary>
    /// Head of a chain for a string-returning function of int, string, string. For a function f,
    /// Invoke(3) gives CurriedStringStep2A over f 3. Passing "a" to that gives StringStep3A over f
    /// 3 "a". Passing "b" then returns f's string for 3, "a" and "b".
    /// </summary>
    [Serializable]
    internal sealed class PuInLPrinter : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>
    {
        public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> InnerFunction;

        internal PuInLPrinter(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(int value)
        {
            FSharpFunc<string, FSharpFunc<string, string>> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.CurriedStringStep2A(next);
        }
    }

    [Serializable]
    internal sealed class StringStep3B : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> InnerFunction;

        internal StringStep3B(FSharpFunc<string, string> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override string Invoke(string value)
        {
            return InnerFunction.Invoke(value);
        }
    }

    /// <summary>
    /// Middle link of the PuInRPrinter chain. It binds the first string and returns StringStep3B
    /// for the second.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringStep2B : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;

        internal CurriedStringStep2B(FSharpFunc<string, FSharpFunc<string, string>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.StringStep3B(next);
        }
    }

    /// <summary>
    /// Int-then-two-strings chain, built the same way as PuInLPrinter but through
    /// CurriedStringStep2B and StringStep3B. The result depends only on the wrapped function.
    /// </summary>
    [Serializable]
    internal sealed class PuInRPrinter : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>
    {
        public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> InnerFunction;

        internal PuInRPrinter(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(int value)
        {
            FSharpFunc<string, FSharpFunc<string, string>> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.CurriedStringStep2B(next);
        }
    }

    [Serializable]
    internal sealed class StringStep3C : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> InnerFunction;

        internal StringStep3C(FSharpFunc<string, string> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override string Invoke(string value)
        {
            return InnerFunction.Invoke(value);
        }
    }

    /// <summary>
    /// Middle link of the PuOutLPrinter chain, ending in StringStep3C.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringStep2C : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;

        internal CurriedStringStep2C(FSharpFunc<string, FSharpFunc<string, string>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.StringStep3C(next);
        }
    }

    /// <summary>
    /// Int-then-two-strings chain through CurriedStringStep2C and StringStep3C. Like the other
    /// printer heads, it does nothing of its own beyond applying the inner function to the int.
    /// </summary>
    [Serializable]
    internal sealed class PuOutLPrinter : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>
    {
        public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> InnerFunction;

        internal PuOutLPrinter(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(int value)
        {
            FSharpFunc<string, FSharpFunc<string, string>> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.CurriedStringStep2C(next);
        }
    }

    [Serializable]
    internal sealed class StringStep3D : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> InnerFunction;

        internal StringStep3D(FSharpFunc<string, string> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override string Invoke(string value)
        {
            return InnerFunction.Invoke(value);
        }
    }

    /// <summary>
    /// Middle link of the PuOutRPrinter chain, ending in StringStep3D.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringStep2D : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> InnerFunction;

        internal CurriedStringStep2D(FSharpFunc<string, FSharpFunc<string, string>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.StringStep3D(next);
        }
    }

    /// <summary>
    /// Int-then-two-strings chain through CurriedStringStep2D and StringStep3D. The wrappers add no
    /// formatting; the wrapped function produces the whole string.
    /// </summary>
    [Serializable]
    internal sealed class PuOutRPrinter : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>>
    {
        public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> InnerFunction;

        internal PuOutRPrinter(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction)
        {
            InnerFunction = innerFunction;
        }

        public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(int value)
        {
            FSharpFunc<string, FSharpFunc<string, string>> next = InnerFunction.Invoke(value);
            return new CodeGenSCAD.CurriedStringStep2D(next);
        }
    }

    [Serializable]
    internal sealed partial class BufferFilter : FSharpFunc<string, bool>
    {
        /// <summary>
        /// Captured as a value, so a later change to a caller's variable is not seen by this
        /// predicate.
        /// </summary>
        public bool beQuiet;
        public bool constMode;
        public FSharpMap<string, int> varMap;
        /// <summary>
        /// Held by reference, so any change made to this network object through another holder is
        /// seen here too.
        /// </summary>
        public DataflowProcessNetworks.DataflowProcessNetwork DataflowNetwork;
        /// <summary>
        /// The FSharpRef fields are mutable reference cells. Assigning new contents to one changes
        /// it for every holder of that same cell, and that is how results can leave the predicate.
        /// </summary>
        public FSharpRef<FSharpList<MoveCode.MoveEdge>> moveProg;
        public FSharpRef<MoveCode.ProcessorState<string>> ProcessorState;
        public FSharpRef<FSharpMap<string, MoveCode.MoveEdge>> buf2moveCode;
        public FSharpRef<FSharpMap<string, int>> buf2const;
        /// <summary>
        /// Arrays are references too, so replacing an element here changes the array for every
        /// holder. The code does not tie these four arrays to each other's length.
        /// </summary>
        public FSharpList<string>[] streamInL;
        public FSharpList<string>[] streamInR;
        public FSharpList<string>[] streamOutL;
        public FSharpList<string>[] streamOutR;
        /// <summary>
        /// A reference cell around a list. An updated list is published by replacing the cell's
        /// contents, since the list itself cannot be mutated.
        /// </summary>
        public FSharpRef<FSharpList<string>> streamLdAdr;
        public FSharpRef<FSharpList<string>> streamLdVal;
        public FSharpRef<FSharpList<string>> streamLdOut;
    }
}
