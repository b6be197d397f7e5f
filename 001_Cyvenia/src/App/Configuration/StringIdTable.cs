/*
 * Static state shared across the program: an integer-keyed and a string-keyed dictionary plus a
 * set of counters, all starting at zero.
 */
using System.CodeDom.Compiler;
using App.Configuration;
using Microsoft.Z3;

namespace App.Configuration{
static class StringIdTable{
internal static int IdCounter = 0;
/// <summary>
/// Readonly fixes only the reference, so entries can still be added or removed.
/// </summary>
internal static readonly System.Collections.Generic.Dictionary<int,string> StringsById =
 new System.Collections.Generic.Dictionary<int,string>();
internal static readonly System.Collections.Generic.Dictionary<string,int> IdsByString =
 new System.Collections.Generic.Dictionary<string,int>();
internal static int LabelCounter = 0;
internal static int AssertCounter = 0;
internal static int AssumeCounter = 0;
internal static int AuxNameCounter = 0;
internal static int Tally5 = 0;
internal static int Tally6 = 0;
internal static int Tally7 = 0;
internal static int Tally8 = 0;
internal static int Tally9 = 0;
/// <summary>
/// Lacks an initializer, yet as a static int it still starts at zero.
/// </summary>
internal static int Tally10;
}
}
