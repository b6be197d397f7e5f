/*
 * Builds deferred XML printers for real-valued expressions. Each nested class is an F# function
 * value that stores the parts of one element and, only when invoked with a string sink, hands them
 * to the Printer helpers to write text. Child printers have the same function type, so a whole
 * expression tree can be built as nested closures first and written out later through whatever
 * sink the caller supplies. Fifteen classes differ only in the fixed tag they pass to
 * Printer.PrnXMLElem, PrintListFunc wraps Printer.PrnList for a sequence of printers, and
 * CaseArmFormatter turns a guard-and-value pair into a printer through PrnXMLRealCase.
 * Construction writes nothing, and every Invoke reads the fields as they stand at that moment.
 */
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;

namespace Cyvenia.Systems
{
    public static partial class AifPrinter
    {
        /// <summary>
        /// Wraps a list of printers so the list can be passed wherever a single printer is
        /// expected, for example as one entry in another element's children.
        /// </summary>
        internal sealed class PrintListFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// This field is public and mutable, and Invoke reads it on each call rather than
            /// capturing it once, so replacing it after construction changes what the next Invoke
            /// writes.
            /// </summary>
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            internal PrintListFunc(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }

            /// <summary>
            /// Can be called any number of times with the same or different sinks. Each call
            /// forwards the stored list and the given sink to Printer.PrnList and keeps no state
            /// between calls.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnList(seqL, strFn);
                // Compiled F# code represents the unit value as null, so returning null is how
                // this override gives unit back to F# callers.
                return null;
            }
        }

        /// <summary>
        /// Printer for a "var" element. The class name does not match the tag, so search by the
        /// string literal below when looking for where a tag is produced.
        /// </summary>
        internal sealed class RealVarXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Name-and-value pairs passed unchanged to Printer.PrnXMLElem. This class neither
            /// checks nor transforms them.
            /// </summary>
            public FSharpList<Tuple<string, string>> attributes;
            /// <summary>
            /// Each child is itself a printer of the same function type, which is what lets
            /// elements nest. The tree is built from the leaves upward and printed from the root.
            /// </summary>
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal RealVarXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// Only the tag string is fixed by the class. The attributes, children and sink are
            /// forwarded as they are, and the null-for-unit return applies as in PrintListFunc.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("var", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same shape as RealVarXml, emitting tag "realConst". Among all these element classes,
        /// only the literal handed to Printer.PrnXMLElem differs.
        /// </summary>
        internal sealed class RealConstElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal RealConstElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("realConst", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "realOfNat". As in its siblings, nothing about the children is inspected here,
        /// so any checks on what they hold belong to whoever builds the list.
        /// </summary>
        internal sealed class RealOfNatElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal RealOfNatElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("realOfNat", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "realOfInt"; apart from that literal it is interchangeable with
        /// RealOfNatElementFunc.
        /// </summary>
        internal sealed class RealOfIntElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal RealOfIntElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("realOfInt", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "add". The children list is passed on in the order given, and this class does
        /// not reorder operands.
        /// </summary>
        internal sealed class AddElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AddElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("add", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "sub". Operands are forwarded in list order, so whoever builds this instance
        /// decides which child comes first.
        /// </summary>
        internal sealed class RealSubXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal RealSubXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("sub", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "mul", with the same fields and forwarding as the other element printers.
        /// </summary>
        internal sealed class MulElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal MulElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("mul", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "div". As with "sub", operand order comes only from how the children list was
        /// built.
        /// </summary>
        internal sealed class DivElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal DivElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("div", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "der". Any rule on how many children it should have is not enforced here.
        /// </summary>
        internal sealed class DerElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal DerElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("der", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "sin". The class name follows the RealSubXml pattern rather than the
        /// ElementFunc suffix.
        /// </summary>
        internal sealed class RealSinXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal RealSinXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("sin", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "cos", otherwise identical to RealSinXml.
        /// </summary>
        internal sealed class CosElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal CosElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("cos", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "exp"; attributes and children are forwarded unchanged.
        /// </summary>
        internal sealed class ExpElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal ExpElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("exp", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "log"; attributes and children are forwarded unchanged.
        /// </summary>
        internal sealed class LogElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal LogElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("log", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "ite". The children are forwarded in list order with no check on their number
        /// or kind.
        /// </summary>
        internal sealed class IteElementFunc : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal IteElementFunc(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("ite", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits tag "default". The name suggests this is meant to sit alongside the case-arm
        /// printers from CaseArmFormatter, but only the tag is fixed here.
        /// </summary>
        internal sealed class CaseDefaultXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal CaseDefaultXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("default", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Function from a guard-and-value pair to a printer, shaped so it can be mapped over a
        /// list of case arms to turn each arm into a child printer.
        /// </summary>
        internal sealed class CaseArmFormatter : FSharpFunc<Tuple<BoolExpr, RealExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// The class holds no fields, so one shared instance can serve every call.
            /// </summary>
            internal static readonly CaseArmFormatter Instance = new CaseArmFormatter();

            internal CaseArmFormatter()
            {
            }

            /// <summary>
            /// Only unpacks the tuple: Item1 is the guard and Item2 the value. What is written for
            /// the arm is decided by PrnXMLRealCase, and nothing is printed until the returned
            /// printer is invoked with a sink.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, RealExpr> tupledArg)
            {
                BoolExpr guard = tupledArg.Item1;
                RealExpr value = tupledArg.Item2;
                return PrnXMLRealCase(guard, value);
            }
        }
    }
}
