/*
 * Serializable F# function objects that wrap other functions: one reduces an int-pair array to a
 * single int through a stored mapping, one writes a single BDD as a DOT graph to a TextWriter, and
 * the rest re-wrap curried int actions or let a TextWriter action take a StreamWriter. Each object
 * holds what it wraps in a public field set by its constructor.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
namespace Cyvenia.TeachingTools
{
    public static partial class InterconnectNetworks
    {
        [Serializable]
        internal sealed class PairArrayReducer : FSharpFunc<System.Tuple<int, int>[], int>
        {
            public FSharpFunc<System.Tuple<int, int>[], int[]> func1;

            internal PairArrayReducer(FSharpFunc<System.Tuple<int, int>[], int[]> func1)
            {
                this.func1 = func1;
            }

            public override int Invoke(System.Tuple<int, int>[] x)
            {
                // The stored function first maps the pair array to an int array, and
                // ArrayMaxOrDefault then reduces that array to the returned value.
                return ArrayMaxOrDefault(func1.Invoke(x));
            }
        }

        [Serializable]
        internal sealed class BddDotWriter : FSharpFunc<TextWriter, Unit>
        {
            public int bddAdr;

            internal BddDotWriter(int bddAdr)
            {
                this.bddAdr = bddAdr;
            }

            public override Unit Invoke(TextWriter outStr)
            {
                // The single address goes into a one-element F# list because the writer takes a
                // list of BDDs.
                Cyvenia.Analysis.BDD.WriteBddList2DotFile(false, false,
                FSharpList<int>.Cons(bddAdr, FSharpList<int>.Empty),
                outStr);
                // F# represents unit as null in .NET, so returning null ends the call.
                return null;
            }
        }

        [Serializable]
        internal sealed class CurriedIntAction : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<int, Unit>> curriedAction;

            internal CurriedIntAction(FSharpFunc<int, FSharpFunc<int, Unit>> curriedAction)
            {
                this.curriedAction = curriedAction;
            }

            public override FSharpFunc<int, Unit> Invoke(int arg10)
            { var a = curriedAction.Invoke(arg10); return new IntActionAdapter(a); }
        }

        [Serializable]
        internal sealed class IntActionAdapter : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> innerAction;

            internal IntActionAdapter(FSharpFunc<int, Unit> innerAction)
            {
                this.innerAction = innerAction;
            }

            public override Unit Invoke(int arg20)
            { return innerAction.Invoke(arg20); }
        }

        [Serializable]
        internal sealed class StreamWriterAdapter2 : FSharpFunc<StreamWriter, Unit>
        {
            public FSharpFunc<TextWriter, Unit> textWriterAction;

            internal StreamWriterAdapter2(FSharpFunc<TextWriter, Unit> textWriterAction)
            {
                this.textWriterAction = textWriterAction;
            }

            public override Unit Invoke(StreamWriter arg10)
            {
                // A StreamWriter is a TextWriter, so the argument passes unchanged.
                return textWriterAction.Invoke(arg10);
            }
        }
    }
}
