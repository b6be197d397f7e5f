/*
 * Wraps a curried F# function of two strings returning unit, so that applying the first string
 * hands back a BoundSecondArgument around the inner function's partial result.
 */
using System;
using Microsoft.FSharp.Reflection;

namespace Cyvenia.TeachingTools;

public static partial class Grammars
{
    /// <summary>
    /// Subclasses FSharpFunc so an instance can stand wherever F# expects a curried string -&gt;
    /// string -&gt; unit function.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PartialApplication : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Inner;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PartialApplication(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> inner)
        {
            this.Inner = inner;
        }

        public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string arg10)
        {
            // Partially applies Inner to the first string, giving the function that still awaits
            // the second.
            global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> tailCall = Inner.Invoke(arg10);
            // That partial result is wrapped, so the second application goes through
            // BoundSecondArgument.
            return new BoundSecondArgument(tailCall);
        }
    }
}
