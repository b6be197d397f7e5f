/*
 * Holds mutable static state that is visible across the assembly and shared by all its code.
 */
namespace App.Configuration;

internal static class SharedConfig
{
    internal static Cyvenia.MiniC.Types.AbcParamsType AbcParams = new Cyvenia.MiniC.Types.AbcParamsType(16, 4, 2, 16, 96, 1, 2, 3, 4, 5, true, false, false, false);
    /// <summary>
    /// Starts at zero and is not readonly, so any code in the assembly can change it.
    /// </summary>
    internal static int Counter = 0;
}
