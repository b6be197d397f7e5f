/*
 * Builds four sample values once in the static constructor: a placeholder name, an atom
 * specification, a one-equation fixpoint specification and an empty cube of atoms. The last three
 * are built over placeholders from ModelCheckingExplicit. Counter has no initializer, so it starts
 * at zero.
 */
using System;
using System.Diagnostics;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;
using static Cyvenia.Core.Names;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;

namespace App.Configuration
{
    internal static class ExampleConstants
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly SpecExpr FixpointSpec;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly QName PlaceholderName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly SpecExpr AtomSpec;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Cyvenia.TeachingTools.ModelCheckingExplicit.cubeOfAtoms EmptyCube;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;

        static ExampleConstants()
        {
            // Wraps the name that Names.InsertName returns for "_x" as a basic qualified name. The
            // other three values do not use it; they take their placeholders from
            // ModelCheckingExplicit.
            PlaceholderName = QName.NewBasicName(Names.InsertName("_x"));
            // Wraps a Boolean variable, named by ModelCheckingExplicit.PlaceholderVar, as an
            // atomic specification, so it stands for a variable rather than a constant.
            AtomSpec = SpecExpr.NewAtom(BoolExpr.NewBoolVar(Cyvenia.TeachingTools.ModelCheckingExplicit.PlaceholderVar));
            // Builds a fixpoint system with exactly one equation, since the list is a single cons
            // onto Empty. The equation is Nu PlaceholderVar = EX PlaceholderAtom, and the body of
            // the system is PlaceholderAtom itself.
            FixpointSpec = SpecExpr.NewFixEqus(new Tuple<FSharpList<Tuple<FixSign, QName, SpecExpr>>, SpecExpr>(FSharpList<Tuple<FixSign, QName, SpecExpr>>.Cons(new Tuple<FixSign, QName, SpecExpr>(FixSign.Nu, Cyvenia.TeachingTools.ModelCheckingExplicit.PlaceholderVar, SpecExpr.NewEX(Cyvenia.TeachingTools.ModelCheckingExplicit.PlaceholderAtom)), FSharpList<Tuple<FixSign, QName, SpecExpr>>.Empty), Cyvenia.TeachingTools.ModelCheckingExplicit.PlaceholderAtom));
            // Builds all eight sets of the cubeOfAtoms constructor from empty lists, so the cube
            // starts with no atoms in any component.
            EmptyCube = new Cyvenia.TeachingTools.ModelCheckingExplicit.cubeOfAtoms(new FSharpSet<SpecExpr>(
                FSharpList<SpecExpr>.Empty), new FSharpSet<SpecExpr>(
                FSharpList<SpecExpr>.Empty), new FSharpSet<SpecExpr>(
                FSharpList<SpecExpr>.Empty), new FSharpSet<SpecExpr>(
                FSharpList<SpecExpr>.Empty), new FSharpSet<SpecExpr>(
                FSharpList<SpecExpr>.Empty), new FSharpSet<SpecExpr>(
                FSharpList<SpecExpr>.Empty), new FSharpSet<SpecExpr>(
                FSharpList<SpecExpr>.Empty), new FSharpSet<SpecExpr>(
                FSharpList<SpecExpr>.Empty));
        }
    }
}
