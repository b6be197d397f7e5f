using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Specifications;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using QName = Cyvenia.Core.Names.QName;

namespace Cyvenia.TeachingTools
{
    public static partial class ModelCheckingExplicit
    {
        /// <summary>
        /// The goals of the tableau of DecomposeFormula: a literal that must hold in the state, or
        /// a block of formulas under a path quantifier, E (read as a conjunction) or A (read as a
        /// disjunction); the first set holds the Next formulas, the second those still to split.
        /// </summary>
        [Serializable]
        public abstract class qBlock : IEquatable<qBlock>, IStructuralEquatable, IComparable<qBlock>, IComparable, IStructuralComparable
        {
            internal qBlock() { }

            public static class Tags
            {
                public const int Literal = 0;
                public const int ExistsBlock = 1;
                public const int ForallBlock = 2;
            }

            public abstract int Tag { get; }

            public static qBlock NewLiteral(BoolExpr item) => new Literal(item);
            public static qBlock NewExistsBlock(FSharpSet<SpecExpr> item1, FSharpSet<SpecExpr> item2) => new ExistsBlock(item1, item2);
            public static qBlock NewForallBlock(FSharpSet<SpecExpr> item1, FSharpSet<SpecExpr> item2) => new ForallBlock(item1, item2);

            public bool IsLiteral => this is Literal;
            public bool IsExistsBlock => this is ExistsBlock;
            public bool IsForallBlock => this is ForallBlock;

            [Serializable]
            public sealed class Literal : qBlock
            {
                internal readonly BoolExpr item;
                internal Literal(BoolExpr item) { this.item = item; }
                public BoolExpr Item => item;
                public override int Tag => Tags.Literal;
            }

            [Serializable]
            public sealed class ExistsBlock : qBlock
            {
                internal readonly FSharpSet<SpecExpr> item1;
                internal readonly FSharpSet<SpecExpr> item2;
                internal ExistsBlock(FSharpSet<SpecExpr> item1, FSharpSet<SpecExpr> item2) { this.item1 = item1; this.item2 = item2; }
                public FSharpSet<SpecExpr> Item1 => item1;
                public FSharpSet<SpecExpr> Item2 => item2;
                public override int Tag => Tags.ExistsBlock;
            }

            [Serializable]
            public sealed class ForallBlock : qBlock
            {
                internal readonly FSharpSet<SpecExpr> item1;
                internal readonly FSharpSet<SpecExpr> item2;
                internal ForallBlock(FSharpSet<SpecExpr> item1, FSharpSet<SpecExpr> item2) { this.item1 = item1; this.item2 = item2; }
                public FSharpSet<SpecExpr> Item1 => item1;
                public FSharpSet<SpecExpr> Item2 => item2;
                public override int Tag => Tags.ForallBlock;
            }

            public int CompareTo(qBlock obj)
            {
                if (obj == null) return 1;
                if (Tag != obj.Tag) return Tag - obj.Tag;
                if (this is Literal l) return l.item.CompareTo(((Literal)obj).item);
                Tuple<FSharpSet<SpecExpr>, FSharpSet<SpecExpr>> a = Blocks(this), b = Blocks(obj);
                int r = a.Item1.CompareTo(b.Item1);
                return r != 0 ? r : a.Item2.CompareTo(b.Item2);
            }

            internal static Tuple<FSharpSet<SpecExpr>, FSharpSet<SpecExpr>> Blocks(qBlock q)
            {
                if (q is ExistsBlock e) return new Tuple<FSharpSet<SpecExpr>, FSharpSet<SpecExpr>>(e.item1, e.item2);
                ForallBlock f = (ForallBlock)q;
                return new Tuple<FSharpSet<SpecExpr>, FSharpSet<SpecExpr>>(f.item1, f.item2);
            }

            public int CompareTo(object obj) => CompareTo((qBlock)obj);
            public int CompareTo(object obj, IComparer comp) => CompareTo((qBlock)obj);
            public bool Equals(qBlock obj) => obj != null && CompareTo(obj) == 0;
            public override bool Equals(object obj) => Equals(obj as qBlock);
            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as qBlock);
            public int GetHashCode(IEqualityComparer comp) => GetHashCode();

            public override int GetHashCode()
            {
                if (this is Literal l) return l.item.GetHashCode();
                Tuple<FSharpSet<SpecExpr>, FSharpSet<SpecExpr>> a = Blocks(this);
                return (Tag * 31 + a.Item1.GetHashCode()) * 31 + a.Item2.GetHashCode();
            }

            public override string ToString()
            {
                if (this is Literal l) return l.item.ToString();
                Tuple<FSharpSet<SpecExpr>, FSharpSet<SpecExpr>> a = Blocks(this);
                return (this is ExistsBlock ? "E" : "A") + "({" + string.Join(",", a.Item1.Select(x => x.ToString())) + "}, {" + string.Join(",", a.Item2.Select(x => x.ToString())) + "})";
            }
        }

        internal sealed partial class CurriedStepOne
        {
            public override FSharpFunc<string, string> Invoke(string s) => Inner.Invoke(s);
        }

        internal sealed partial class StringPairActionBinder
        {
            public override FSharpFunc<string, Unit> Invoke(string s) => Inner.Invoke(s);
        }

        internal sealed partial class AtomTextMapper { public override string Invoke(SpecExpr e) => e.ToString(); }
        internal sealed partial class NextTextMapper { public override string Invoke(SpecExpr e) => e.ToString(); }
        internal sealed partial class AllNextTextMapper { public override string Invoke(SpecExpr e) => e.ToString(); }
        internal sealed partial class AllPathTextMapper { public override string Invoke(SpecExpr e) => e.ToString(); }
        internal sealed partial class PathTextMapper { public override string Invoke(SpecExpr e) => e.ToString(); }
        internal sealed partial class ExistsNextTextMapper { public override string Invoke(SpecExpr e) => e.ToString(); }
        internal sealed partial class ExistsPathTextMapper { public override string Invoke(SpecExpr e) => e.ToString(); }
        internal sealed partial class ExistsPathFormatter { public override string Invoke(SpecExpr e) => e.ToString(); }
        internal sealed partial class SpecExprCaptioner { public override string Invoke(SpecExpr e) => e.ToString(); }
    }
}
