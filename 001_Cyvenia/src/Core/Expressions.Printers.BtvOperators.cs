using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Microsoft.FSharp.Core;
namespace Cyvenia.Core {
public static partial class Expressions {
    [Serializable]
    internal sealed class DotInfixPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right;
        [DebuggerNonUserCode]
        internal DotInfixPrinter(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right) {
            this.Left = Left;
            this.Right = Right;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnInfix(10, ".", Left, Right, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class TypeAnnotationPrinter2 : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right;
        [DebuggerNonUserCode]
        internal TypeAnnotationPrinter2(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right) {
            this.Left = Left;
            this.Right = Right;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class ConstPrinter : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> prnFn;
        [DebuggerNonUserCode]
        internal ConstPrinter(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> prnFn) {
            this.prnFn = prnFn;
        }
        public override Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> Invoke(int precOut) {
            return prnFn;
        }
    }
    [Serializable]
    internal sealed class LiteralApplier : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public string Text;
        [DebuggerNonUserCode]
        internal LiteralApplier(string Text) {
            this.Text = Text;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            return strFn.Invoke(Text);
        }
    }
    [Serializable]
    internal sealed class PrintFnPrecedenceWrapper : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> prnFn;
        [DebuggerNonUserCode]
        internal PrintFnPrecedenceWrapper(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> prnFn) {
            this.prnFn = prnFn;
        }
        public override Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> Invoke(int precOut) {
            return prnFn;
        }
    }
    [Serializable]
    internal sealed class Nat2BvPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Elements;
        [DebuggerNonUserCode]
        internal Nat2BvPrinter(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Elements) {
            this.Elements = Elements;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnFun("nat2bv", Elements, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class IntLiteral : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public string Text;
        [DebuggerNonUserCode]
        internal IntLiteral(string Text) {
            this.Text = Text;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            return strFn.Invoke(Text);
        }
    }
    [Serializable]
    internal sealed class IntPrinterLift : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> prnFn;
        [DebuggerNonUserCode]
        internal IntPrinterLift(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> prnFn) {
            this.prnFn = prnFn;
        }
        public override Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> Invoke(int precOut) {
            return prnFn;
        }
    }
    [Serializable]
    internal sealed class Int2BvPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Elements;
        [DebuggerNonUserCode]
        internal Int2BvPrinter(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Elements) {
            this.Elements = Elements;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnFun("int2bv", Elements, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class BoolExprPrinterSelector : Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> {
        [DebuggerNonUserCode]
        internal BoolExprPrinterSelector() {
        }
        public override Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Invoke(Cyvenia.Core.Expressions.BoolExpr x) {
            return x.pprinter;
        }
        internal static readonly Cyvenia.Core.Expressions.BoolExprPrinterSelector Instance = new global::Cyvenia.Core.Expressions.BoolExprPrinterSelector();
    }
    [Serializable]
    internal sealed class BoolTupPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Elements;
        [DebuggerNonUserCode]
        internal BoolTupPrinter(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Elements) {
            this.Elements = Elements;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnFun("tup2bv", Elements, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class Arr2BvPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Elements;
        [DebuggerNonUserCode]
        internal Arr2BvPrinter(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Elements) {
            this.Elements = Elements;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnFun("arr2bv", Elements, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class NegPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> arg;
        [DebuggerNonUserCode]
        internal NegPrinter(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> arg) {
            this.arg = arg;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnPrefix(20, "!", arg, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class AndInfixPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right;
        [DebuggerNonUserCode]
        internal AndInfixPrinter(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right) {
            this.Left = Left;
            this.Right = Right;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnInfix(60, "&", Left, Right, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class DisjPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right;
        [DebuggerNonUserCode]
        internal DisjPrinter(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right) {
            this.Left = Left;
            this.Right = Right;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnInfix(80, "|", Left, Right, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class ImplPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right;
        [DebuggerNonUserCode]
        internal ImplPrinter(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right) {
            this.Left = Left;
            this.Right = Right;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnInfix(90, "->", Left, Right, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class EqvPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right;
        [DebuggerNonUserCode]
        internal EqvPrinter(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right) {
            this.Left = Left;
            this.Right = Right;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnInfix(100, "<->", Left, Right, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed class AppendPrinter : OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right;
        [DebuggerNonUserCode]
        internal AppendPrinter(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Left, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> Right) {
            this.Left = Left;
            this.Right = Right;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int precOut, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
            global::Cyvenia.Core.Printer.prnInfix(30, "@", Left, Right, precOut, strFn);
            return null;
        }
    }
    [Serializable]
    internal sealed partial class SegmentStartText : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public string Text;
        [DebuggerNonUserCode]
        internal SegmentStartText(string Text) {
            this.Text = Text;
        }
    }
}
}
