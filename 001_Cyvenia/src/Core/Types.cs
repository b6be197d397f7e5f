using System;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using PrecPrn = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Cyvenia.Core
{
    /// <summary>
    /// The types of Quartz variables and expressions (QType) and checks on them.
    /// </summary>
    public static partial class Types
    {
        /// <summary>
        /// Whether a declared type denotes a non-empty set of values: bounds of nat and int,
        /// widths of bit-vectors and sizes of arrays must be positive, tuples must have at least
        /// one component, and component and element types must be okay themselves.
        /// </summary>
        public static bool QTypeOkay(QType ty)
        {
            switch (ty.Tag)
            {
                case QType.Tags.Qbtv:
                    {
                        FSharpOption<int> w = ((QType.Qbtv)ty).item;
                        return w == null || w.Value > 0;
                    }
                case QType.Tags.Qnat:
                    {
                        FSharpOption<FSharpList<bool>> b = ((QType.Qnat)ty).item;
                        return b == null || ListModule.Exists(FuncConvert.FromFunc((bool x) => x), b.Value);
                    }
                case QType.Tags.Qint:
                    {
                        FSharpOption<FSharpList<bool>> b = ((QType.Qint)ty).item;
                        return b == null || ListModule.Exists(FuncConvert.FromFunc((bool x) => x), b.Value);
                    }
                case QType.Tags.Qarr:
                    {
                        Tuple<int, QType> a = ((QType.Qarr)ty).item;
                        return a.Item1 > 0 && QTypeOkay(a.Item2);
                    }
                case QType.Tags.Qtup:
                    {
                        FSharpList<QType> l = ((QType.Qtup)ty).item;
                        return !l.IsEmpty && ListModule.ForAll(FuncConvert.FromFunc((Func<QType, bool>)QTypeOkay), l);
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// The text of a type in Quartz syntax: bool, real, bv, bv{w}, nat, nat{n}, int, int{n},
        /// [n]t for arrays and (t1*...*tk) for tuples.
        /// </summary>
        public static string QType2Str(QType ty)
        {
            switch (ty.Tag)
            {
                case QType.Tags.Qbool:
                    return "bool";
                case QType.Tags.Qreal:
                    return "real";
                case QType.Tags.Qbtv:
                    {
                        FSharpOption<int> w = ((QType.Qbtv)ty).item;
                        return w == null ? "bv" : "bv{" + w.Value.ToString(CultureInfo.InvariantCulture) + "}";
                    }
                case QType.Tags.Qnat:
                    {
                        FSharpOption<FSharpList<bool>> b = ((QType.Qnat)ty).item;
                        return b == null ? "nat" : "nat{" + StaticEvaluation.BL2NatDecStr(b.Value) + "}";
                    }
                case QType.Tags.Qint:
                    {
                        FSharpOption<FSharpList<bool>> b = ((QType.Qint)ty).item;
                        return b == null ? "int" : "int{" + StaticEvaluation.BL2NatDecStr(b.Value) + "}";
                    }
                case QType.Tags.Qarr:
                    {
                        Tuple<int, QType> a = ((QType.Qarr)ty).item;
                        return "[" + a.Item1.ToString(CultureInfo.InvariantCulture) + "]" + QType2Str(a.Item2);
                    }
                default:
                    return "(" + string.Join("*", ListModule.Map(FuncConvert.FromFunc((Func<QType, string>)QType2Str), ((QType.Qtup)ty).item)) + ")";
            }
        }

        public partial class QType
        {
            /// <summary>
            /// A type is printed as one token, whatever the precedence.
            /// </summary>
            public PrecPrn pprinter => new TypePrinter(this);

            public override string ToString() => QType2Str(this);
        }

        [Serializable]
        internal sealed class TypePrinter : OptimizedClosures.FSharpFunc<int, StrFn, Unit>
        {
            public QType Type;

            internal TypePrinter(QType type)
            {
                Type = type;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                return strFn.Invoke(QType2Str(Type));
            }
        }
    }
}
