/*
 * Builds the semantic values for the reductions of an FSharp.Text.Parsing parser: name
 * definitions, name lists, storage kinds, scalar and composite types, flow-tagged names and
 * declaration lists. Each action overrides Invoke. It reads the values already reduced for the
 * rule's symbols by 1-based position through IParseState.GetInput, unboxes them to the expected
 * types, and returns the new value boxed as object. The parser then passes that value on to
 * whichever rule consumes it. Small results feed larger ones: name, type and flow-pair lists grow
 * by prepending onto lists from inner reductions, and DeclListBuilder turns a storage kind, a type
 * and a flow-pair list into name–declaration pairs. The parse-state actions are reached through a
 * static Instance, while the two declaration mappers carry a storage kind and a type in fields.
 */
using System;
using Microsoft.FSharp.Core;

namespace Cyvenia.Quartz
{
    public static partial class Parser
    {
        internal sealed partial class DefinitionMapAdder : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Reads the defined name at position 2, its parameter names at 4, the body expression
            /// at 7 and the map of definitions reduced so far at 9. It returns that map with the
            /// name bound to a (parameters, body) tuple. FSharpMap.Add returns a new map and
            /// replaces any existing binding for the key. The map at 9 comes from symbols after
            /// this definition, so a name defined twice keeps its earlier definition: with f first
            /// as ([x], body1) and later as ([y], body2), the inner map holds f→([y], body2), and
            /// this Add overwrites it with ([x], body1).
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                // UnboxGeneric throws a cast exception if a symbol's value has another type, so
                // the positions read here must stay aligned with the grammar rule that this action
                // is bound to.
                global::Cyvenia.Core.Names.QName item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(2));
                // Positions 1, 3, 5, 6 and 8 of the rule are never read, so their symbols
                // contribute nothing to the value built here.
                Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName> item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>>(parseState.GetInput(4));
                UtyExprs.UtyExpr item3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(7));
                Microsoft.FSharp.Collections.FSharpMap<Cyvenia.Core.Names.QName, global::System.Tuple<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>, UtyExprs.UtyExpr>> item4 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpMap<Cyvenia.Core.Names.QName, global::System.Tuple<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>, UtyExprs.UtyExpr>>>(parseState.GetInput(9));
                // The parameter list is paired with the body. EmptyDefinitionMapAdder builds the
                // same tuple shape with an empty list, so consumers of the map see one value type
                // whether or not parameters were written.
                global::System.Tuple<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>, UtyExprs.UtyExpr> value = new global::System.Tuple<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>, UtyExprs.UtyExpr>(item2, item3);
                return item4.Add(item, value);
            }

            /// <summary>
            /// One shared object is enough because Invoke takes all its input from the parse state
            /// passed in.
            /// </summary>
            internal static readonly DefinitionMapAdder Instance = new DefinitionMapAdder();
        }

        /// <summary>
        /// Handles the definition form without parameters: the name is at position 2, the body at 4
        /// and the map of definitions that follow at 6. The parameter list is stored as
        /// FSharpList.Empty, so code that reads the tuple can iterate it the same way as for the
        /// parameterised form.
        /// </summary>
        [Serializable]
        internal sealed class EmptyDefinitionMapAdder : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EmptyDefinitionMapAdder()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::Cyvenia.Core.Names.QName item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(2));
                UtyExprs.UtyExpr item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(4));
                Microsoft.FSharp.Collections.FSharpMap<Cyvenia.Core.Names.QName, global::System.Tuple<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>, UtyExprs.UtyExpr>> item3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpMap<Cyvenia.Core.Names.QName, global::System.Tuple<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>, UtyExprs.UtyExpr>>>(parseState.GetInput(6));
                Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName> empty = Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>.Empty;
                global::System.Tuple<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>, UtyExprs.UtyExpr> value = new global::System.Tuple<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>, UtyExprs.UtyExpr>(empty, item2);
                // As in DefinitionMapAdder, an existing binding for the same name in the inner map
                // is replaced, so the earlier definition in the input wins.
                return item3.Add(item, value);
            }

            internal static readonly EmptyDefinitionMapAdder Instance = new EmptyDefinitionMapAdder();
        }

        /// <summary>
        /// Takes the identifier at position 1 and returns whatever Names.InsertName yields for it
        /// as this rule's value.
        /// </summary>
        [Serializable]
        internal sealed class NameInserter : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NameInserter()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                // The direct string cast requires that token's value to be a string, or the
                // reduction throws InvalidCastException.
                string item = (string)parseState.GetInput(1);
                return global::Cyvenia.Core.Names.InsertName(item);
            }

            internal static readonly NameInserter Instance = new NameInserter();
        }

        /// <summary>
        /// Builds the BasicName case of QName from the number at position 1.
        /// </summary>
        [Serializable]
        internal sealed class BasicNameFactory : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BasicNameFactory()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                // A direct unbox to int needs the boxed value to be exactly an int; a boxed long
                // or short here would throw InvalidCastException rather than convert.
                int basicNo = (int)parseState.GetInput(1);
                return global::Cyvenia.Core.Names.QName.NewBasicName(basicNo);
            }

            internal static readonly BasicNameFactory Instance = new BasicNameFactory();
        }

        /// <summary>
        /// Base case of the name list: the final name in the input becomes a one-element list, and
        /// NameListPrepender later conses the earlier names onto it.
        /// </summary>
        [Serializable]
        internal sealed class SingleNameList : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SingleNameList()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::Cyvenia.Core.Names.QName item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
                return Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>.Cons(item, Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>.Empty);
            }

            internal static readonly SingleNameList Instance = new SingleNameList();
        }

        /// <summary>
        /// Recursive case: the name at position 1 goes in front of the list reduced at position 3,
        /// and position 2 is not read. The inner list covers later names, so prepending keeps
        /// source order: for a, b, c the reductions give [c], then [b; c], then [a; b; c].
        /// </summary>
        [Serializable]
        internal sealed class NameListPrepender : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NameListPrepender()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::Cyvenia.Core.Names.QName item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
                Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName> item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>>(parseState.GetInput(3));
                return Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Names.QName>.Cons(item, item2);
            }

            internal static readonly NameListPrepender Instance = new NameListPrepender();
        }

        /// <summary>
        /// This provider and the two after it read nothing from the parse state. The rule that
        /// matched is their only input, and each returns one fixed Declarations.Storage case: Event
        /// here, then Memorized and Continuous.
        /// </summary>
        [Serializable]
        internal sealed class EventStorageProvider : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EventStorageProvider()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                return global::Cyvenia.Core.Declarations.Storage.Event;
            }

            internal static readonly EventStorageProvider Instance = new EventStorageProvider();
        }

        [Serializable]
        internal sealed class MemorizedStorageProvider : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MemorizedStorageProvider()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                return global::Cyvenia.Core.Declarations.Storage.Memorized;
            }

            internal static readonly MemorizedStorageProvider Instance = new MemorizedStorageProvider();
        }

        [Serializable]
        internal sealed class ContinuousStorageProvider : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ContinuousStorageProvider()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                return global::Cyvenia.Core.Declarations.Storage.Continuous;
            }

            internal static readonly ContinuousStorageProvider Instance = new ContinuousStorageProvider();
        }

        /// <summary>
        /// Type keywords that take no parameters map straight to QType cases, Qbool here and Qreal
        /// in the next provider.
        /// </summary>
        [Serializable]
        internal sealed class BoolTypeProvider : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BoolTypeProvider()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                return global::Cyvenia.Core.Types.QType.Qbool;
            }

            internal static readonly BoolTypeProvider Instance = new BoolTypeProvider();
        }

        [Serializable]
        internal sealed class RealTypeProvider : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RealTypeProvider()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                return global::Cyvenia.Core.Types.QType.Qreal;
            }

            internal static readonly RealTypeProvider Instance = new RealTypeProvider();
        }

        /// <summary>
        /// A null FSharpOption is how F# represents None, so this builds a bitvector type with no
        /// width; SizedBitvectorTypeFactory builds the Some form.
        /// </summary>
        [Serializable]
        internal sealed class UnsizedBitvectorTypeProvider : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UnsizedBitvectorTypeProvider()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                return global::Cyvenia.Core.Types.QType.NewQbtv(null);
            }

            internal static readonly UnsizedBitvectorTypeProvider Instance = new UnsizedBitvectorTypeProvider();
        }

        [Serializable]
        internal sealed class SizedBitvectorTypeFactory : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SizedBitvectorTypeFactory()
            {
            }

            /// <summary>
            /// Reads the width expression at position 3 and reduces it to an int with
            /// Parser.StaticEval2Int, which also receives Parser.ParsedLineNo. That static field is
            /// read when this reduction runs, so it holds whatever the parser has stored there at
            /// that moment.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(3));
                // The Some wrapper keeps a written width apart from the unsized None form, even
                // when the width evaluates to 0.
                FSharpOption<int> some = FSharpOption<int>.Some(Parser.StaticEval2Int<int>(Parser.ParsedLineNo, item));
                return global::Cyvenia.Core.Types.QType.NewQbtv(some);
            }

            internal static readonly SizedBitvectorTypeFactory Instance = new SizedBitvectorTypeFactory();
        }

        /// <summary>
        /// This is the unsized natural type: the null size option stands for None, as it does in
        /// UnsizedBitvectorTypeProvider.
        /// </summary>
        [Serializable]
        internal sealed class NaturalTypeProvider : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NaturalTypeProvider()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                return global::Cyvenia.Core.Types.QType.NewQnat(null);
            }

            internal static readonly NaturalTypeProvider Instance = new NaturalTypeProvider();
        }

        [Serializable]
        internal sealed class SizedNaturalTypeFactory : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SizedNaturalTypeFactory()
            {
            }

            /// <summary>
            /// Unlike the bitvector width, the size expression at position 3 is evaluated by
            /// StaticEvalBL into a list of booleans. Qnat stores that list, not an int, as its Some
            /// payload.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(3));
                FSharpOption<Microsoft.FSharp.Collections.FSharpList<bool>> some = FSharpOption<Microsoft.FSharp.Collections.FSharpList<bool>>.Some(Parser.StaticEvalBL<int>(Parser.ParsedLineNo, item));
                return global::Cyvenia.Core.Types.QType.NewQnat(some);
            }

            internal static readonly SizedNaturalTypeFactory Instance = new SizedNaturalTypeFactory();
        }

        /// <summary>
        /// This is the unsized counterpart of SizedIntegerTypeFactory, with None given as null.
        /// </summary>
        [Serializable]
        internal sealed class IntegerTypeProvider : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IntegerTypeProvider()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                return global::Cyvenia.Core.Types.QType.NewQint(null);
            }

            internal static readonly IntegerTypeProvider Instance = new IntegerTypeProvider();
        }

        [Serializable]
        internal sealed class SizedIntegerTypeFactory : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SizedIntegerTypeFactory()
            {
            }

            /// <summary>
            /// Evaluates the size exactly as SizedNaturalTypeFactory does; the two differ only in
            /// building Qint instead of Qnat.
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(3));
                FSharpOption<Microsoft.FSharp.Collections.FSharpList<bool>> some = FSharpOption<Microsoft.FSharp.Collections.FSharpList<bool>>.Some(Parser.StaticEvalBL<int>(Parser.ParsedLineNo, item));
                return global::Cyvenia.Core.Types.QType.NewQint(some);
            }

            internal static readonly SizedIntegerTypeFactory Instance = new SizedIntegerTypeFactory();
        }

        /// <summary>
        /// Wraps the type list reduced at position 2 into Qtup unchanged. This action checks no
        /// length: TypePairList builds lists of exactly two types, and TypeListPrepender only grows
        /// them.
        /// </summary>
        [Serializable]
        internal sealed class TupleTypeFactory : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TupleTypeFactory()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Types.QType> item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Types.QType>>(parseState.GetInput(2));
                return global::Cyvenia.Core.Types.QType.NewQtup(item);
            }

            internal static readonly TupleTypeFactory Instance = new TupleTypeFactory();
        }

        [Serializable]
        internal sealed class ArrayTypeFactory : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ArrayTypeFactory()
            {
            }

            /// <summary>
            /// Evaluates the length expression at position 2 to an int with StaticEval2Int and
            /// pairs it with the element type at position 4. For an expression evaluating to 4 and
            /// an element type of Qbool, the result is Qarr(4, Qbool).
            /// </summary>
            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                UtyExprs.UtyExpr item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(2));
                global::Cyvenia.Core.Types.QType item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Types.QType>(parseState.GetInput(4));
                // The length is evaluated while the tuple is built, before Qarr is made, so if
                // StaticEval2Int throws, the reduction yields no type at all.
                global::System.Tuple<int, global::Cyvenia.Core.Types.QType> item3 = new global::System.Tuple<int, global::Cyvenia.Core.Types.QType>(Parser.StaticEval2Int<int>(Parser.ParsedLineNo, item), item2);
                return global::Cyvenia.Core.Types.QType.NewQarr(item3);
            }

            internal static readonly ArrayTypeFactory Instance = new ArrayTypeFactory();
        }

        /// <summary>
        /// Base case of the type list: the types at positions 1 and 3 become a two-element list in
        /// source order. Any list built on this base therefore holds at least two types.
        /// </summary>
        [Serializable]
        internal sealed class TypePairList : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TypePairList()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::Cyvenia.Core.Types.QType item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Types.QType>(parseState.GetInput(1));
                global::Cyvenia.Core.Types.QType item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Types.QType>(parseState.GetInput(3));
                return Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Types.QType>.Cons(item, Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Types.QType>.Cons(item2, Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Types.QType>.Empty));
            }

            internal static readonly TypePairList Instance = new TypePairList();
        }

        /// <summary>
        /// Puts the type at position 1 in front of the list reduced at position 3, keeping source
        /// order. For t1, t2, t3 the pair base gives [t2; t3], and this action then gives [t1; t2;
        /// t3].
        /// </summary>
        [Serializable]
        internal sealed class TypeListPrepender : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TypeListPrepender()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::Cyvenia.Core.Types.QType item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Types.QType>(parseState.GetInput(1));
                Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Types.QType> item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Types.QType>>(parseState.GetInput(3));
                return Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Types.QType>.Cons(item, item2);
            }

            internal static readonly TypeListPrepender Instance = new TypeListPrepender();
        }

        /// <summary>
        /// Tags the name at position 2 with Flow.Input. The tuple's order is (flow, name), and
        /// DeclTupleMapper splits it in that order; position 1 is not read.
        /// </summary>
        [Serializable]
        internal sealed class InputFlowPairFactory : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal InputFlowPairFactory()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::Cyvenia.Core.Names.QName item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(2));
                global::Cyvenia.Core.Declarations.Flow item2 = global::Cyvenia.Core.Declarations.Flow.Input;
                return new global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>(item2, item);
            }

            internal static readonly InputFlowPairFactory Instance = new InputFlowPairFactory();
        }

        /// <summary>
        /// Works like InputFlowPairFactory but tags the name with Flow.Output.
        /// </summary>
        [Serializable]
        internal sealed class OutputFlowPairFactory : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal OutputFlowPairFactory()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::Cyvenia.Core.Names.QName item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(2));
                global::Cyvenia.Core.Declarations.Flow item2 = global::Cyvenia.Core.Declarations.Flow.Output;
                return new global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>(item2, item);
            }

            internal static readonly OutputFlowPairFactory Instance = new OutputFlowPairFactory();
        }

        /// <summary>
        /// Reads the name from position 1 rather than 2, so the rule this action serves has the
        /// name as its first symbol. The name is tagged Flow.InOut.
        /// </summary>
        [Serializable]
        internal sealed class InOutFlowPairFactory : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal InOutFlowPairFactory()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::Cyvenia.Core.Names.QName item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Names.QName>(parseState.GetInput(1));
                global::Cyvenia.Core.Declarations.Flow item2 = global::Cyvenia.Core.Declarations.Flow.InOut;
                return new global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>(item2, item);
            }

            internal static readonly InOutFlowPairFactory Instance = new InOutFlowPairFactory();
        }

        /// <summary>
        /// Makes a one-element list from the flow pair at position 1. FlowPairSingletonList builds
        /// an identical value, but it is a separate class, so editing one leaves rules bound to the
        /// other unchanged.
        /// </summary>
        [Serializable]
        internal sealed class FlowPairToList : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FlowPairToList()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName> item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>(parseState.GetInput(1));
                return Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>.Cons(item, Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>.Empty);
            }

            internal static readonly FlowPairToList Instance = new FlowPairToList();
        }

        /// <summary>
        /// Prepends the pair at position 1 onto the list at position 3, keeping source order.
        /// FlowPairListCons builds the same value from the same positions.
        /// </summary>
        [Serializable]
        internal sealed class FlowPairListPrepender : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FlowPairListPrepender()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName> item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>(parseState.GetInput(1));
                Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>> item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>>(parseState.GetInput(3));
                return Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>.Cons(item, item2);
            }

            internal static readonly FlowPairListPrepender Instance = new FlowPairListPrepender();
        }

        [Serializable]
        internal sealed class FlowPairSingletonList : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FlowPairSingletonList()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName> item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>(parseState.GetInput(1));
                return Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>.Cons(item, Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>.Empty);
            }

            internal static readonly FlowPairSingletonList Instance = new FlowPairSingletonList();
        }

        [Serializable]
        internal sealed class FlowPairListCons : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FlowPairListCons()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName> item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>(parseState.GetInput(1));
                Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>> item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>>(parseState.GetInput(3));
                return Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>.Cons(item, item2);
            }

            internal static readonly FlowPairListCons Instance = new FlowPairListCons();
        }

        /// <summary>
        /// Per-element function that DeclListBuilder passes to ListModule.Map. It holds the storage
        /// kind and the type shared by one declaration and turns each (flow, name) pair into (name,
        /// Decl). It has no Instance because a new one is made for each declaration, carrying that
        /// declaration's fields.
        /// </summary>
        [Serializable]
        internal sealed class DeclTupleMapper : FSharpFunc<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>, global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Declarations.Decl>>
        {
            /// <summary>
            /// Set by the constructor and copied into every Decl this mapper produces.
            /// </summary>
            public global::Cyvenia.Core.Declarations.Storage DeclStorage;

            public global::Cyvenia.Core.Types.QType DeclType;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeclTupleMapper(global::Cyvenia.Core.Declarations.Storage declStorage, global::Cyvenia.Core.Types.QType declType)
            {
                this.DeclStorage = declStorage;
                this.DeclType = declType;
            }

            public override global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Declarations.Decl> Invoke(global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName> tupledArg)
            {
                global::Cyvenia.Core.Declarations.Flow item = tupledArg.Item1;
                global::Cyvenia.Core.Names.QName item2 = tupledArg.Item2;
                // The name moves to the first slot so the result pairs can be keyed by name; Decl
                // receives flow, storage and type in that order.
                return new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Declarations.Decl>(item2, new global::Cyvenia.Core.Declarations.Decl(item, DeclStorage, DeclType));
            }
        }

        /// <summary>
        /// Combines the storage kind at position 1, the type at 2 and the flow-pair list at 3 into
        /// a list of (name, Decl) pairs.
        /// </summary>
        [Serializable]
        internal sealed class DeclListBuilder : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeclListBuilder()
            {
            }

            public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
            {
                global::Cyvenia.Core.Declarations.Storage item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Declarations.Storage>(parseState.GetInput(1));
                global::Cyvenia.Core.Types.QType item2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Cyvenia.Core.Types.QType>(parseState.GetInput(2));
                Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>> item3 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>>>(parseState.GetInput(3));
                // ListModule.Map keeps order and length. Input x and output y with storage Event
                // and type Qbool give [(x, Decl(Input, Event, Qbool)); (y, Decl(Output, Event,
                // Qbool))]. An empty pair list yields an empty list, and a name repeated in the
                // input appears twice, because nothing here removes duplicates.
                return Microsoft.FSharp.Collections.ListModule.Map<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>, global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Declarations.Decl>>(new Parser.DeclTupleMapper(item, item2), item3);
            }

            internal static readonly DeclListBuilder Instance = new DeclListBuilder();
        }

        /// <summary>
        /// Maps (flow, name) pairs exactly as DeclTupleMapper does, but its constructor takes the
        /// type before the storage kind and keeps the storage in the field store. Decl is still
        /// built as flow, storage, type, so callers must pass arguments in this constructor's
        /// order.
        /// </summary>
        [Serializable]
        internal sealed class StoredDeclTupleMapper : FSharpFunc<global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName>, global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Declarations.Decl>>
        {
            public global::Cyvenia.Core.Types.QType DeclType;

            /// <summary>
            /// The attribute hides this field from debugger variable views, although it holds the
            /// storage kind copied into every Decl.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Cyvenia.Core.Declarations.Storage store;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StoredDeclTupleMapper(global::Cyvenia.Core.Types.QType declType, global::Cyvenia.Core.Declarations.Storage store)
            {
                this.DeclType = declType;
                this.store = store;
            }

            public override global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Declarations.Decl> Invoke(global::System.Tuple<global::Cyvenia.Core.Declarations.Flow, global::Cyvenia.Core.Names.QName> tupledArg)
            {
                global::Cyvenia.Core.Declarations.Flow item = tupledArg.Item1;
                global::Cyvenia.Core.Names.QName item2 = tupledArg.Item2;
                return new global::System.Tuple<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Declarations.Decl>(item2, new global::Cyvenia.Core.Declarations.Decl(item, store, DeclType));
            }
        }

        [Serializable]
        internal sealed partial class MemorizedDeclMapper : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MemorizedDeclMapper()
            {
            }
        }
    }
}
