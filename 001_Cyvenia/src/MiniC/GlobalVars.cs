// GlobalVars: the register conventions of the Abacus code generator, which CodeGenAbacus opens.
// Registers 0 and 7 are the scratch registers of the generated code (addresses, spilled operands),
// so variables get the registers AVR() = 1 to LVR() = 6.
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class GlobalVars
    {
        /// <summary>The first register available for variables.</summary>
        public static int AVR() => 1;

        /// <summary>The last register available for variables.</summary>
        public static int LVR() => 6;
    }

    /// <summary>
    /// An F# function value made from a C# delegate, as CodeGenAbacus writes its lambda abstractions.
    /// </summary>
    [System.Serializable]
    public sealed class Lambda<A, B> : FSharpFunc<A, B>
    {
        internal readonly System.Func<A, B> f;

        public Lambda(System.Func<A, B> f)
        {
            this.f = f;
        }

        public override B Invoke(A x) => f(x);
    }
}
