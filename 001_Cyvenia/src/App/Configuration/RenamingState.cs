/*
 * Holds shared mutable state as static F# reference cells: a list of name and declaration pairs,
 * an abbreviation table, three lists of name pairs, and an integer counter. The static constructor
 * seeds each cell before first use, so callers see empty values rather than null.
 */
using System;
using System.Numerics;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp;
using QName = Cyvenia.Core.Names.QName;
using Decl = Cyvenia.Core.Declarations.Decl;
using AbbrevTable = Cyvenia.Core.Abbreviations.AbbrevTable;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

namespace App.Configuration
{
    internal static class RenamingState
    {
        /// <summary>
        /// Readonly fixes only which cell each field holds; callers replace the contents of the
        /// cell itself.
        /// </summary>
        internal static readonly FSharpRef<FSharpList<Tuple<QName, Decl>>> DeclarationPairs;

        internal static readonly FSharpRef<AbbrevTable> Abbreviations;

        internal static readonly FSharpRef<FSharpList<Tuple<QName, QName>>> PendingRenames;

        internal static readonly FSharpRef<FSharpList<Tuple<QName, QName>>> ResolvedRenames;

        internal static readonly FSharpRef<FSharpList<Tuple<QName, QName>>> ImportRenames;

        /// <summary>
        /// Not set in the static constructor, so it starts at zero.
        /// </summary>
        internal static int FreshCounter;

        static RenamingState()
        {
            DeclarationPairs = new FSharpRef<FSharpList<Tuple<QName, Decl>>>(FSharpList<Tuple<QName, Decl>>.Empty);
            // Placeholder table with an empty list and an empty dictionary.
            Abbreviations = new FSharpRef<AbbrevTable>(new AbbrevTable("__null", 0, new List<QName>(), new Dictionary<BoolExpr, QName>()));
            PendingRenames = new FSharpRef<FSharpList<Tuple<QName, QName>>>(FSharpList<Tuple<QName, QName>>.Empty);
            ResolvedRenames = new FSharpRef<FSharpList<Tuple<QName, QName>>>(FSharpList<Tuple<QName, QName>>.Empty);
            ImportRenames = new FSharpRef<FSharpList<Tuple<QName, QName>>>(FSharpList<Tuple<QName, QName>>.Empty);
        }
    }
}

#pragma warning restore 1591
