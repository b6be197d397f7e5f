// What App/Configuration/VerificationProperties.cs reads: the properties of system parts
// (namespace Cyvenia.Transform.Properties) and Utils' reporting hooks.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using TypedVar = System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Types.QType>;

namespace Cyvenia.Transform.Properties
{
  /// <summary>
  /// A property of a part of a system: its description and the check of the typed variables
  /// that the part uses.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class SystemPartProperty
  {
    internal string _Description;
    internal FSharpFunc<FSharpSet<TypedVar>, bool> _Check;

    public SystemPartProperty(string Description, FSharpFunc<FSharpSet<TypedVar>, bool> Check)
    {
      _Description = Description;
      _Check = Check;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)] public string Description => _Description;
    [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpFunc<FSharpSet<TypedVar>, bool> Check => _Check;
  }

  public static class PropertyDefinitions
  {
    /// <summary>True if no variable is used with two different types.</summary>
    public static readonly FSharpFunc<FSharpSet<TypedVar>, bool> TypeConsistencyCheck =
      FSharpFunc<FSharpSet<TypedVar>, bool>.FromConverter(vars =>
      {
        Dictionary<Cyvenia.Core.Names.QName, Cyvenia.Core.Types.QType> seen = new Dictionary<Cyvenia.Core.Names.QName, Cyvenia.Core.Types.QType>(HashIdentity.Structural<Cyvenia.Core.Names.QName>());
        foreach (TypedVar v in vars)
        {
          if (seen.TryGetValue(v.Item1, out Cyvenia.Core.Types.QType ty) && !ty.Equals(v.Item2)) return false;
          seen[v.Item1] = v.Item2;
        }
        return true;
      });
  }
}

namespace Cyvenia.Transform
{
  public static partial class Utils
  {
    /// <summary>Reports to the standard error, one line per message with its kind in front.</summary>
    internal static FSharpFunc<string, Unit> Reporter(string kind) =>
      FSharpFunc<string, Unit>.FromConverter(msg => { Console.Error.WriteLine(kind + ": " + msg); return null; });

    public static class ReportingUtils
    {
      public static readonly FSharpFunc<string, Unit> ReportType = Reporter("type");
    }

    public static class DiagnosticUtils
    {
      public static readonly FSharpFunc<string, Unit> ReportSignal = Reporter("signal");
    }

    public static class ValidationUtils
    {
      public static readonly FSharpFunc<string, Unit> ReportDiagnostic = Reporter("diagnostic");
    }
  }
}
