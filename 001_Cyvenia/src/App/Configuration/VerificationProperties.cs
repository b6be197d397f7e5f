/*
 * Holds shared verification hooks in static fields: three F# reporter functions taking a string,
 * and one type-consistency property, all assigned once by the static constructor before first use.
 */
#pragma warning disable 8981

using System.Diagnostics;
using Cyvenia.Transform.Properties;
using static Cyvenia.Transform.Utils;
using Microsoft.FSharp.Core;

namespace App.Configuration
{
    internal static class VerificationProperties
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<string, Unit> TypeReporter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<string, Unit> SignalReporter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpFunc<string, Unit> DiagnosticReporter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly SystemPartProperty TypeConsistencyProperty;

        /// <summary>
        /// Unlike the other fields, this counter is not readonly, so code elsewhere in the assembly
        /// can change it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int CallCount;

        static VerificationProperties()
        {
            TypeReporter = ReportingUtils.ReportType;
            SignalReporter = DiagnosticUtils.ReportSignal;
            DiagnosticReporter = ValidationUtils.ReportDiagnostic;
            // Pairs a readable description with its check; one instance is shared by every reader.
            TypeConsistencyProperty = new SystemPartProperty("variables are type consistent", PropertyDefinitions.TypeConsistencyCheck);
        }
    }
}
