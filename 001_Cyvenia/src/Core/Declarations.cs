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
        /// The declaration of a variable: flow vwz, storage vxa and type vxb.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Decl : IEquatable<Decl>, IStructuralEquatable, IComparable<Decl>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Flow _vwz;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Storage _vxa;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Types.QType _vxb;

            public Decl(Flow vwz, Storage vxa, Types.QType vxb)
            {
                _vwz = vwz;
                _vxa = vxa;
                _vxb = vxb;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Flow vwz => _vwz;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Storage vxa => _vxa;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Types.QType vxb => _vxb;

            public override string ToString() => "{ vwz = " + _vwz + "; vxa = " + _vxa + "; vxb = " + _vxb + " }";

            public int CompareTo(object obj, IComparer comp)
            {
                Decl that = (Decl)obj;
                if (that == null) return 1;
                int num = _vwz.CompareTo(that._vwz, comp);
                if (num != 0) return num;
                num = _vxa.CompareTo(that._vxa, comp);
                if (num != 0) return num;
                return _vxb.CompareTo(that._vxb, comp);
            }

            public int CompareTo(Decl obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((Decl)obj);

            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (_vxb.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (_vxa.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return -1640531527 + (_vwz.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(Decl obj, IEqualityComparer comp)
            {
                return obj != null && _vwz.Equals(obj._vwz, comp) && _vxa.Equals(obj._vxa, comp) && _vxb.Equals(obj._vxb, comp);
            }

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Decl, comp);

            public bool Equals(Decl obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

            public override bool Equals(object obj) => Equals(obj as Decl);
        }

        public sealed partial class Flow
        {
            public override string ToString()
            {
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
