/*
 * Turns a Quartz module submitted through a web form into an HTML page on standard output, and
 * provides small function objects and a lazy pair-union sequence used by the Quartz teaching
 * tools. QuartzTool parses the submitted text, reads the checked option boxes into flags, and
 * echoes the source with keywords highlighted. It then branches on the action field: draw the EFSM
 * as an SVG graph, print the compile page, or compile, link and simulate every system part.
 * PairUnionSequence yields, for each pair of set pairs drawn from two input sets, the
 * component-wise union, advancing one step per GenerateNext call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using Cyvenia.Quartz;
using Cyvenia.Quartz.Statements;
using Cyvenia.Simulation;
using static Cyvenia.Systems.Aif;
using QName = Cyvenia.Core.Names.QName;

namespace Cyvenia.TeachingTools {
  public static partial class Quartz {
      /// <summary>
      /// Expects the form to carry a QuartzModule field, since its value is trimmed without a
      /// check. Every flag is true only when its exact option string is among the checked values of
      /// the named group.
      /// </summary>
      public static void QuartzTool([In] NameValueCollection qscoll) {
          string content = qscoll.Get("QuartzModule").Trim();
          // The module is parsed here, before any output, so a parse failure stops the page before
          // its heading is written.
          QModule mdl = UtyStmts.Uty2Module(Compiler.ParseUtyQuartzModuleFromString(content));
          string[] efsmOptions = GetCheckedValues(qscoll, "optionEFSM");
          bool showStates = Array.Exists<string>(efsmOptions, (string option) => string.Equals(option, "showStatements"));
          bool showGAs = Array.Exists<string>(efsmOptions, (string option) => string.Equals(option, "showGAs"));
          bool addGAs = Array.Exists<string>(efsmOptions, (string option) => string.Equals(option, "addCntrolGAs"));
          bool showTransfers = Array.Exists<string>(efsmOptions, (string option) => string.Equals(option, "showTransfers"));
          bool addSinkState = Array.Exists<string>(efsmOptions, (string option) => string.Equals(option, "addSinkState"));
          string[] simulOptions = GetCheckedValues(qscoll, "optionSimul");
          bool showMicroSteps = Array.Exists<string>(simulOptions, (string option) => string.Equals(option, "showMicroSteps"));
          bool showHiddenVar = Array.Exists<string>(simulOptions, (string option) => string.Equals(option, "showHiddenVars"));
          // noinline comes from the "compileModule" box and inline from the "flattenModule" box;
          // both are passed only to PrintCompilePage.
          bool noinline = Array.Exists<string>(GetCheckedValues(qscoll, "optionCompile"), (string option) => string.Equals(option, "compileModule"));
          bool inline = Array.Exists<string>(GetCheckedValues(qscoll, "optionFlatten"), (string option) => string.Equals(option, "flattenModule"));
          PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("<h3>Quartz Module %s</h3>\n")).Invoke(mdl.name);
          PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<div class=\"code\">\n"));
          PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<pre>\n"));
          // Splitting on both '\n' and '\r' with RemoveEmptyEntries keeps CRLF input from doubling
          // lines, but it also drops blank lines from the echoed source.
          foreach (var l1 in content.Split(new char[]{'\n', '\r'}, StringSplitOptions.RemoveEmptyEntries)) {
            string line = l1;
            // HTML encoding comes before keyword highlighting so the markup added for keywords is
            // not itself escaped.
            PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("%s\n")).Invoke(Quartz.HighlightKeywords(WebUtility.HtmlEncode(line)));
          };
          PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</pre>\n"));
          PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</div>\n"));
          // Any action other than "EFSM" or "Compile", including a missing one, falls through to
          // simulation.
          if (string.Equals("EFSM", qscoll.Get("action"))) {
              {
                  NodeOfEFSM[] efsmWithSinkState;
                  FSharpSet<int> sccOfEFSM;
                  int scc;
                  NodeOfEFSM[] stateTrans = Quartz.ComputeStateTrans(addGAs, mdl.body.stmt);
                  NodeOfEFSM[] efsm;
                  if (addSinkState) {
                      efsm = Quartz.AddSinkState(stateTrans);
                  }else {
                      efsm = stateTrans;
                  };
                  efsmWithSinkState = efsm;
                  // Distinct SCCs are counted by collecting each node's sccIndexValue into a set;
                  // nodes with indices 0, 0, 1, 2, 1 give a count of 3. The count includes the
                  // sink node when addSinkState was checked.
                  sccOfEFSM = SetModule.OfArray<int>(Array.ConvertAll<NodeOfEFSM, int>(efsmWithSinkState, (NodeOfEFSM node) => node.sccIndexValue));
                  scc = SetModule.Count<int>(sccOfEFSM);
                  PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("<h3> EFSM of Quartz Module %s</h3>\n")).Invoke(mdl.name);
                  PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>("<p>The EFSM has %d SCCs:</p>\n")).Invoke(scc);
                  // The graph is rendered by the dot program at the fixed path /usr/bin/dot, and
                  // the resulting SVG text is written straight into the page.
                  PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("%s\n")).Invoke(Core.Graphs.getSvgGraph("/usr/bin/dot", new EfsmDotWriter2(showStates, showGAs, showTransfers, efsmWithSinkState)));
              }
          }else {
              if (string.Equals("Compile", qscoll.Get("action"))) {
                  Quartz.PrintCompilePage(mdl, noinline, inline, null);
              }else {
                  AIFModule qlib = Compiler.Compile(true, mdl);
                  AIFSystem system = Compiler.Link(qlib);
                  // These are static flags, so they must be set before Simulate runs and stay in
                  // force for any later simulation in the same process.
                  MacroStep.PrintMicroStepFlag = showMicroSteps;
                  Evaluation.PrintHiddenFlag = showHiddenVar;
                  FSharpList<SystemPart> myList = system.parts;
                  // Each part of the linked system gets its own heading and preformatted block,
                  // and is simulated against the whole system.
                  foreach (SystemPart p in myList) {
                      PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("<h2>Simulation Using Driver %s</h2>\n")).Invoke(Names.NameOfIndex(p.nameIndex));
                      PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<div class=\"code\">\n"));
                      PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<pre>\n"));
                      MacroStep.Simulate(true, p, system);
                      PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</pre>\n"));
                      PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</div>\n"));
                  }
              }
          }
      }
      /// <summary>
      /// Tests whether the name in a (name, value) pair equals TargetName using generic equality;
      /// the paired value is read but plays no part in the result.
      /// </summary>
      [Serializable]
      internal sealed class NameMatcher<a>: FSharpFunc<Tuple<QName, a>, bool> {
          public QName TargetName;
          [DebuggerNonUserCode]
          internal NameMatcher(QName qn) {
              this.TargetName = qn;
          }
          public override bool Invoke([In] Tuple<QName, a> unitVar0) {
              QName n_ = unitVar0.Item1;
              a ad_ = unitVar0.Item2;
              return TargetName.Equals(n_, LanguagePrimitives.GenericEqualityComparer);
          }
      }
      /// <summary>
      /// Returns whether its argument equals Expected with ordinal string comparison; two null
      /// strings count as equal.
      /// </summary>
      [Serializable]
      internal sealed class StringEqualsPredicate: FSharpFunc<string, bool> {
          public string Expected;
          [DebuggerNonUserCode]
          internal StringEqualsPredicate(string t) {
              this.Expected = t;
          }
          public override bool Invoke([In] string k) {
              return string.Equals(k, Expected);
          }
      }
      /// <summary>
      /// Shared through the single Instance; returns the token wrapped in a bold blue span when it
      /// exactly matches an entry of QuartzKeywords, or unchanged otherwise. The match is
      /// case-sensitive and scans the keyword list on every call.
      /// </summary>
      [Serializable]
      internal sealed class KeywordHighlighter: FSharpFunc<string, string> {
          internal static readonly KeywordHighlighter Instance = new KeywordHighlighter();
          [DebuggerNonUserCode]
          internal KeywordHighlighter() {
          }
          public override string Invoke([In] string t) {
              if (ListModule.Exists<string>((FSharpFunc<string, bool>)new Quartz.StringEqualsPredicate(t), Quartz.QuartzKeywords)) {
                  return "<span style=\"font-weight : bold; color: blue\">" + t + "</span>";
              }else {
                  return t;
              }
          }
      }
      /// <summary>
      /// Lazily yields, for every element l of LeftSet and every element r of RightSet, the pair
      /// (l.Item1 ∪ r.Item1, l.Item2 ∪ r.Item2). For example, left {({a},{b})} and right {({c},{}),
      /// ({a},{d})} yield ({a,c},{b}) and ({a},{b,d}). Results are yielded one by one rather than
      /// gathered into a set, so equal results may be produced more than once.
      /// </summary>
      [Serializable]
      [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
      [System.Runtime.CompilerServices.SpecialName]
      [CompilationMapping(SourceConstructFlags.Closure)]
      internal sealed class PairUnionSequence: GeneratedSequenceBase<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> {
          /// <summary>
          /// LeftSet drives the outer loop and RightSet is enumerated again from its start for
          /// every left element.
          /// </summary>
          public FSharpSet<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> LeftSet;
          public FSharpSet<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> RightSet;
          /// <summary>
          /// The left element whose combinations with RightSet are currently being produced;
          /// cleared whenever the inner enumeration ends.
          /// </summary>
          public Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> LeftCurrent;
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public IEnumerator<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> @enum;
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public IEnumerator<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> enum0;
          /// <summary>
          /// 0 means not started, 1 means the outer loop is running with no inner enumerator open,
          /// 2 means an inner enumerator was just opened, 3 means a value was yielded from the
          /// inner loop, and 4 means finished.
          /// </summary>
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public int StateCode;
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> current;
          public PairUnionSequence(FSharpSet<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> leftSet, FSharpSet<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> rightSet, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> leftCurrent, IEnumerator<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> @enum, IEnumerator<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> enum0, int stateCode, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> current) {

              this.LeftSet = leftSet;
              this.RightSet = rightSet;
              this.LeftCurrent = leftCurrent;
              this.@enum = @enum;
              this.enum0 = enum0;
              this.StateCode = stateCode;
              this.current = current;
          }
          /// <summary>
          /// Returns 1 after storing the next union in current, or 0 when exhausted. On re-entry
          /// the state code decides where to resume: state 3 continues the inner loop, state 2
          /// closes the inner enumerator and moves to the next left element, and state 0 opens the
          /// outer enumerator.
          /// </summary>
          public override int GenerateNext(ref IEnumerable<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> next) {
              bool outerFinished = false;
              bool resumeInner = false;
              switch (StateCode) {
                  // Entering with state 1 skips the loop and goes straight to the final cleanup
                  // that disposes the outer enumerator.
                  case 1:
                      outerFinished = true;
                      break;

                  case 2:
                      StateCode = 1;
                      LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                      enum0 = null;
                      LeftCurrent = null;
                      break;

                  case 3:
                      resumeInner = true;
                      break;

                  case 4:
                      current = null;
                      return 0;

                  default:
                      @enum = ((IEnumerable<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>)LeftSet).GetEnumerator();
                      StateCode = 1;
                      break;
              };
              if (!outerFinished) {
                  // resumeInner lets the loop continue the current inner enumeration without
                  // calling MoveNext on the outer enumerator.
                  while (resumeInner || @enum.MoveNext()) {
                      if (!resumeInner) {
                          LeftCurrent = @enum.Current;
                          enum0 = ((IEnumerable<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>)RightSet).GetEnumerator();
                          StateCode = 2;
                      }
                      resumeInner = false;
                      if (enum0.MoveNext()) {
                          Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> c2 = enum0.Current;
                          FSharpSet<BoolExpr> first = LeftCurrent.Item1 + c2.Item1;
                          FSharpSet<BoolExpr> second = LeftCurrent.Item2 + c2.Item2;
                          // The state is set to 3 before returning so the next call resumes inside
                          // the inner loop with the same LeftCurrent.
                          StateCode = 3;
                          current = new Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>(first, second);
                          return 1;
                      }
                      // RightSet is exhausted for this left element, so the inner enumerator is
                      // released before the outer enumerator advances.
                      StateCode = 1;
                      LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                      enum0 = null;
                      LeftCurrent = null;
                  }
              }
              // Reaching here means LeftSet is exhausted; an empty LeftSet or RightSet ends the
              // sequence without yielding anything.
              StateCode = 4;
              LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
              @enum = null;
              current = null;
              return 0;
          }
          /// <summary>
          /// Releases whichever enumerators are open, inner before outer, and loops until the state
          /// is 4. Each state is set before its Dispose call, so a throwing Dispose still moves
          /// cleanup forward; the last exception caught is rethrown once cleanup is done.
          /// </summary>
          public override void Close() {
              Exception exn_ = null;
              while (StateCode != 4) {
                  try {
                      // States 2 and 3 may hold an open inner enumerator; state 0 holds none and
                      // state 1 only the outer one.
                      if (StateCode != 0 && StateCode != 1) {
                          StateCode = 1;
                          LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                      }
                      if (StateCode == 1) {
                          StateCode = 4;
                          LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                      }
                      StateCode = 4;
                      current = null;
                  }
                  catch (Exception ex) {
                      exn_ = ex;
                  }
              }
              if (exn_ != null) {
                  throw exn_;
              };
          }
          /// <summary>
          /// Only states 1 to 3 can hold open enumerators, so only they need Close.
          /// </summary>
          public override bool CheckClose {
              get {
                  switch (StateCode) {
                      case 0:
                      case 4:
                          return false;

                      default:
                          return true;
                  };
              }
          }
          [DebuggerNonUserCode]
          public override Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> LastGenerated {
              get {
                  return current;
              }
          }
          [DebuggerNonUserCode]
          public override IEnumerator<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> GetFreshEnumerator() {
              return new Quartz.PairUnionSequence(LeftSet, RightSet, null, null, null, 0, null);
          }
      }
      [Serializable]
      [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
      [System.Runtime.CompilerServices.SpecialName]
      [CompilationMapping(SourceConstructFlags.Closure)]
      internal sealed partial class PairUnionSequence2: GeneratedSequenceBase<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> {
          /// <summary>
          /// Holds the same state as PairUnionSequence: the two input sets, the current left
          /// element, the outer and inner enumerators, the state code and the last yielded pair.
          /// </summary>
          public FSharpSet<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> LeftSet;
          public FSharpSet<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> RightSet;
          public Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> LeftCurrent;
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public IEnumerator<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> @enum;
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public IEnumerator<Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>> enum0;
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public int StateCode;
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          public Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> current;
      }
  }
}
