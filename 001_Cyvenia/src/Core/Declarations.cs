/*
 * Holds a variable's flow, storage class and type as an immutable record, with structural
 * equality, hashing and ordering. The flow and storage cases also get readable text. Comparison
 * goes field by field in the order flow, storage, type, while the hash takes the fields in the
 * reverse order. Each field is compared, hashed and tested for equality through its own
 * comparer-taking methods, so the comparer a caller passes reaches every field.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Cyvenia.Core
{
    /// <summary>
    /// Declarations of variables: their flow (Flow), storage class (Storage) and type.
    /// </summary>
    public static partial class Declarations
    {
        /// <summary>
        /// The declaration of a variable: its flow, storage and type.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Decl : IEquatable<Decl>, IStructuralEquatable, IComparable<Decl>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Set only by the constructor and read through the flow property, which gives this
            /// field position 0 in the record mapping.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Flow _flow;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Storage _storage;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Types.QType _type;

            public Decl(Flow flow, Storage storage, Types.QType type)
            {
                _flow = flow;
                _storage = storage;
                _type = type;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Flow flow => _flow;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Storage storage => _storage;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Types.QType type => _type;

            /// <summary>
            /// The labels in this text are fixed strings and are not the property names.
            /// </summary>
            public override string ToString() => "{ vwz = " + _flow + "; vxa = " + _storage + "; vxb = " + _type + " }";

            public int CompareTo(object obj, IComparer comp)
            {
                // The cast throws InvalidCastException when obj is some other type; a null obj
                // stays null and is handled on the next line.
                Decl that = (Decl)obj;
                // A null argument sorts this value after it; otherwise the first nonzero field
                // comparison is the result, so flow decides before storage and storage before
                // type.
                if (that == null) return 1;
                int num = _flow.CompareTo(that._flow, comp);
                if (num != 0) return num;
                num = _storage.CompareTo(that._storage, comp);
                if (num != 0) return num;
                return _type.CompareTo(that._type, comp);
            }

            public int CompareTo(Decl obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((Decl)obj);

            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                // Starts from zero and folds in the type, then the storage, then the flow, each
                // time mixing the running value by shifts and adding the field's hash and the same
                // fixed constant.
                num = -1640531527 + (_type.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_storage.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return -1640531527 + (_flow.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(Decl obj, IEqualityComparer comp)
            {
                // A null argument gives false, and the && chain stops at the first field that
                // differs under comp.
                return obj != null && _flow.Equals(obj._flow, comp) && _storage.Equals(obj._storage, comp) && _type.Equals(obj._type, comp);
            }

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Decl, comp);

            public bool Equals(Decl obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

            public override bool Equals(object obj) => Equals(obj as Decl);
        }

        public sealed partial class Flow
        {
            public override string ToString()
            {
                // Any tag other than the four named ones prints as Label.
                switch (_tag)
                {
                    case Tags.Input: return "Input";
                    case Tags.Output: return "Output";
                    case Tags.InOut: return "InOut";
                    case Tags.LocVar: return "LocVar";
                    default: return "Label";
                }
            }
        }

        public sealed partial class Storage
        {
            public override string ToString()
            {
                // Any tag other than Event and Memorized prints as Continuous.
                switch (_tag)
                {
                    case Tags.Event: return "Event";
                    case Tags.Memorized: return "Memorized";
                    default: return "Continuous";
                }
            }
        }
    }
}
