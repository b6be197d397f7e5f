/*
 * Describes pairwise ordering and equivalence facts for CodeGenSCAD as one abstract type with
 * three variants, and gives them a printable form and value equality. NodeOrder holds two ints,
 * BufOrd two strings, and Equat an int pair together with a string pair. ToString finds the
 * variant by type test and passes its fields to an F# printf formatter. The closure classes
 * further down wrap that curried formatter so that each argument is applied in turn. Equals checks
 * Tag before it casts and compares fields, and the nested view classes let the debugger show the
 * hidden fields as Item1 and Item2.
 */
namespace Cyvenia.MiniC;

public static partial class CodeGenSCAD
{
    public abstract partial class TwoSAT : System.IEquatable<CodeGenSCAD.TwoSAT>, System.Collections.IStructuralEquatable, System.IComparable<CodeGenSCAD.TwoSAT>, System.IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Variant holding two ints that ToString prints as "p&lt;a&gt;&lt;p&lt;b&gt;". The
        /// debugger shows it through NodeOrderView and through the text that __DebugDisplay
        /// returns, with quotes dropped because of nq.
        /// </summary>
        [System.Diagnostics.DebuggerTypeProxy(typeof(CodeGenSCAD.TwoSAT.NodeOrderView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Serializable]
        public class NodeOrder : CodeGenSCAD.TwoSAT
        {
            /// <summary>
            /// Hidden from the debugger so that only the Item1 and Item2 views appear. It is
            /// readonly, so a NodeOrder never changes once built, and Equals and ToString can read
            /// the field directly.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int item1;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int item2;
            /// <summary>
            /// The constructor is internal, so only code in this assembly can create the variant.
            /// DynamicDependency tells the trimmer to keep the public and non-public fields and
            /// properties of TwoSAT, which the debugger proxies and reflection read.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGenSCAD.TwoSAT))]
            internal NodeOrder(int item1, int item2)
            {
                // Both fields are stored exactly as passed, with no range or order check. A
                // NodeOrder(5, 3) is therefore kept and later printed as "p5<p3".
                this.item1 = item1;
                this.item2 = item2;
            }
            /// <summary>
            /// The F# CompilationMapping attribute marks this property as field 0 of the variant
            /// with index 0. BufOrd and Equat use indexes 1 and 2, so the pair of numbers must stay
            /// in step with the variant order.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item1 { [System.Diagnostics.DebuggerNonUserCode] get { return item1; } }
            /// <summary>
            /// The same mapping as Item1, but for field position 1 of variant 0.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item2 { [System.Diagnostics.DebuggerNonUserCode] get { return item2; } }
        }

        /// <summary>
        /// Variant holding two strings that ToString prints as "&lt;first&gt;&lt;&lt;second&gt;".
        /// Its debugger proxy is BufferOrderView.
        /// </summary>
        [System.Diagnostics.DebuggerTypeProxy(typeof(CodeGenSCAD.TwoSAT.BufferOrderView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Serializable]
        public class BufOrd : CodeGenSCAD.TwoSAT
        {
            /// <summary>
            /// Either string may be null, because the constructor does not check it. Equals relies
            /// on the static String.Equals, which treats two nulls as equal.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string item1;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string item2;
            /// <summary>
            /// This constructor is internal like the other variant constructors, and it carries the
            /// same trimming hint for TwoSAT members.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGenSCAD.TwoSAT))]
            internal BufOrd(string item1, string item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
            /// <summary>
            /// Maps this property to variant 1, field 0. That matches the 1, 0 and 1, 1 pair
            /// repeated in BufferOrderView.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string Item1 { [System.Diagnostics.DebuggerNonUserCode] get { return item1; } }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string Item2 { [System.Diagnostics.DebuggerNonUserCode] get { return item2; } }
        }

        /// <summary>
        /// Variant joining a node pair to a buffer pair; ToString prints it as
        /// "p&lt;a&gt;&lt;p&lt;b&gt; &lt;-&gt; &lt;x&gt;&lt;&lt;y&gt;". Its debugger proxy is
        /// EquivalenceView.
        /// </summary>
        [System.Diagnostics.DebuggerTypeProxy(typeof(CodeGenSCAD.TwoSAT.EquivalenceView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Serializable]
        public class Equat : CodeGenSCAD.TwoSAT
        {
            /// <summary>
            /// The node pair is kept as a single System.Tuple. Equals therefore compares it with F#
            /// structural equality instead of comparing each int field.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly System.Tuple<int, int> item1;
            /// <summary>
            /// The buffer pair is also a Tuple, compared structurally in Equals just like item1.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly System.Tuple<string, string> item2;
            /// <summary>
            /// Both tuples are stored by reference. Because System.Tuple is immutable, the pair
            /// contents cannot change after the variant is built.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGenSCAD.TwoSAT))]
            internal Equat(System.Tuple<int, int> item1, System.Tuple<string, string> item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
            /// <summary>
            /// Maps this property to variant 2, field 0, the node tuple.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public System.Tuple<int, int> Item1 { [System.Diagnostics.DebuggerNonUserCode] get { return item1; } }
            /// <summary>
            /// Maps this property to variant 2, field 1, the buffer tuple.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public System.Tuple<string, string> Item2 { [System.Diagnostics.DebuggerNonUserCode] get { return item2; } }
        }

        /// <summary>
        /// Builds the text by testing for BufOrd first and then for Equat, and handles any other
        /// instance as NodeOrder. Each branch creates a fresh PrintFormatToStringThen formatter and
        /// runs it through InvokeFast with a wrapper closure.
        /// </summary>
        public override string ToString()
        {
            TwoSAT current = this;
            // A BufOrd("a", "b") reaches this branch and yields "a<b".
            if (current is CodeGenSCAD.TwoSAT.BufOrd)
            {
                CodeGenSCAD.TwoSAT.BufOrd bufOrd = (CodeGenSCAD.TwoSAT.BufOrd) this;
                string second = bufOrd.item2;
                string first = bufOrd.item1;
                // The format "%s<%s" gives a curried function from string to string to string. The
                // PrintfFormat type arguments must agree with the two %s holes, or the formatter
                // will not fit the closure type.
                Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> format = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>, Microsoft.FSharp.Core.Unit, string, string, System.Tuple<string, string>>("%s<%s"));
                // InvokeFast only takes its direct two-argument path for OptimizedClosures types.
                // StringCurryClosure derives from FSharpFunc directly, so InvokeFast calls
                // Invoke(first), which returns an InnerStringClosure, and then calls
                // Invoke(second) on that.
                return Microsoft.FSharp.Core.FSharpFunc<string, string>.InvokeFast<string>(new CodeGenSCAD.StringCurryClosure(format), first, second);
            }

            // An Equat with node pair (1, 2) and buffer pair ("x", "y") reaches this branch and
            // yields "p1<p2 <-> x<y".
            if (current is CodeGenSCAD.TwoSAT.Equat)
            {
                CodeGenSCAD.TwoSAT.Equat equat = (CodeGenSCAD.TwoSAT.Equat) this;
                int node2 = equat.item1.Item2;
                int node1 = equat.item1.Item1;
                string buffer2 = equat.item2.Item2;
                string buffer1 = equat.item2.Item1;
                // The four holes %d, %d, %s and %s must match the order int, int, string, string
                // used in the curried type and in the tuple type argument.
                Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>> format = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>>, Microsoft.FSharp.Core.Unit, string, string, System.Tuple<int, int, string, string>>("p%d<p%d <-> %s<%s"));
                // Arguments are applied one at a time, passing through four closures in turn:
                // IntIntStringCurryClosure, then IntStringCurryClosure, then
                // StringCurryTailClosure, then StringTailClosure. The last of these returns the
                // finished string.
                return Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<string, string, string>(new CodeGenSCAD.IntIntStringCurryClosure(format), node1, node2, buffer1, buffer2);
            }

            // Any instance that is neither BufOrd nor Equat is cast here. A subclass other than
            // the three shown would make this cast throw InvalidCastException.
            CodeGenSCAD.TwoSAT.NodeOrder nodeOrder = (CodeGenSCAD.TwoSAT.NodeOrder) this;
            int item2 = nodeOrder.item2;
            int item1 = nodeOrder.item1;
            // The format "p%d<p%d" puts the prefix p before each number. For example, NodeOrder(3,
            // 5) yields "p3<p5".
            Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>> nodeFormat = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>>, Microsoft.FSharp.Core.Unit, string, string, System.Tuple<int, int>>("p%d<p%d"));
            // InvokeFast calls IntPairStringClosure.Invoke(item1) and then
            // IntStringClosure.Invoke(item2) on the result.
            return Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<string>(new CodeGenSCAD.IntPairStringClosure(nodeFormat), item1, item2);
        }

        /// <summary>
        /// Two values are equal only when they share a variant tag and all of their fields match. A
        /// null argument gives false.
        /// </summary>
        public bool Equals(CodeGenSCAD.TwoSAT? obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Tag is read from both objects before any cast. The casts below are only
                    // reached when the tags match, so they rely on each tag standing for exactly
                    // one subclass.
                    int thisTag = this.Tag;
                    int otherTag = obj.Tag;

                    // A different tag means a different variant. For example, a NodeOrder never
                    // equals a BufOrd, even if both print the same text.
                    if (thisTag == otherTag)
                    {
                        TwoSAT current = this;
                        if (current is CodeGenSCAD.TwoSAT.BufOrd)
                        {
                            CodeGenSCAD.TwoSAT.BufOrd thisBuf = (CodeGenSCAD.TwoSAT.BufOrd) this;
                            CodeGenSCAD.TwoSAT.BufOrd otherBuf = (CodeGenSCAD.TwoSAT.BufOrd) obj;
                            // This check uses ordinal string equality. The second string is only
                            // compared when the first strings match.
                            if (System.String.Equals(thisBuf.item1, otherBuf.item1))
                            {
                                return System.String.Equals(thisBuf.item2, otherBuf.item2);
                            }
                            else
                            {
                                return false;
                            }
                        }

                        if (current is CodeGenSCAD.TwoSAT.Equat)
                        {
                            CodeGenSCAD.TwoSAT.Equat thisEquat = (CodeGenSCAD.TwoSAT.Equat) this;
                            CodeGenSCAD.TwoSAT.Equat otherEquat = (CodeGenSCAD.TwoSAT.Equat) obj;
                            // F# structural equality compares the two tuples element by element.
                            // For example, (1, 2) equals a separate tuple (1, 2) even though they
                            // are different objects.
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Tuple<int, int>>(thisEquat.item1, otherEquat.item1))
                            {
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Tuple<string, string>>(thisEquat.item2, otherEquat.item2);
                            }
                            else
                            {
                                return false;
                            }
                        }

                        // This cast can only be reached when the tags match and neither earlier
                        // type test succeeded, so both objects are handled as NodeOrder.
                        CodeGenSCAD.TwoSAT.NodeOrder thisNode = (CodeGenSCAD.TwoSAT.NodeOrder) this;
                        CodeGenSCAD.TwoSAT.NodeOrder otherNode = (CodeGenSCAD.TwoSAT.NodeOrder) obj;
                        return (thisNode.item1 == otherNode.item1) && (thisNode.item2 == otherNode.item2);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // This branch is true only when obj is also null.
                return !(obj != null);
            }
        }

        /// <summary>
        /// This override is sealed, so no variant can replace it. Every object comparison goes
        /// through the typed Equals above.
        /// </summary>
        public sealed override bool Equals(object? obj)
        {
            // The as operator gives null both for a null argument and for an object that is not a
            // TwoSAT, and either case returns false below.
            CodeGenSCAD.TwoSAT? other = obj as CodeGenSCAD.TwoSAT;
            if (other != null)
            {
                CodeGenSCAD.TwoSAT candidate = other;
                return this.Equals(candidate);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Debugger proxy for NodeOrder. It shows the two hidden readonly fields as the Item1 and
        /// Item2 properties.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class NodeOrderView
        {
            /// <summary>
            /// This field holds the instance being inspected. It is hidden itself, so the debugger
            /// lists only the two item properties.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal CodeGenSCAD.TwoSAT.NodeOrder _obj;
            /// <summary>
            /// The debugger calls this constructor with the value it is showing. The same trimming
            /// hint keeps the members of TwoSAT that this proxy reads.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGenSCAD.TwoSAT))]
            public NodeOrderView(CodeGenSCAD.TwoSAT.NodeOrder obj) { _obj = obj; }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item1 { [System.Diagnostics.DebuggerNonUserCode] get { return _obj.item1; } }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item2 { [System.Diagnostics.DebuggerNonUserCode] get { return _obj.item2; } }
        }

        /// <summary>
        /// Debugger proxy for BufOrd. It reads item1 and item2 directly, which it can do because
        /// those fields are internal.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class BufferOrderView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal CodeGenSCAD.TwoSAT.BufOrd _obj;
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGenSCAD.TwoSAT))]
            public BufferOrderView(CodeGenSCAD.TwoSAT.BufOrd obj) { _obj = obj; }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string Item1 { [System.Diagnostics.DebuggerNonUserCode] get { return _obj.item1; } }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string Item2 { [System.Diagnostics.DebuggerNonUserCode] get { return _obj.item2; } }
        }

        /// <summary>
        /// Debugger proxy for Equat. It shows the node tuple and the buffer tuple as whole values
        /// and does not split them into ints and strings.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class EquivalenceView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal CodeGenSCAD.TwoSAT.Equat _obj;
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGenSCAD.TwoSAT))]
            public EquivalenceView(CodeGenSCAD.TwoSAT.Equat obj) { _obj = obj; }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public System.Tuple<int, int> Item1 { [System.Diagnostics.DebuggerNonUserCode] get { return _obj.item1; } }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public System.Tuple<string, string> Item2 { [System.Diagnostics.DebuggerNonUserCode] get { return _obj.item2; } }
        }
    }

    /// <summary>
    /// This closure is the last step of the NodeOrder formatter. It passes the second int to the
    /// inner function, which returns the finished string.
    /// </summary>
    [System.Serializable]
    internal sealed class IntStringClosure : Microsoft.FSharp.Core.FSharpFunc<int, string>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, string> Inner;
        [System.Diagnostics.DebuggerNonUserCode]
        internal IntStringClosure(Microsoft.FSharp.Core.FSharpFunc<int, string> inner) { this.Inner = inner; }
        public override string Invoke(int value) { return Inner.Invoke(value); }
    }

    /// <summary>
    /// This wrapper lets the NodeOrder formatter, a function from int to int to string, be applied
    /// one int at a time.
    /// </summary>
    [System.Serializable]
    internal sealed class IntPairStringClosure : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>> Inner;
        [System.Diagnostics.DebuggerNonUserCode]
        internal IntPairStringClosure(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>> inner) { this.Inner = inner; }
        /// <summary>
        /// Applies the first int and wraps the function that remains, so the next Invoke call takes
        /// the second int.
        /// </summary>
        public override Microsoft.FSharp.Core.FSharpFunc<int, string> Invoke(int value)
        {
            Microsoft.FSharp.Core.FSharpFunc<int, string> rest = Inner.Invoke(value);
            return new CodeGenSCAD.IntStringClosure(rest);
        }
    }

    /// <summary>
    /// This closure is the last step of the BufOrd formatter. It passes the second string through
    /// and returns the result.
    /// </summary>
    [System.Serializable]
    internal sealed class InnerStringClosure : Microsoft.FSharp.Core.FSharpFunc<string, string>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, string> Inner;
        [System.Diagnostics.DebuggerNonUserCode]
        internal InnerStringClosure(Microsoft.FSharp.Core.FSharpFunc<string, string> inner) { this.Inner = inner; }
        public override string Invoke(string value) { return Inner.Invoke(value); }
    }

    /// <summary>
    /// This wrapper is the entry point of the BufOrd formatter, taking a string and then another
    /// string.
    /// </summary>
    [System.Serializable]
    internal sealed class StringCurryClosure : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> Inner;
        [System.Diagnostics.DebuggerNonUserCode]
        internal StringCurryClosure(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> inner) { this.Inner = inner; }
        public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string value)
        {
            Microsoft.FSharp.Core.FSharpFunc<string, string> rest = Inner.Invoke(value);
            return new CodeGenSCAD.InnerStringClosure(rest);
        }
    }

    /// <summary>
    /// This closure is the last step of the Equat formatter. It receives the second buffer name and
    /// returns the finished text.
    /// </summary>
    [System.Serializable]
    internal sealed class StringTailClosure : Microsoft.FSharp.Core.FSharpFunc<string, string>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, string> Inner;
        [System.Diagnostics.DebuggerNonUserCode]
        internal StringTailClosure(Microsoft.FSharp.Core.FSharpFunc<string, string> inner) { this.Inner = inner; }
        public override string Invoke(string value) { return Inner.Invoke(value); }
    }

    /// <summary>
    /// This is the third step of the Equat formatter. It applies the first buffer name and passes
    /// what remains to StringTailClosure.
    /// </summary>
    [System.Serializable]
    internal sealed class StringCurryTailClosure : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> Inner;
        [System.Diagnostics.DebuggerNonUserCode]
        internal StringCurryTailClosure(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> inner) { this.Inner = inner; }
        public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string value)
        {
            Microsoft.FSharp.Core.FSharpFunc<string, string> rest = Inner.Invoke(value);
            return new CodeGenSCAD.StringTailClosure(rest);
        }
    }

    /// <summary>
    /// This is the second step of the Equat formatter. It applies the second node number and hands
    /// over to StringCurryTailClosure.
    /// </summary>
    [System.Serializable]
    internal sealed class IntStringCurryClosure : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> Inner;
        [System.Diagnostics.DebuggerNonUserCode]
        internal IntStringCurryClosure(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> inner) { this.Inner = inner; }
        public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> Invoke(int value)
        {
            Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> rest = Inner.Invoke(value);
            return new CodeGenSCAD.StringCurryTailClosure(rest);
        }
    }

    /// <summary>
    /// This wrapper is the entry point of the Equat formatter, used with the four-argument
    /// InvokeFast.
    /// </summary>
    [System.Serializable]
    internal sealed class IntIntStringCurryClosure : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>> Inner;
        [System.Diagnostics.DebuggerNonUserCode]
        internal IntIntStringCurryClosure(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>> inner) { this.Inner = inner; }
        /// <summary>
        /// Applies node1, then wraps the function that still takes three arguments in
        /// IntStringCurryClosure.
        /// </summary>
        public override Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> Invoke(int value)
        {
            Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> rest = Inner.Invoke(value);
            return new CodeGenSCAD.IntStringCurryClosure(rest);
        }
    }

    /// <summary>
    /// An F# type function, which is a value that is generic over a type parameter. Specialize
    /// picks the type argument each time it is called.
    /// </summary>
    [System.Serializable]
    internal sealed class TypeFunc : Microsoft.FSharp.Core.FSharpTypeFunc
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal TypeFunc() { }
        [System.Diagnostics.DebuggerNonUserCode]
        public override object Specialize<T>() { return new CodeGenSCAD.FirstTypeFunc<T>(this); }
        /// <summary>
        /// A single shared instance that is created once when the type is first used.
        /// </summary>
        internal static readonly CodeGenSCAD.TypeFunc Instance = new CodeGenSCAD.TypeFunc();
    }

    [System.Serializable]
    internal sealed partial class FirstTypeFunc<a> : Microsoft.FSharp.Core.FSharpTypeFunc
    {
        /// <summary>
        /// Holds the TypeFunc that created this specialization, which is set by the constructor
        /// below.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public CodeGenSCAD.TypeFunc Network;
        [System.Diagnostics.DebuggerNonUserCode]
        internal FirstTypeFunc(CodeGenSCAD.TypeFunc typeFunc) { Network = typeFunc; }
    }
}
