using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core
{
    /// <summary>
    /// Exceptions and small helpers shared by all modules.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// Number format of numeric literals in source texts: "." as decimal point, whatever the
        /// machine's culture.
        /// </summary>
        public static readonly NumberFormatInfo NumCulture = CultureInfo.InvariantCulture.NumberFormat;

        /// <summary>
        /// Base of the F# exceptions of this module that carry one message (Data0).
        /// </summary>
        [Serializable]
        public abstract class MessageException : Exception, IStructuralEquatable
        {
            internal string _Data0;

            internal MessageException(string data0)
            {
                _Data0 = data0;
            }

            public string Data0 => _Data0;

            public override string Message => _Data0;

            public int GetHashCode(IEqualityComparer comp)
            {
                return _Data0 == null ? 0 : _Data0.GetHashCode();
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(object obj, IEqualityComparer comp)
            {
                MessageException e = obj as MessageException;
                return e != null && e.GetType() == GetType() && string.Equals(_Data0, e._Data0);
            }

            public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// An error in the toolset itself: a case that should not arise.
        /// </summary>
        [Serializable]
        public class InternalException : MessageException
        {
            public InternalException(string data0) : base(data0)
            {
            }
        }

        /// <summary>
        /// A failure a teaching tool reports to its user (bad input and the like).
        /// </summary>
        [Serializable]
        public class TeachingToolFailure : MessageException
        {
            public TeachingToolFailure(string data0) : base(data0)
            {
            }
        }

        /// <summary>
        /// A construct that is not yet supported by the function that met it.
        /// </summary>
        [Serializable]
        public class TodoException : MessageException
        {
            public TodoException(string data0) : base(data0)
            {
            }
        }

        /// <summary>
        /// Reports an error in the input given from outside; used as an expression of any type.
        /// </summary>
        public static T ExternalError<T>(string msg)
        {
            throw new Exception(msg);
        }

        /// <summary>
        /// Folds xs with the associative operation op as a balanced tree (depth log n instead of n);
        /// unit is the result for the empty list.
        /// </summary>
        public static T FoldBalanced<T>(FSharpFunc<Tuple<T, T>, T> op, T unit, FSharpList<T> xs)
        {
            T[] a = ListModule.ToArray(xs);
            if (a.Length == 0)
            {
                return unit;
            }
            return FoldBalancedRange(op, a, 0, a.Length);
        }

        internal static T FoldBalancedRange<T>(FSharpFunc<Tuple<T, T>, T> op, T[] a, int lo, int hi)
        {
            if (hi - lo == 1)
            {
                return a[lo];
            }
            int mid = lo + (hi - lo) / 2;
            return op.Invoke(new Tuple<T, T>(FoldBalancedRange(op, a, lo, mid), FoldBalancedRange(op, a, mid, hi)));
        }

        /// <summary>
        /// All permutations of 0..n-1, in lexicographic order.
        /// </summary>
        public static int[][] Permutations(int n)
        {
            List<int[]> res = new List<int[]>();
            int[] p = new int[n];
            for (int i = 0; i < n; i++) p[i] = i;
            while (true)
            {
                res.Add((int[])p.Clone());
                int k = n - 2;
                while (k >= 0 && p[k] > p[k + 1]) k--;
                if (k < 0) break;
                int l = n - 1;
                while (p[l] < p[k]) l--;
                int t = p[k]; p[k] = p[l]; p[l] = t;
                Array.Reverse(p, k + 1, n - k - 1);
            }
            return res.ToArray();
        }
    }
}
