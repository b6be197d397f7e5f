/*
 * Defines AbbrevTable, a record that maps Boolean expressions to the names abbreviating them, and
 * keeps the order of introduction in a separate list. toList joins the two by inverting
 * nameOfExpr. Structural equality compares name, size and that joined list. Hashing uses only name
 * and size; this agrees with equality, because equal tables share both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core
{
    /// <summary>
    /// Tables of abbreviations: names introduced for Boolean expressions.
    /// </summary>
    public static partial class Abbreviations
    {
        /// <summary>
        /// An abbreviation table: its name, its size, the abbreviation names in the order they were
        /// introduced, and the map nameOfExpr from each defined expression to its name.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class AbbrevTable : IEquatable<AbbrevTable>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _name;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _size;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal List<Names.QName> _names;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Dictionary<Expressions.BoolExpr, Names.QName> _nameOfExpr;

            /// <summary>
            /// Stores the given list and dictionary references without copying them, so later
            /// changes to either show through the table. size is stored as given and is not checked
            /// against names.Count.
            /// </summary>
            public AbbrevTable(string name, int size, List<Names.QName> names, Dictionary<Expressions.BoolExpr, Names.QName> nameOfExpr)
            {
                _name = name;
                _size = size;
                _names = names;
                _nameOfExpr = nameOfExpr;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string name => _name;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int size => _size;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public List<Names.QName> names => _names;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public Dictionary<Expressions.BoolExpr, Names.QName> nameOfExpr => _nameOfExpr;

            /// <summary>
            /// The names of the table in the order they were introduced, each with its defining
            /// expression (None for a name without definition).
            /// </summary>
            public static FSharpList<Tuple<FSharpOption<Expressions.BoolExpr>, Names.QName>> toList(AbbrevTable t)
            {
                // Inverts nameOfExpr into a map from name to expression. If two expressions share
                // one name, the indexer keeps whichever is enumerated last.
                Dictionary<Names.QName, Expressions.BoolExpr> defs = new Dictionary<Names.QName, Expressions.BoolExpr>();
                foreach (KeyValuePair<Expressions.BoolExpr, Names.QName> kv in t._nameOfExpr)
                {
                    defs[kv.Value] = kv.Key;
                }
                FSharpList<Tuple<FSharpOption<Expressions.BoolExpr>, Names.QName>> res = FSharpList<Tuple<FSharpOption<Expressions.BoolExpr>, Names.QName>>.Empty;
                // Walks names backwards and conses each pair onto the front, so the result keeps
                // introduction order. For example, names [a, b] give [(def a, a), (def b, b)].
                for (int i = t._names.Count - 1; i >= 0; i--)
                {
                    Names.QName qn = t._names[i];
                    Expressions.BoolExpr e;
                    // A name with no defining expression gets null, which F# reads as None.
                    FSharpOption<Expressions.BoolExpr> dfn = defs.TryGetValue(qn, out e) ? FSharpOption<Expressions.BoolExpr>.Some(e) : null;
                    res = FSharpList<Tuple<FSharpOption<Expressions.BoolExpr>, Names.QName>>.Cons(new Tuple<FSharpOption<Expressions.BoolExpr>, Names.QName>(dfn, qn), res);
                }
                return res;
            }

            /// <summary>
            /// Tables are equal when name, size and contents agree.
            /// </summary>
            public bool Equals(AbbrevTable obj, IEqualityComparer comp)
            {
                // Rebuilds both lists with toList on every call. An entry of nameOfExpr whose name
                // is absent from names therefore never affects equality.
                return obj != null && string.Equals(_name, obj._name) && _size == obj._size
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, toList(this), toList(obj));
            }

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as AbbrevTable, comp);

            public bool Equals(AbbrevTable obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

            public override bool Equals(object obj) => Equals(obj as AbbrevTable);

            public int GetHashCode(IEqualityComparer comp)
            {
                int num = _size;
                // Combines a fixed offset, the name's hash, and size mixed as (size << 6) + (size
                // >> 2). Contents are left out, so tables that differ only in entries collide.
                return -1640531527 + ((_name == null ? 0 : _name.GetHashCode()) + ((num << 6) + (num >> 2)));
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
