/*
 * Function objects deriving from FSharpFunc, so they can be handed to any F# code that takes a
 * function value. Prepender closures cons BOT, FALSE, TRUE or a captured value onto a list of
 * THREE. Pair adapters unpack a tuple and call leq or inf, and predicates test a THREE value
 * against BOT, FALSE or TRUE. Lookup closures turn a map from lists of THREE to THREE into a
 * function, either over a fixed map or through a ref cell read at every call. Chains of wrappers
 * rebuild curried functions over string, int or THREE one argument at a time, with each stage
 * forwarding unchanged to the function it captured.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools;

public static partial class TernaryLogic
{
    /// <summary>
    /// Conses THREE.BOT onto the front of a list. The input list becomes the tail without being
    /// copied, so [FALSE; TRUE] becomes [BOT; FALSE; TRUE] and the original list is left as it was.
    /// </summary>
    [Serializable]
    internal sealed class PrependBot : FSharpFunc<FSharpList<THREE>, FSharpList<THREE>>
    {
        [DebuggerNonUserCode]
        internal PrependBot()
        {
        }

        public override FSharpList<THREE> Invoke(FSharpList<THREE> x)
        {
            return FSharpList<THREE>.Cons(THREE.BOT, x);
        }

        /// <summary>
        /// One shared instance is enough because the class has no fields, so every call with equal
        /// lists gives equal results.
        /// </summary>
        internal static readonly PrependBot Instance = new PrependBot();
    }

    /// <summary>
    /// Same as PrependBot but puts THREE.FALSE at the head, so [] becomes [FALSE].
    /// </summary>
    [Serializable]
    internal sealed class PrependFalse : FSharpFunc<FSharpList<THREE>, FSharpList<THREE>>
    {
        [DebuggerNonUserCode]
        internal PrependFalse()
        {
        }

        public override FSharpList<THREE> Invoke(FSharpList<THREE> x)
        {
            return FSharpList<THREE>.Cons(THREE.FALSE, x);
        }

        internal static readonly PrependFalse Instance = new PrependFalse();
    }

    /// <summary>
    /// Same as PrependBot but puts THREE.TRUE at the head, so [BOT] becomes [TRUE; BOT].
    /// </summary>
    [Serializable]
    internal sealed class PrependTrue : FSharpFunc<FSharpList<THREE>, FSharpList<THREE>>
    {
        [DebuggerNonUserCode]
        internal PrependTrue()
        {
        }

        public override FSharpList<THREE> Invoke(FSharpList<THREE> x)
        {
            return FSharpList<THREE>.Cons(THREE.TRUE, x);
        }

        internal static readonly PrependTrue Instance = new PrependTrue();
    }

    /// <summary>
    /// Adapts leq to take its two operands as one tuple. Item1 is always the first argument and
    /// Item2 the second, so the tuple (a, b) gives leq(a, b) and never leq(b, a).
    /// </summary>
    [Serializable]
    internal sealed class LeqPair : FSharpFunc<Tuple<THREE, THREE>, bool>
    {
        [DebuggerNonUserCode]
        internal LeqPair()
        {
        }

        public override bool Invoke(Tuple<THREE, THREE> tupledArg)
        {
            THREE a = tupledArg.Item1;
            THREE b = tupledArg.Item2;
            return leq(a, b);
        }

        internal static readonly LeqPair Instance = new LeqPair();
    }

    /// <summary>
    /// Tuple adapter for inf with the same argument order as LeqPair: (a, b) is passed on as inf(a,
    /// b).
    /// </summary>
    [Serializable]
    internal sealed class InfPair : FSharpFunc<Tuple<THREE, THREE>, THREE>
    {
        [DebuggerNonUserCode]
        internal InfPair()
        {
        }

        public override THREE Invoke(Tuple<THREE, THREE> tupledArg)
        {
            THREE a = tupledArg.Item1;
            THREE b = tupledArg.Item2;
            return inf(a, b);
        }

        internal static readonly InfPair Instance = new InfPair();
    }

    /// <summary>
    /// Two-argument predicate built on OptimizedClosures.FSharpFunc, so callers can pass both
    /// arguments in a single Invoke instead of applying them one at a time. The list x is ignored,
    /// and the result is true only when y equals THREE.BOT.
    /// </summary>
    [Serializable]
    internal sealed class IsBotValue :
        OptimizedClosures.FSharpFunc<FSharpList<THREE>, THREE, bool>
    {
        [DebuggerNonUserCode]
        internal IsBotValue()
        {
        }

        public override bool Invoke(FSharpList<THREE> x, THREE y)
        {
            THREE a = THREE.BOT;
            // Compares through F# generic equality via LanguagePrimitives.GenericEqualityComparer,
            // so the test goes through Equals on the THREE value.
            return y.Equals(a, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly IsBotValue Instance = new IsBotValue();
    }

    /// <summary>
    /// Same shape as IsBotValue, with x ignored, but the result is true only when y equals
    /// THREE.FALSE.
    /// </summary>
    [Serializable]
    internal sealed class IsFalseValue :
        OptimizedClosures.FSharpFunc<FSharpList<THREE>, THREE, bool>
    {
        [DebuggerNonUserCode]
        internal IsFalseValue()
        {
        }

        public override bool Invoke(FSharpList<THREE> x, THREE y)
        {
            THREE a = THREE.FALSE;
            return y.Equals(a, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly IsFalseValue Instance = new IsFalseValue();
    }

    /// <summary>
    /// Same shape as IsBotValue, with x ignored, but the result is true only when y equals
    /// THREE.TRUE.
    /// </summary>
    [Serializable]
    internal sealed class IsTrueValue :
        OptimizedClosures.FSharpFunc<FSharpList<THREE>, THREE, bool>
    {
        [DebuggerNonUserCode]
        internal IsTrueValue()
        {
        }

        public override bool Invoke(FSharpList<THREE> x, THREE y)
        {
            THREE a = THREE.TRUE;
            return y.Equals(a, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly IsTrueValue Instance = new IsTrueValue();
    }

    /// <summary>
    /// Computes the same test as IsBotValue: x is ignored and the result is true only when y is
    /// BOT.
    /// </summary>
    [Serializable]
    internal sealed class IsBotCheck :
        OptimizedClosures.FSharpFunc<FSharpList<THREE>, THREE, bool>
    {
        [DebuggerNonUserCode]
        internal IsBotCheck()
        {
        }

        public override bool Invoke(FSharpList<THREE> x, THREE y)
        {
            THREE a = THREE.BOT;
            return y.Equals(a, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly IsBotCheck Instance = new IsBotCheck();
    }

    /// <summary>
    /// Turns a fixed FSharpMap keyed by lists of THREE into a function. The map is captured once at
    /// construction, and because FSharpMap is immutable, nothing done elsewhere can change what
    /// this closure sees.
    /// </summary>
    [Serializable]
    internal sealed class MapLookup : FSharpFunc<FSharpList<THREE>, THREE>
    {
        public FSharpMap<FSharpList<THREE>, THREE> Table;

        [DebuggerNonUserCode]
        internal MapLookup(FSharpMap<FSharpList<THREE>, THREE> f)
        {
            this.Table = f;
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException when x is not a key, so every list this is
        /// applied to must already be in Table. List keys compare by structure, so a freshly built
        /// [TRUE; BOT] finds an entry stored under an equal list.
        /// </summary>
        public override THREE Invoke(FSharpList<THREE> x)
        {
            return Table[x];
        }
    }

    /// <summary>
    /// Tests only the first tuple component: (BOT, anyList) gives true and (TRUE, []) gives false.
    /// Item2 is read into b but never used.
    /// </summary>
    [Serializable]
    internal sealed class HeadIsBot : FSharpFunc<Tuple<THREE, FSharpList<THREE>>, bool>
    {
        [DebuggerNonUserCode]
        internal HeadIsBot()
        {
        }

        public override bool Invoke(Tuple<THREE, FSharpList<THREE>> tupledArg)
        {
            THREE a = tupledArg.Item1;
            FSharpList<THREE> b = tupledArg.Item2;
            THREE c = THREE.BOT;
            return a.Equals(c, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly HeadIsBot Instance = new HeadIsBot();
    }

    /// <summary>
    /// Single-argument negation of the BOT test: FALSE and TRUE give true, and BOT gives false.
    /// </summary>
    [Serializable]
    internal sealed class IsNotBot : FSharpFunc<THREE, bool>
    {
        [DebuggerNonUserCode]
        internal IsNotBot()
        {
        }

        public override bool Invoke(THREE x)
        {
            THREE a = THREE.BOT;
            return !x.Equals(a, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly IsNotBot Instance = new IsNotBot();
    }

    /// <summary>
    /// Forwards a string to the captured function and returns its Unit result unchanged. It is the
    /// last stage built by StringActionCurried.
    /// </summary>
    [Serializable]
    internal sealed class StringActionForwarder : FSharpFunc<string, Unit>
    {
        /// <summary>
        /// Hidden from debugger variable views. It holds the function that is still waiting for its
        /// final string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;

        [DebuggerNonUserCode]
        internal StringActionForwarder(FSharpFunc<string, Unit> clo3)
        {
            this.Inner = clo3;
        }

        public override Unit Invoke(string arg30)
        {
            return Inner.Invoke(arg30);
        }
    }

    /// <summary>
    /// Wraps a function curried over two strings. Applying the first string calls Inner at once, so
    /// any work Inner does for that argument happens then, and the partial result is wrapped in a
    /// StringActionForwarder for the second string. For f "a" "b", the net effect is Inner("a")
    /// followed by the returned function applied to "b".
    /// </summary>
    [Serializable]
    internal sealed class StringActionCurried : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

        [DebuggerNonUserCode]
        internal StringActionCurried(FSharpFunc<string, FSharpFunc<string, Unit>> clo2)
        {
            this.Inner = clo2;
        }

        public override FSharpFunc<string, Unit> Invoke(string arg20)
        {
            // Inner runs on the first argument before any wrapper exists, so an exception thrown
            // here propagates and no forwarder is built.
            FSharpFunc<string, Unit> a = Inner.Invoke(arg20);
            return new StringActionForwarder(a);
        }
    }

    [Serializable]
    internal sealed partial class ThreeToString : FSharpFunc<THREE, string>
    {
        [DebuggerNonUserCode]
        internal ThreeToString()
        {
        }

        internal static readonly ThreeToString Instance = new ThreeToString();
    }

    /// <summary>
    /// Forwards a string unchanged to the captured function. It is the last stage of the chain that
    /// starts at IntStringCurried.
    /// </summary>
    [Serializable]
    internal sealed class StringActionWrapper : FSharpFunc<string, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;

        [DebuggerNonUserCode]
        internal StringActionWrapper(FSharpFunc<string, Unit> clo4)
        {
            this.Inner = clo4;
        }

        public override Unit Invoke(string arg40)
        {
            return Inner.Invoke(arg40);
        }
    }

    /// <summary>
    /// Middle stage of the int, string, string chain. It applies Inner to one string and wraps what
    /// comes back in a StringActionWrapper.
    /// </summary>
    [Serializable]
    internal sealed class StringCurriedWrapper : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

        [DebuggerNonUserCode]
        internal StringCurriedWrapper(FSharpFunc<string, FSharpFunc<string, Unit>> clo3)
        {
            this.Inner = clo3;
        }

        public override FSharpFunc<string, Unit> Invoke(string arg30)
        {
            FSharpFunc<string, Unit> a = Inner.Invoke(arg30);
            return new StringActionWrapper(a);
        }
    }

    /// <summary>
    /// Outer stage for a function curried as int, then string, then string. Applying the int runs
    /// Inner immediately and returns a StringCurriedWrapper, so f 3 "a" "b" passes through three
    /// wrapper objects, each calling the matching stage of Inner.
    /// </summary>
    [Serializable]
    internal sealed class IntStringCurried : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;

        [DebuggerNonUserCode]
        internal IntStringCurried(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> clo2)
        {
            this.Inner = clo2;
        }

        public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int arg20)
        {
            FSharpFunc<string, FSharpFunc<string, Unit>> a = Inner.Invoke(arg20);
            return new StringCurriedWrapper(a);
        }
    }

    /// <summary>
    /// Last stage for the int chain: forwards the int to the captured function and returns its
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class IntActionWrapper : FSharpFunc<int, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, Unit> Inner;

        [DebuggerNonUserCode]
        internal IntActionWrapper(FSharpFunc<int, Unit> clo3)
        {
            this.Inner = clo3;
        }

        public override Unit Invoke(int arg30)
        {
            return Inner.Invoke(arg30);
        }
    }

    /// <summary>
    /// Wraps a function curried over two ints. The first int goes to Inner at once, and the second
    /// is handled by the IntActionWrapper built around Inner's partial result.
    /// </summary>
    [Serializable]
    internal sealed class IntCurriedWrapper : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

        [DebuggerNonUserCode]
        internal IntCurriedWrapper(FSharpFunc<int, FSharpFunc<int, Unit>> clo2)
        {
            this.Inner = clo2;
        }

        public override FSharpFunc<int, Unit> Invoke(int arg20)
        {
            FSharpFunc<int, Unit> a = Inner.Invoke(arg20);
            return new IntActionWrapper(a);
        }
    }

    /// <summary>
    /// Same behaviour as PrependBot, conses BOT onto the list, with its own shared Instance.
    /// </summary>
    [Serializable]
    internal sealed class PrependBotList : FSharpFunc<FSharpList<THREE>, FSharpList<THREE>>
    {
        [DebuggerNonUserCode]
        internal PrependBotList()
        {
        }

        public override FSharpList<THREE> Invoke(FSharpList<THREE> l)
        {
            return FSharpList<THREE>.Cons(THREE.BOT, l);
        }

        internal static readonly PrependBotList Instance = new PrependBotList();
    }

    /// <summary>
    /// Conses a value fixed at construction, so one class covers any THREE value. For example, new
    /// PrependValue(THREE.TRUE) applied to [BOT] gives [TRUE; BOT].
    /// </summary>
    [Serializable]
    internal sealed class PrependValue : FSharpFunc<FSharpList<THREE>, FSharpList<THREE>>
    {
        public THREE Value;

        [DebuggerNonUserCode]
        internal PrependValue(THREE b)
        {
            this.Value = b;
        }

        public override FSharpList<THREE> Invoke(FSharpList<THREE> l)
        {
            return FSharpList<THREE>.Cons(Value, l);
        }
    }

    /// <summary>
    /// Like MapLookup, but it holds a ref cell and reads the cell's contents on every call. A map
    /// stored into the cell after this closure was made is therefore the one searched.
    /// </summary>
    [Serializable]
    internal sealed class MapFind : FSharpFunc<FSharpList<THREE>, THREE>
    {
        public FSharpRef<FSharpMap<FSharpList<THREE>, THREE>> MapRef;

        [DebuggerNonUserCode]
        internal MapFind(FSharpRef<FSharpMap<FSharpList<THREE>, THREE>> h)
        {
            this.MapRef = h;
        }

        public override THREE Invoke(FSharpList<THREE> x)
        {
            // MapModule.Find throws KeyNotFoundException when x is absent from the map the cell
            // holds at the moment of the call.
            return MapModule.Find(x, MapRef.contents);
        }
    }

    /// <summary>
    /// Captures one TernaryExpression and removes it from an input set only when HasSeveralLiterals
    /// holds for that set.
    /// </summary>
    [Serializable]
    internal sealed class ConditionalRemoveBot : FSharpFunc<FSharpSet<TernaryExpression>, FSharpSet<TernaryExpression>>
    {
        public TernaryExpression Bot;

        [DebuggerNonUserCode]
        internal ConditionalRemoveBot(TernaryExpression bot)
        {
            this.Bot = bot;
        }

        /// <summary>
        /// Sets are immutable, so c itself never changes. When HasSeveralLiterals(c) is false the same set comes
        /// back, and removing a Bot that is absent yields an equal set.
        /// </summary>
        public override FSharpSet<TernaryExpression> Invoke(FSharpSet<TernaryExpression> c)
        {
            if (HasSeveralLiterals(c))
            {
                return c.Remove(Bot);
            }

            return c;
        }
    }

    /// <summary>
    /// Applies InputLiterals to each list of THREE, always passing along the same index cell
    /// received at construction.
    /// </summary>
    [Serializable]
    internal sealed class CollectSetByIndex : FSharpFunc<FSharpList<THREE>, FSharpSet<TernaryExpression>>
    {
        /// <summary>
        /// An FSharpRef is a mutable reference cell, a class instance, so this closure and whoever
        /// created it share one cell object.
        /// </summary>
        public FSharpRef<int> idx;

        [DebuggerNonUserCode]
        internal CollectSetByIndex(FSharpRef<int> idx)
        {
            this.idx = idx;
        }

        /// <summary>
        /// Passes the cell itself rather than its current int, so InputLiterals works on the shared contents
        /// at call time.
        /// </summary>
        public override FSharpSet<TernaryExpression> Invoke(FSharpList<THREE> arg00)
        {
            return InputLiterals(idx, arg00);
        }
    }

    [Serializable]
    internal sealed partial class IndexedSetOne : FSharpFunc<FSharpList<THREE>, FSharpSet<TernaryExpression>>
    {
        /// <summary>
        /// Holds a shared index cell in the same way as CollectSetByIndex. IndexedSetOne,
        /// IndexedSetTwo and IndexedSetThree each keep a reference to whatever cell their
        /// constructor received.
        /// </summary>
        public FSharpRef<int> idx;

        [DebuggerNonUserCode]
        internal IndexedSetOne(FSharpRef<int> idx)
        {
            this.idx = idx;
        }
    }

    [Serializable]
    internal sealed partial class IndexedSetTwo : FSharpFunc<FSharpList<THREE>, FSharpSet<TernaryExpression>>
    {
        public FSharpRef<int> idx;

        [DebuggerNonUserCode]
        internal IndexedSetTwo(FSharpRef<int> idx)
        {
            this.idx = idx;
        }
    }

    [Serializable]
    internal sealed partial class IndexedSetThree : FSharpFunc<FSharpList<THREE>, FSharpSet<TernaryExpression>>
    {
        public FSharpRef<int> idx;

        [DebuggerNonUserCode]
        internal IndexedSetThree(FSharpRef<int> idx)
        {
            this.idx = idx;
        }
    }

    /// <summary>
    /// Forwarding stage like StringActionForwarder, created by StringCurriedForwarder for the final
    /// string.
    /// </summary>
    [Serializable]
    internal sealed class StringActionForwarderAlt : FSharpFunc<string, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;

        [DebuggerNonUserCode]
        internal StringActionForwarderAlt(FSharpFunc<string, Unit> clo3)
        {
            this.Inner = clo3;
        }

        public override Unit Invoke(string arg30)
        {
            return Inner.Invoke(arg30);
        }
    }

    /// <summary>
    /// Wraps a function curried over two strings. Inner is applied to the first string immediately,
    /// and the result is wrapped in a StringActionForwarderAlt.
    /// </summary>
    [Serializable]
    internal sealed class StringCurriedForwarder : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

        [DebuggerNonUserCode]
        internal StringCurriedForwarder(FSharpFunc<string, FSharpFunc<string, Unit>> clo2)
        {
            this.Inner = clo2;
        }

        public override FSharpFunc<string, Unit> Invoke(string arg20)
        {
            FSharpFunc<string, Unit> a = Inner.Invoke(arg20);
            return new StringActionForwarderAlt(a);
        }
    }

    /// <summary>
    /// Forwards an int unchanged to the captured function. It is the stage produced by
    /// IntCurriedForwarder.
    /// </summary>
    [Serializable]
    internal sealed class IntActionForwarder : FSharpFunc<int, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, Unit> Inner;

        [DebuggerNonUserCode]
        internal IntActionForwarder(FSharpFunc<int, Unit> clo3)
        {
            this.Inner = clo3;
        }

        public override Unit Invoke(int arg30)
        {
            return Inner.Invoke(arg30);
        }
    }

    /// <summary>
    /// Wraps a function curried over two ints. The first int goes to Inner right away, and an
    /// IntActionForwarder takes the second.
    /// </summary>
    [Serializable]
    internal sealed class IntCurriedForwarder : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

        [DebuggerNonUserCode]
        internal IntCurriedForwarder(FSharpFunc<int, FSharpFunc<int, Unit>> clo2)
        {
            this.Inner = clo2;
        }

        public override FSharpFunc<int, Unit> Invoke(int arg20)
        {
            FSharpFunc<int, Unit> a = Inner.Invoke(arg20);
            return new IntActionForwarder(a);
        }
    }

    /// <summary>
    /// Final stage that takes a THREE value and forwards it unchanged to the captured function,
    /// returning Inner's Unit.
    /// </summary>
    [Serializable]
    internal sealed class ThreeActionForwarder : FSharpFunc<THREE, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<THREE, Unit> Inner;

        [DebuggerNonUserCode]
        internal ThreeActionForwarder(FSharpFunc<THREE, Unit> clo3)
        {
            this.Inner = clo3;
        }

        public override Unit Invoke(THREE arg30)
        {
            return Inner.Invoke(arg30);
        }
    }

    [Serializable]
    internal sealed partial class StringThreeCurried : FSharpFunc<string, FSharpFunc<THREE, Unit>>
    {
        /// <summary>
        /// Holds a function curried as string, then THREE. It is hidden from debugger views like
        /// the other Inner fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<THREE, Unit>> Inner;

        [DebuggerNonUserCode]
        internal StringThreeCurried(FSharpFunc<string, FSharpFunc<THREE, Unit>> clo2)
        {
            this.Inner = clo2;
        }
    }
}
