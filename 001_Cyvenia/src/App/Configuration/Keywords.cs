/*
 * Pairs every Quartz keyword word with its parser token in one list, and derives Keywords2 from
 * that list by taking the first item of each pair. To add a keyword, you add one pair here, and
 * Keywords2 follows without further change. Both are static readonly initializers in the same
 * file, so C# runs them in textual order during type initialization. Keywords2 must therefore stay
 * below KeywordTokens: placed above it, Keywords2 would map over a list that has not been set yet.
 */
namespace App.Configuration;
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Cyvenia.Quartz;

/// <summary>
/// The keywords of Quartz: one list, read by the Quartz lexer (word to token) and by the teaching tools'
/// highlighter (Keywords2, the words alone). Operators and brackets are not words and stand in the lexer.
/// </summary>
internal static partial class Keywords {
  /// <summary>
  /// ListModule.OfArray keeps the array order, and Keywords2 repeats it. Words are distinct
  /// case-sensitive strings. For example, "A" and "E" map to the path tokens FORALLPATH and
  /// EXISTSPATH, while "AX" and "EX" have tokens of their own. The P-prefixed temporal words map to
  /// tokens whose names start with P (such as "PG" to PALWAYS), and the unprefixed ones map to F
  /// tokens (such as "G" to FALWAYS). "always" maps to a third token, LPALWAYS, and "immediate"
  /// maps to IMMED.
  /// </summary>
  internal static readonly FSharpList<Tuple<string, Parser.token>> KeywordTokens = ListModule.OfArray(new Tuple<string, Parser.token>[] {
    Tuple.Create("fixpoints", Parser.token.FIXPOINTS), Tuple.Create("mu", Parser.token.MU), Tuple.Create("nu", Parser.token.NU),
    Tuple.Create("AX", Parser.token.AX), Tuple.Create("EX", Parser.token.EX), Tuple.Create("AY", Parser.token.AY), Tuple.Create("EY", Parser.token.EY),
    Tuple.Create("E", Parser.token.EXISTSPATH), Tuple.Create("A", Parser.token.FORALLPATH),
    Tuple.Create("PWU", Parser.token.PWEAKUNTIL), Tuple.Create("PWB", Parser.token.PWEAKBEFORE), Tuple.Create("PWW", Parser.token.PWEAKWHEN),
    Tuple.Create("PSU", Parser.token.PSTRONGUNTIL), Tuple.Create("PSB", Parser.token.PSTRONGBEFORE), Tuple.Create("PSW", Parser.token.PSTRONGWHEN),
    Tuple.Create("PSX", Parser.token.PSTRONGNEXT), Tuple.Create("PWX", Parser.token.PWEAKNEXT), Tuple.Create("PG", Parser.token.PALWAYS), Tuple.Create("PF", Parser.token.PEVENTUAL),
    Tuple.Create("WU", Parser.token.FWEAKUNTIL), Tuple.Create("WB", Parser.token.FWEAKBEFORE), Tuple.Create("WW", Parser.token.FWEAKWHEN),
    Tuple.Create("SU", Parser.token.FSTRONGUNTIL), Tuple.Create("SB", Parser.token.FSTRONGBEFORE), Tuple.Create("SW", Parser.token.FSTRONGWHEN),
    Tuple.Create("X", Parser.token.FNEXT), Tuple.Create("G", Parser.token.FALWAYS), Tuple.Create("F", Parser.token.FEVENTUAL),
    Tuple.Create("sin", Parser.token.SIN), Tuple.Create("cos", Parser.token.COS), Tuple.Create("exp", Parser.token.EXP), Tuple.Create("log", Parser.token.LOG),
    Tuple.Create("sizeof", Parser.token.SIZEOF), Tuple.Create("reverse", Parser.token.REVERSE),
    Tuple.Create("abs", Parser.token.ABS), Tuple.Create("sat", Parser.token.SAT), Tuple.Create("drv", Parser.token.DRV),
    Tuple.Create("forall", Parser.token.FORALL), Tuple.Create("exists", Parser.token.EXISTS), Tuple.Create("any", Parser.token.ANY), Tuple.Create("sum", Parser.token.SUM),
    Tuple.Create("arr2bv", Parser.token.ARR2BV), Tuple.Create("tup2bv", Parser.token.TUP2BV), Tuple.Create("nat2bv", Parser.token.NAT2BV), Tuple.Create("int2bv", Parser.token.INT2BV),
    Tuple.Create("bv2nat", Parser.token.BV2NAT), Tuple.Create("bv2int", Parser.token.BV2INT), Tuple.Create("nat2int", Parser.token.NAT2INT),
    Tuple.Create("nat2real", Parser.token.NAT2REAL), Tuple.Create("int2real", Parser.token.INT2REAL),
    Tuple.Create("true", Parser.token.TRUE), Tuple.Create("false", Parser.token.FALSE), Tuple.Create("time", Parser.token.TIME),
    Tuple.Create("instant", Parser.token.INSTANT), Tuple.Create("inside", Parser.token.INSIDE), Tuple.Create("terminate", Parser.token.TERMINATE),
    Tuple.Create("abstract", Parser.token.ABSTRACT), Tuple.Create("halt", Parser.token.HALT), Tuple.Create("await", Parser.token.AWAIT),
    Tuple.Create("choose", Parser.token.CHOOSE), Tuple.Create("case", Parser.token.CASE), Tuple.Create("let", Parser.token.LET), Tuple.Create("in", Parser.token.IN),
    Tuple.Create("for", Parser.token.FOR), Tuple.Create("weak", Parser.token.WEAK), Tuple.Create("immediate", Parser.token.IMMED), Tuple.Create("final", Parser.token.FINAL),
    Tuple.Create("when", Parser.token.WHEN), Tuple.Create("suspend", Parser.token.SUSPEND), Tuple.Create("abort", Parser.token.ABORT), Tuple.Create("during", Parser.token.DURING),
    Tuple.Create("do", Parser.token.DO), Tuple.Create("while", Parser.token.WHILE), Tuple.Create("loop", Parser.token.LOOP), Tuple.Create("always", Parser.token.LPALWAYS),
    Tuple.Create("each", Parser.token.EACH), Tuple.Create("every", Parser.token.EVERY),
    Tuple.Create("nothing", Parser.token.NOTHING), Tuple.Create("pause", Parser.token.PAUSE), Tuple.Create("if", Parser.token.IF), Tuple.Create("else", Parser.token.ELSE),
    Tuple.Create("default", Parser.token.DEFAULT),
    Tuple.Create("constrainS", Parser.token.CONSTRAINS), Tuple.Create("constrainM", Parser.token.CONSTRAINM), Tuple.Create("constrainE", Parser.token.CONSTRAINE),
    Tuple.Create("constrainSM", Parser.token.CONSTRAINSM), Tuple.Create("constrainSE", Parser.token.CONSTRAINSE), Tuple.Create("constrainME", Parser.token.CONSTRAINME),
    Tuple.Create("constrainSME", Parser.token.CONSTRAINSME),
    Tuple.Create("flow", Parser.token.FLOW), Tuple.Create("until", Parser.token.UNTIL), Tuple.Create("cont", Parser.token.CONT), Tuple.Create("hybrid", Parser.token.HYBRID),
    Tuple.Create("emit", Parser.token.EMIT), Tuple.Create("next", Parser.token.NEXT), Tuple.Create("assume", Parser.token.ASSUME), Tuple.Create("assert", Parser.token.ASSERT),
    Tuple.Create("with", Parser.token.WITH), Tuple.Create("present", Parser.token.PRESENT), Tuple.Create("absent", Parser.token.ABSENT),
    Tuple.Create("proveE", Parser.token.PROVEE), Tuple.Create("proveA", Parser.token.PROVEA), Tuple.Create("disproveE", Parser.token.DISPROVEE), Tuple.Create("disproveA", Parser.token.DISPROVEA),
    Tuple.Create("bool", Parser.token.BOOL), Tuple.Create("bv", Parser.token.BV), Tuple.Create("nat", Parser.token.NAT), Tuple.Create("int", Parser.token.INT), Tuple.Create("real", Parser.token.REAL),
    Tuple.Create("event", Parser.token.EVENT), Tuple.Create("memorized", Parser.token.MEMORIZED),
    Tuple.Create("input", Parser.token.INPUT), Tuple.Create("output", Parser.token.OUTPUT), Tuple.Create("inout", Parser.token.INOUT),
    Tuple.Create("module", Parser.token.MODULE), Tuple.Create("system", Parser.token.SYSTEM), Tuple.Create("drivenby", Parser.token.DRIVENBY),
    Tuple.Create("satisfies", Parser.token.SATISFIES), Tuple.Create("observer", Parser.token.OBSERVER), Tuple.Create("package", Parser.token.PACKAGE),
    Tuple.Create("import", Parser.token.IMPORT), Tuple.Create("macro", Parser.token.MACRO)
  });

  /// <summary>
  /// The keyword words, in the order of KeywordTokens.
  /// </summary>
  internal static readonly FSharpList<string> Keywords2 = ListModule.Map<Tuple<string, Parser.token>, string>(FuncConvert.FromFunc<Tuple<string, Parser.token>, string>(kt => kt.Item1), KeywordTokens);
}
