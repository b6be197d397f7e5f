using System;
using System.Globalization;
using App.Configuration;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using PrnFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using PrecPrn = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Cyvenia.Core
{
    /// <summary>
    /// The name table: every identifier is interned once as an int (its index in
    /// App.Configuration.StringIdTable), and qualified names (QName) are built over these indices.
    /// </summary>
    public static partial class Names
    {
        /// <summary>
        /// Returns the index of s, adding s to the table when it is not there yet.
        /// </summary>
        public static int InsertName(string s)
        {
            int id;
            if (StringIdTable.IdsByString.TryGetValue(s, out id))
            {
                return id;
            }
            id = StringIdTable.IdCounter;
            StringIdTable.IdCounter = id + 1;
            StringIdTable.IdsByString[s] = id;
            StringIdTable.StringsById[id] = s;
            return id;
        }

        /// <summary>
        /// The string of a name index (the reverse of InsertName).
        /// </summary>
        public static string NameOfIndex(int i)
        {
            string s;
            if (StringIdTable.StringsById.TryGetValue(i, out s))
            {
                return s;
            }
            throw new Global.InternalException("NameOfIndex: no name with index " + i.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A name prefix followed by the next number of the given counter, skipping strings that
        /// are already in the table, so that the result is a name not used so far.
        /// </summary>
        internal static QName FreshName(string prefix, ref int counter)
        {
            string s;
            do
            {
                counter = counter + 1;
                s = prefix + counter.ToString(CultureInfo.InvariantCulture);
            } while (StringIdTable.IdsByString.ContainsKey(s));
            return QName.NewBasicName(InsertName(s));
        }

        /// <summary>
        /// A fresh label name for statements written without a label (pause, await, ...).
        /// </summary>
        public static QName NewLabelName() => FreshName("_l", ref StringIdTable.LabelCounter);

        /// <summary>
        /// A fresh name for an assertion written without a name.
        /// </summary>
        public static QName NewAssertName() => FreshName("_assert", ref StringIdTable.AssertCounter);

        /// <summary>
        /// A fresh name for an assumption written without a name.
        /// </summary>
        public static QName NewAssumeName() => FreshName("_assume", ref StringIdTable.AssumeCounter);

        /// <summary>
        /// A fresh auxiliary name built from the given prefix.
        /// </summary>
        public static QName NewAuxName(string prefix) => FreshName("_" + prefix, ref StringIdTable.AuxNameCounter);

        /// <summary>
        /// The index of the base name of a qualified name: the name itself for a basic or packaged
        /// name, and the base of the wrapped name otherwise.
        /// </summary>
        public static int RootOfQName(QName qn)
        {
            while (true)
            {
                switch (qn.Tag)
                {
                    case QName.Tags.BasicName:
                        return ((QName.BasicName)qn).item;
                    case QName.Tags.PackagedName:
                        return ((QName.PackagedName)qn).item2;
                    case QName.Tags.TypemapName:
                        qn = ((QName.TypemapName)qn).item.Item3;
                        break;
                    default:
                        qn = QNameInner(qn).Item2;
                        break;
                }
            }
        }

        /// <summary>
        /// The number and the wrapped name of a generic, instanced, incarnated or derived name.
        /// </summary>
        internal static Tuple<int, QName> QNameInner(QName qn)
        {
            switch (qn.Tag)
            {
                case QName.Tags.GenericName:
                    return ((QName.GenericName)qn).item;
                case QName.Tags.InstancedName:
                    return ((QName.InstancedName)qn).item;
                case QName.Tags.IncarnatedName:
                    return ((QName.IncarnatedName)qn).item;
                case QName.Tags.DerivedName:
                    return ((QName.DerivedName)qn).item;
            }
            throw new Global.InternalException("QNameInner: not a wrapped name");
        }

        /// <summary>
        /// The text of a qualified name: a basic name as it is, a packaged name with its package
        /// path joined by "."; wrapped names show their number after the wrapped name, with "@"
        /// for incarnations, "@g", "@i", "@d" for generic, instanced and derived names and "@t" for
        /// type maps.
        /// </summary>
        public static string QName2Str(QName qn)
        {
            switch (qn.Tag)
            {
                case QName.Tags.BasicName:
                    return NameOfIndex(((QName.BasicName)qn).item);
                case QName.Tags.PackagedName:
                    {
                        QName.PackagedName p = (QName.PackagedName)qn;
                        string s = "";
                        for (FSharpList<int> l = p.item1; !l.IsEmpty; l = l.TailOrNull)
                        {
                            s = s + NameOfIndex(l.HeadOrDefault) + ".";
                        }
                        return s + NameOfIndex(p.item2);
                    }
                case QName.Tags.GenericName:
                    return QName2Str(((QName.GenericName)qn).item.Item2) + "@g" + ((QName.GenericName)qn).item.Item1.ToString(CultureInfo.InvariantCulture);
                case QName.Tags.InstancedName:
                    return QName2Str(((QName.InstancedName)qn).item.Item2) + "@i" + ((QName.InstancedName)qn).item.Item1.ToString(CultureInfo.InvariantCulture);
                case QName.Tags.IncarnatedName:
                    return QName2Str(((QName.IncarnatedName)qn).item.Item2) + "@" + ((QName.IncarnatedName)qn).item.Item1.ToString(CultureInfo.InvariantCulture);
                case QName.Tags.DerivedName:
                    return QName2Str(((QName.DerivedName)qn).item.Item2) + "@d" + ((QName.DerivedName)qn).item.Item1.ToString(CultureInfo.InvariantCulture);
                default:
                    return QName2Str(((QName.TypemapName)qn).item.Item3) + "@t" + ((QName.TypemapName)qn).item.Item1.ToString(CultureInfo.InvariantCulture);
            }
        }

        public abstract partial class QName
        {
            /// <summary>
            /// A name is atomic: it prints the same text at every precedence.
            /// </summary>
            public PrecPrn pprinter => new NamePrinter(this);

            public override string ToString() => QName2Str(this);
        }

        /// <summary>
        /// Precedence printer of a name; the precedence is ignored.
        /// </summary>
        [Serializable]
        internal sealed class NamePrinter : OptimizedClosures.FSharpFunc<int, StrFn, Unit>
        {
            public QName Name;

            internal NamePrinter(QName name)
            {
                Name = name;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                return strFn.Invoke(QName2Str(Name));
            }
        }
    }
}
