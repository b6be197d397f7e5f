// The grammar symbols Symbol (NS = nonterminal, TS = terminal) and the SLR(1) table entries
// ActionSLR1 (unions with tag, Tags, factories, Is*, structural equality and order), the printers of
// symbols and productions (ShowSymbol, SymbolLabel, ShowRhs), the dot writers of the LR(0)
// automaton and of SLR(1) parse trees, and the Invoke halves of the closures that lack them.
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
  public static partial class Grammars
  {
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Symbol : IEquatable<Symbol>, IStructuralEquatable, IComparable<Symbol>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      [DebuggerNonUserCode]
      internal Symbol(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Tag values for the two cases. The constructors of NS and TS pass 0 and 1, so Tag, IsNS and
      /// IsTS always agree with the subclass.
      /// </summary>
      public static class Tags
      {
        public const int NS = 0;
        public const int TS = 1;
      }

      public int Tag => _tag;

      public static Symbol NewNS(string item) => new NS(item);
      public static Symbol NewTS(string item) => new TS(item);

      public bool IsNS => _tag == 0;
      public bool IsTS => _tag == 1;

      /// <summary>A nonterminal symbol.</summary>
      [Serializable]
      public class NS : Symbol
      {
        internal readonly string item;
        internal NS(string item) : base(0) { this.item = item; }
        public string Item => item;
      }

      /// <summary>A terminal symbol.</summary>
      [Serializable]
      public class TS : Symbol
      {
        internal readonly string item;
        internal TS(string item) : base(1) { this.item = item; }
        public string Item => item;
      }

      /// <summary>
      /// Reads the string of whichever case this is. Any symbol that is not an NS is cast to TS, so
      /// a third subclass would throw here.
      /// </summary>
      internal string Name => this is NS n ? n.item : ((TS)this).item;

      /// <summary>
      /// Sorts nonterminals before terminals (tag 0 before 1), then compares names ordinally. The
      /// comparer comp is not used. For example, NS "E" against TS "a" gives -1, and NS "E" against
      /// NS "T" is negative because 'E' comes before 'T'. A null other gives 1, and an object that
      /// is not a Symbol throws on the cast.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        Symbol other = (Symbol)obj;
        if (other == null) return 1;
        if (_tag != other._tag) return _tag < other._tag ? -1 : 1;
        return string.CompareOrdinal(Name, other.Name);
      }

      public int CompareTo(Symbol obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((Symbol)obj, LanguagePrimitives.GenericComparer);

      /// <summary>
      /// Mixes the name's hash with the tag. Tag 0 adds 0 and tag 1 adds (1&lt;&lt;6)+(1&gt;&gt;2)
      /// = 64. Equal symbols share tag and name, so they hash alike. The comparer is not used.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        string name = Name;
        return -1640531527 + ((name == null ? 0 : name.GetHashCode()) + ((_tag << 6) + (_tag >> 2)));
      }

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// The comparer is ignored, so this is the same test as Equals(Symbol).
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Symbol);

      /// <summary>
      /// Same tag and ordinally equal names. NS "a" and TS "a" are therefore different symbols.
      /// </summary>
      public bool Equals(Symbol obj) => obj != null && _tag == obj._tag && string.Equals(Name, obj.Name);

      public override bool Equals(object obj) => Equals(obj as Symbol);
    }

    /// <summary>
    /// Entries of an SLR(1) table: accept, goto a state (nonterminals), shift to a state
    /// (terminals), reduce by a production.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class ActionSLR1 : IEquatable<ActionSLR1>, IStructuralEquatable, IComparable<ActionSLR1>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      [DebuggerNonUserCode]
      internal ActionSLR1(int _tag)
      {
        this._tag = _tag;
      }

      public static class Tags
      {
        /// <summary>
        /// Tag order fixes the sort order: Accept &lt; Goto &lt; Shift &lt; Reduce.
        /// </summary>
        public const int Accept = 0;
        public const int Goto = 1;
        public const int Shift = 2;
        public const int Reduce = 3;
      }

      public int Tag => _tag;

      /// <summary>
      /// One shared Accept instance. Accept carries no fields, so any two Accept values compare
      /// equal in any case.
      /// </summary>
      internal static readonly ActionSLR1 _unique_Accept = new _Accept();

      public static ActionSLR1 Accept => _unique_Accept;
      public static ActionSLR1 NewGoto(int item) => new Goto(item);
      public static ActionSLR1 NewShift(int item) => new Shift(item);
      public static ActionSLR1 NewReduce(Symbol item1, Symbol[] item2) => new Reduce(item1, item2);

      public bool IsAccept => _tag == 0;
      public bool IsGoto => _tag == 1;
      public bool IsShift => _tag == 2;
      public bool IsReduce => _tag == 3;

      [Serializable]
      internal class _Accept : ActionSLR1
      {
        internal _Accept() : base(0) { }
      }

      [Serializable]
      public class Goto : ActionSLR1
      {
        internal readonly int item;
        internal Goto(int item) : base(1) { this.item = item; }
        public int Item => item;
      }

      [Serializable]
      public class Shift : ActionSLR1
      {
        internal readonly int item;
        internal Shift(int item) : base(2) { this.item = item; }
        public int Item => item;
      }

      /// <summary>Reduce by the production item1 -> item2.</summary>
      [Serializable]
      public class Reduce : ActionSLR1
      {
        internal readonly Symbol item1;
        internal readonly Symbol[] item2;
        internal Reduce(Symbol item1, Symbol[] item2) : base(3) { this.item1 = item1; this.item2 = item2; }
        public Symbol Item1 => item1;
        public Symbol[] Item2 => item2;
      }

      /// <summary>
      /// Payload of each case in declaration order: Accept gives an empty array, Goto and Shift
      /// give their state, and Reduce gives the left-hand symbol and then the right-hand array.
      /// CompareTo, GetHashCode and Equals all walk this array, so they stay consistent. A new case
      /// must be added here too.
      /// </summary>
      internal object[] Fields()
      {
        switch (this)
        {
          case Goto g: return new object[] { g.item };
          case Shift s: return new object[] { s.item };
          case Reduce r: return new object[] { r.item1, r.item2 };
          default: return new object[0];
        }
      }

      /// <summary>
      /// After the tags match, fields are compared pairwise with comp, and both arrays have the
      /// same length. A Reduce compares its left-hand symbols first, then its right-hand arrays. A
      /// null other gives 1.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        ActionSLR1 other = (ActionSLR1)obj;
        if (other == null) return 1;
        if (_tag != other._tag) return _tag < other._tag ? -1 : 1;
        object[] a = Fields();
        object[] b = other.Fields();
        for (int i = 0; i < a.Length; i++)
        {
          int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
          if (c != 0) return c;
        }
        return 0;
      }

      public int CompareTo(ActionSLR1 obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((ActionSLR1)obj, LanguagePrimitives.GenericComparer);

      /// <summary>
      /// Folds the fields into a running value that starts at the tag. For example, Goto 3 starts
      /// at 1 and becomes -1640531527 + (hash of 3 + 64). Accept hashes to 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int num = _tag;
        foreach (object f in Fields())
        {
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, f) + ((num << 6) + (num >> 2)));
        }
        return num;
      }

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// False for a non-ActionSLR1 or a different tag. Otherwise every field must be equal under
      /// comp, and for Reduce the Symbol arrays are compared element by element.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (!(obj is ActionSLR1 other) || other._tag != _tag) return false;
        object[] a = Fields();
        object[] b = other.Fields();
        for (int i = 0; i < a.Length; i++)
        {
          if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        }
        return true;
      }

      public bool Equals(ActionSLR1 obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

      public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>A symbol as it is printed: its name.</summary>
    public static string ShowSymbol(Symbol s)
    {
      return SymbolNameFunction.Instance.Invoke(s);
    }

    /// <summary>A symbol as the text of a quoted dot label (quotes and backslashes escaped).</summary>
    public static string SymbolLabel(Symbol s)
    {
      // Backslashes are escaped before quotes. If the order were reversed, the backslash added
      // before each quote would be doubled again. For example, a"b becomes a\"b.
      return ShowSymbol(s).Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    /// <summary>The right-hand side of a production, its symbols separated by blanks; ϵ if it is empty.</summary>
    internal static string ShowRhs(Symbol[] rhs)
    {
      // Each symbol is turned into text and the pieces are joined with single blanks. The joined
      // string then passes through EpsilonDisplay.
      return EpsilonDisplay.Instance.Invoke(string.Join(" ", ArrayModule.Map(SymbolToText.Instance, rhs)));
    }

    /// <summary>An LR(0) item A -> α . β as text.</summary>
    internal static string ShowItem(Tuple<Symbol, Symbol[], Symbol[]> item)
    {
      // Item2 holds the symbols before the dot and Item3 those after it.
      string[] alpha = ArrayModule.Map(SymbolToText.Instance, item.Item2);
      string[] beta = ArrayModule.Map(SymbolToText.Instance, item.Item3);
      // The dot is spliced between the two parts. For example, E, [E; +], [T] prints "E -> E + .
      // T", and an item with both parts empty prints "A -> .".
      return ShowSymbol(item.Item1) + " -> " + string.Join(" ", ArrayModule.Append(alpha, ArrayModule.Append(new[] { "." }, beta)));
    }

    /// <summary>
    /// Writes the LR(0) automaton as a dot graph: one box per state listing its items, one edge per
    /// transition labelled with its symbol.
    /// </summary>
    public static void LR0Automaton2Dot(StreamWriter ostr, FSharpSet<Tuple<int, FSharpSet<Tuple<Symbol, Symbol[], Symbol[]>>>> states, FSharpMap<Tuple<int, Symbol>, int> transRel)
    {
      ostr.Write("digraph LR0Automaton {\n");
      ostr.Write("  node [shape=box,fontname=\"Courier\"];\n");
      foreach (Tuple<int, FSharpSet<Tuple<Symbol, Symbol[], Symbol[]>>> state in states)
      {
        // Labels start with the state name, then the two-character dot escape \n for a line break,
        // e.g. "q3\n".
        string label = "q" + state.Item1.ToString(CultureInfo.InvariantCulture) + "\\n";
        foreach (Tuple<Symbol, Symbol[], Symbol[]> item in state.Item2)
        {
          // Each item is escaped for a quoted label and ended with \l, so dot left-aligns it on
          // its own line.
          label = label + ShowItem(item).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\\l";
        }
        // Node ids are N followed by the state number. Transition edges below rely on this same
        // naming.
        ostr.Write("  N{0} [label=\"{1}\"];\n", state.Item1, label);
      }
      // Each map entry is one transition: the key holds the source state and the symbol, and the
      // value is the target state.
      foreach (System.Collections.Generic.KeyValuePair<Tuple<int, Symbol>, int> trans in transRel)
      {
        // Writes, for example, N0 -> N2 [label="E"]. The label is escaped with SymbolLabel, while
        // the item texts are escaped inline above.
        ostr.Write("  N{0} -> N{1} [label=\"{2}\"];\n", trans.Key.Item1, trans.Value, SymbolLabel(trans.Key.Item2));
      }
      ostr.Write("}\n");
    }

    /// <summary>Writes a parse tree as a dot graph: its nodes labelled with their symbols and its edges.</summary>
    public static void ParseTreeOfSLR12Dot(StreamWriter ostr, FSharpSet<Tuple<int, Symbol>> nodes, FSharpSet<Tuple<int, int>> edges)
    {
      ostr.Write("digraph ParseTree {\n");
      // Every node is written before any edge. Both passes follow the sets' sorted order, so the
      // output is deterministic.
      SetModule.Iterate(new NodeLabelPrinter(ostr), nodes);
      SetModule.Iterate(new EdgePrinter(ostr), edges);
      ostr.Write("}\n");
    }

    internal sealed partial class ActionSymbolFormatter
    {
      /// <summary>An entry as a cell of the SLR(1) table: acc, the state of a goto, s/r with state or production.</summary>
      public override string Invoke(ActionSLR1 r)
      {
        switch (r)
        {
          // Cells read, for example, "4" for Goto 4, "s4" for Shift 4 and "r(...)" for a Reduce
          // with its production text. Accept, and any other case, falls to "acc".
          case ActionSLR1.Goto g: return g.item.ToString(CultureInfo.InvariantCulture);
          case ActionSLR1.Shift s: return "s" + s.item.ToString(CultureInfo.InvariantCulture);
          case ActionSLR1.Reduce p: return "r(" + ProductionFormatter.SharedProductionFormatter.Invoke(new Tuple<Symbol, Symbol[]>(p.item1, p.item2)) + ")";
          default: return "acc";
        }
      }
    }

    internal sealed partial class ActionNameFormatter
    {
      /// <summary>An entry in words: accept, goto q, shift q, reduce A -> α.</summary>
      public override string Invoke(ActionSLR1 r)
      {
        switch (r)
        {
          // Same cases as the table cell, in words. For example, Shift 4 reads "shift q4" and
          // Accept reads "accept".
          case ActionSLR1.Goto g: return "goto q" + g.item.ToString(CultureInfo.InvariantCulture);
          case ActionSLR1.Shift s: return "shift q" + s.item.ToString(CultureInfo.InvariantCulture);
          case ActionSLR1.Reduce p: return "reduce " + ProductionFormatter.SharedProductionFormatter.Invoke(new Tuple<Symbol, Symbol[]>(p.item1, p.item2));
          default: return "accept";
        }
      }
    }

    internal sealed partial class PartialApplication
    {
      [DebuggerNonUserCode]
      internal PartialApplication(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Applies only the first string to Inner. The function Inner returns is handed to
      /// BoundSecondArgument.
      /// </summary>
      public override FSharpFunc<string, Unit> Invoke(string arg10)
      {
        return new BoundSecondArgument(Inner.Invoke(arg10));
      }
    }
  }
}
