/*
 * Implements structural hashing, equality and ordering helpers for two union types, UtyAction and
 * UtyStmt. Each helper switches on a union case or casts to one, then works through that case's
 * payload tuple field by field. The action helpers dispatch on @this.Tag and cast both arguments
 * to the same case, so callers must first establish that both values carry the same tag. The hash
 * mixes the tag with the payload's component hashes, and equality stops at the first mismatching
 * field. The statement comparers order lexicographically, starting with the leading integer field
 * and ending with any nested statement, always using F#'s generic comparer.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using static Cyvenia.Core.Names;

namespace Cyvenia.Quartz
{
  public static partial class UtyStmts
  {
    /// <summary>
    /// Hashes an action by seeding num with its case tag (0–7) and hashing the two payload fields
    /// with the supplied comparer. It mixes them as ((h1 &lt;&lt; 5) + h1) ^ h2, that is 33*h1 xor
    /// h2, then adds a tag term ((num &lt;&lt; 6) + (num &gt;&gt; 2)) and a fixed constant. The
    /// fields hashed here are exactly the fields ActionsEqualWithComparer compares, in the same
    /// order.
    /// </summary>
    internal static int ComputeActionHash(IEqualityComparer comp, UtyStmts.UtyAction @this, Unit unitVar)
    {
      int num = 0;
      switch (@this.Tag)
      {
        // Tag 0 and any tag not listed below land in this branch and are cast to UtyAssignNow.
        default:
          UtyStmts.UtyAction.UtyAssignNow utyAssignNow = (UtyStmts.UtyAction.UtyAssignNow) @this;
          // The tag is stored before mixing so the tag term can tell apart cases with identical
          // payloads; for tag 0 that term is 0.
          num = 0;
          int num1 = -1640531527;
          // Item1 feeds the multiplied slot and Item2 the xor slot, so swapping the two
          // expressions generally changes the hash.
          Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> tuple = utyAssignNow.item;
          UtyExprs.UtyExpr tag1 = tuple.Item1;
          UtyExprs.UtyExpr tag2 = tuple.Item2;
          int num2 = tag1.GetHashCode(comp);
          // Example: with h1 = 1 and h2 = 0, (32 + 1) ^ 0 = 33, the tag term is 0, so the result
          // is -1640531527 + 33 = -1640531494. The additions wrap on overflow in the default
          // unchecked context.
          num = num1 + (((num2 << 5) + num2 ^ tag2.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
          return num;
        case 1:
          UtyStmts.UtyAction.UtyAssignNxt utyAssignNxt = (UtyStmts.UtyAction.UtyAssignNxt) @this;
          // The tag term for 1 is (1 << 6) + (1 >> 2) = 64 + 0 = 64, so an UtyAssignNxt over the
          // same two expressions as an UtyAssignNow hashes 64 higher.
          num = 1;
          int num3 = -1640531527;
          tuple = utyAssignNxt.item;
          UtyExprs.UtyExpr tag3 = tuple.Item1;
          UtyExprs.UtyExpr tag4 = tuple.Item2;
          int num4 = tag3.GetHashCode(comp);
          num = num3 + (((num4 << 5) + num4 ^ tag4.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
          return num;
        case 2:
          UtyStmts.UtyAction.UtyAssert utyAssert = (UtyStmts.UtyAction.UtyAssert) @this;
          // UtyAssert pairs a QName with one expression, and the name's comparer-aware hash takes
          // the h1 slot; the tag term here is 128.
          num = 2;
          int num5 = -1640531527;
          Tuple<QName, UtyExprs.UtyExpr> second = utyAssert.item;
          QName tag5 = second.Item1;
          tag3 = second.Item2;
          int num6 = tag5.GetHashCode(comp);
          num = num5 + (((num6 << 5) + num6 ^ tag3.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
          return num;
        case 3:
          UtyStmts.UtyAction.UtyAssume utyAssume = (UtyStmts.UtyAction.UtyAssume) @this;
          // UtyAssume has the same payload shape as UtyAssert, so only its tag term (3 << 6 = 192,
          // 3 >> 2 = 0) separates the two hashes.
          num = 3;
          int num7 = -1640531527;
          second = utyAssume.item;
          tag5 = second.Item1;
          tag3 = second.Item2;
          int num8 = tag5.GetHashCode(comp);
          num = num7 + (((num8 << 5) + num8 ^ tag3.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
          return num;
        case 4:
          UtyStmts.UtyAction.UtyAssignFlw utyAssignFlw = (UtyStmts.UtyAction.UtyAssignFlw) @this;
          // Tag 4 gives a tag term of 256 + 1 = 257, the first case where num >> 2 contributes
          // anything.
          num = 4;
          int num9 = -1640531527;
          tuple = utyAssignFlw.item;
          UtyExprs.UtyExpr tag6 = tuple.Item1;
          UtyExprs.UtyExpr tag7 = tuple.Item2;
          int num10 = tag6.GetHashCode(comp);
          num = num9 + (((num10 << 5) + num10 ^ tag7.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
          return num;
        case 5:
          UtyStmts.UtyAction.UtyAssignDrv utyAssignDrv = (UtyStmts.UtyAction.UtyAssignDrv) @this;
          // The tag term for 5 is 320 + 1 = 321.
          num = 5;
          int num11 = -1640531527;
          tuple = utyAssignDrv.item;
          UtyExprs.UtyExpr tag8 = tuple.Item1;
          UtyExprs.UtyExpr tag9 = tuple.Item2;
          int num12 = tag8.GetHashCode(comp);
          num = num11 + (((num12 << 5) + num12 ^ tag9.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
          return num;
        case 6:
          UtyStmts.UtyAction.UtyConstrain utyConstrain = (UtyStmts.UtyAction.UtyConstrain) @this;
          num = 6;
          int num13 = -1640531527;
          // The UtyConstrain payload is a name, a triple of flags and an expression, so the flags
          // are folded into the name's slot before the usual mixing with the expression hash.
          Tuple<QName, Tuple<bool, bool, bool>, UtyExprs.UtyExpr> third = utyConstrain.item;
          QName tag10 = third.Item1;
          Tuple<bool, bool, bool> tuple1 = third.Item2;
          tag8 = third.Item3;
          int num14 = tag10.GetHashCode(comp);
          // The name hash is multiplied by 33 here and then xored with a flag hash built the same
          // way, each flag counting as 0 or 1.
          int num15 = ((num14 << 5) + num14);
          bool item1 = tuple1.Item1;
          bool item2 = tuple1.Item2;
          bool item3 = tuple1.Item3;
          // Example: flags (true, false, true) give num16 = 33 ^ 0 = 33, then (33 << 5) + 33 =
          // 1089 and 1089 ^ 1 = 1088, so num17 = 33*nameHash ^ 1088. Flag triples only yield
          // values from 0 to 1089, and an all-false triple leaves the name term unchanged.
          int num16 = (((item1 ? 1 : 0) << 5) + (item1 ? 1 : 0) ^ (item2 ? 1 : 0));
          int num17 = num15 ^ ((num16 << 5) + num16 ^ (item3 ? 1 : 0));
          // The tag term for 6 is 384 + 1 = 385.
          num = num13 + (((num17 << 5) + num17 ^ tag8.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
          return num;
        case 7:
          UtyStmts.UtyAction.UtyRelease utyRelease = (UtyStmts.UtyAction.UtyRelease) @this;
          // UtyRelease shares UtyAssert's payload shape; its tag term is 448 + 1 = 449.
          num = 7;
          int num18 = -1640531527;
          second = utyRelease.item;
          tag5 = second.Item1;
          tag3 = second.Item2;
          int num19 = tag5.GetHashCode(comp);
          num = num18 + (((num19 << 5) + num19 ^ tag3.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
          return num;
      }
    }

    internal static bool ActionsEqualWithComparer(UtyStmts.UtyAction @this, UtyStmts.UtyAction obj, IEqualityComparer comp, Unit unitVar)
    {
      switch (@this.Tag)
      {
        default:
          UtyStmts.UtyAction.UtyAssignNow utyAssignNow = (UtyStmts.UtyAction.UtyAssignNow) @this;
          UtyStmts.UtyAction.UtyAssignNow utyAssignNow1 = (UtyStmts.UtyAction.UtyAssignNow) obj;
          Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> tuple = utyAssignNow.item;
          Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> tuple1 = utyAssignNow1.item;
          UtyExprs.UtyExpr tag1 = tuple.Item1;
          UtyExprs.UtyExpr tag2 = tuple.Item2;
          UtyExprs.UtyExpr tag3 = tuple1.Item1;
          UtyExprs.UtyExpr tag4 = tuple1.Item2;
          // Short-circuits: the second expressions are compared only when the first pair is equal
          // under comp.
          if (!tag1.Equals(tag3, comp))
          {
            return false;
          }
          else
          {
            return tag2.Equals(tag4, comp);
          }
        case 1:
          UtyStmts.UtyAction.UtyAssignNxt utyAssignNxt = (UtyStmts.UtyAction.UtyAssignNxt) @this;
          UtyStmts.UtyAction.UtyAssignNxt utyAssignNxt1 = (UtyStmts.UtyAction.UtyAssignNxt) obj;
          tuple = utyAssignNxt.item;
          tuple1 = utyAssignNxt1.item;
          tag1 = tuple.Item1;
          tag2 = tuple.Item2;
          tag3 = tuple1.Item1;
          tag4 = tuple1.Item2;
          // Same two-step check as the UtyAssignNow branch, applied to UtyAssignNxt payloads.
          if (!tag1.Equals(tag3, comp))
          {
            return false;
          }
          else
          {
            return tag2.Equals(tag4, comp);
          }
        case 2:
          UtyStmts.UtyAction.UtyAssert utyAssert = (UtyStmts.UtyAction.UtyAssert) @this;
          UtyStmts.UtyAction.UtyAssert utyAssert1 = (UtyStmts.UtyAction.UtyAssert) obj;
          Tuple<QName, UtyExprs.UtyExpr> item = utyAssert.item;
          Tuple<QName, UtyExprs.UtyExpr> tuple2 = utyAssert1.item;
          QName tag5 = item.Item1;
          tag3 = item.Item2;
          QName tag6 = tuple2.Item1;
          tag4 = tuple2.Item2;
          // For the name-and-expression cases, the names are checked first and the expressions
          // only if the names match.
          if (!tag5.Equals(tag6, comp))
          {
            return false;
          }
          else
          {
            return tag3.Equals(tag4, comp);
          }
        case 3:
          UtyStmts.UtyAction.UtyAssume utyAssume = (UtyStmts.UtyAction.UtyAssume) @this;
          UtyStmts.UtyAction.UtyAssume utyAssume1 = (UtyStmts.UtyAction.UtyAssume) obj;
          item = utyAssume.item;
          tuple2 = utyAssume1.item;
          tag5 = item.Item1;
          tag3 = item.Item2;
          tag6 = tuple2.Item1;
          tag4 = tuple2.Item2;
          if (!tag5.Equals(tag6, comp))
          {
            return false;
          }
          else
          {
            return tag3.Equals(tag4, comp);
          }
        case 4:
          UtyStmts.UtyAction.UtyAssignFlw utyAssignFlw = (UtyStmts.UtyAction.UtyAssignFlw) @this;
          UtyStmts.UtyAction.UtyAssignFlw utyAssignFlw1 = (UtyStmts.UtyAction.UtyAssignFlw) obj;
          tuple = utyAssignFlw.item;
          tuple1 = utyAssignFlw1.item;
          tag1 = tuple.Item1;
          tag2 = tuple.Item2;
          tag3 = tuple1.Item1;
          tag4 = tuple1.Item2;
          // UtyAssignFlw uses the same expression-pair check as the other assignment cases.
          if (!tag1.Equals(tag3, comp))
          {
            return false;
          }
          else
          {
            return tag2.Equals(tag4, comp);
          }
        case 5:
          UtyStmts.UtyAction.UtyAssignDrv utyAssignDrv = (UtyStmts.UtyAction.UtyAssignDrv) @this;
          UtyStmts.UtyAction.UtyAssignDrv utyAssignDrv1 = (UtyStmts.UtyAction.UtyAssignDrv) obj;
          tuple = utyAssignDrv.item;
          tuple1 = utyAssignDrv1.item;
          tag1 = tuple.Item1;
          tag2 = tuple.Item2;
          tag3 = tuple1.Item1;
          tag4 = tuple1.Item2;
          if (!tag1.Equals(tag3, comp))
          {
            return false;
          }
          else
          {
            return tag2.Equals(tag4, comp);
          }
        case 6:
          UtyStmts.UtyAction.UtyConstrain utyConstrain = (UtyStmts.UtyAction.UtyConstrain) @this;
          UtyStmts.UtyAction.UtyConstrain utyConstrain1 = (UtyStmts.UtyAction.UtyConstrain) obj;
          // UtyConstrain needs the names to match, then all three flags pairwise, then the
          // expressions; any mismatch falls through to the final return false.
          Tuple<QName, Tuple<bool, bool, bool>, UtyExprs.UtyExpr> third = utyConstrain.item;
          Tuple<QName, Tuple<bool, bool, bool>, UtyExprs.UtyExpr> third1 = utyConstrain1.item;
          QName tag7 = third.Item1;
          Tuple<bool, bool, bool> tuple3 = third.Item2;
          Tuple<bool, bool, bool> tuple4 = third1.Item2;
          tag3 = third.Item3;
          QName tag8 = third1.Item1;
          tag4 = third1.Item3;
          if (tag7.Equals(tag8, comp))
          {
            bool item1 = tuple3.Item1;
            bool item2 = tuple3.Item2;
            bool item3 = tuple3.Item3;
            bool item4 = tuple4.Item1;
            bool item5 = tuple4.Item2;
            bool item6 = tuple4.Item3;
            // The flags are compared with plain bool equality, since the comparer applies only to
            // the name and expression fields.
            if ((item1 == item4 && item2 == item5) && item3 == item6)
            {
              return tag3.Equals(tag4, comp);
            }
          }
          return false;
        case 7:
          UtyStmts.UtyAction.UtyRelease utyRelease = (UtyStmts.UtyAction.UtyRelease) @this;
          UtyStmts.UtyAction.UtyRelease utyRelease1 = (UtyStmts.UtyAction.UtyRelease) obj;
          item = utyRelease.item;
          tuple2 = utyRelease1.item;
          tag5 = item.Item1;
          tag3 = item.Item2;
          tag6 = tuple2.Item1;
          tag4 = tuple2.Item2;
          // UtyRelease repeats the UtyAssert check: name first, then expression.
          if (!tag5.Equals(tag6, comp))
          {
            return false;
          }
          else
          {
            return tag3.Equals(tag4, comp);
          }
      }
    }

    internal static bool ActionsEqualStructural(UtyStmts.UtyAction @this, UtyStmts.UtyAction obj, Unit unitVar)
    {
      switch (@this.Tag)
      {
        default:
          UtyStmts.UtyAction.UtyAssignNow utyAssignNow = (UtyStmts.UtyAction.UtyAssignNow) @this;
          UtyStmts.UtyAction.UtyAssignNow utyAssignNow1 = (UtyStmts.UtyAction.UtyAssignNow) obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>>(utyAssignNow.item, utyAssignNow1.item);
        case 1:
          UtyStmts.UtyAction.UtyAssignNxt utyAssignNxt = (UtyStmts.UtyAction.UtyAssignNxt) @this;
          UtyStmts.UtyAction.UtyAssignNxt utyAssignNxt1 = (UtyStmts.UtyAction.UtyAssignNxt) obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>>(utyAssignNxt.item, utyAssignNxt1.item);
        case 2:
          UtyStmts.UtyAction.UtyAssert utyAssert = (UtyStmts.UtyAction.UtyAssert) @this;
          UtyStmts.UtyAction.UtyAssert utyAssert1 = (UtyStmts.UtyAction.UtyAssert) obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<QName, UtyExprs.UtyExpr>>(utyAssert.item, utyAssert1.item);
        case 3:
          UtyStmts.UtyAction.UtyAssume utyAssume = (UtyStmts.UtyAction.UtyAssume) @this;
          UtyStmts.UtyAction.UtyAssume utyAssume1 = (UtyStmts.UtyAction.UtyAssume) obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<QName, UtyExprs.UtyExpr>>(utyAssume.item, utyAssume1.item);
        case 4:
          UtyStmts.UtyAction.UtyAssignFlw utyAssignFlw = (UtyStmts.UtyAction.UtyAssignFlw) @this;
          UtyStmts.UtyAction.UtyAssignFlw utyAssignFlw1 = (UtyStmts.UtyAction.UtyAssignFlw) obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>>(utyAssignFlw.item, utyAssignFlw1.item);
        case 5:
          UtyStmts.UtyAction.UtyAssignDrv utyAssignDrv = (UtyStmts.UtyAction.UtyAssignDrv) @this;
          UtyStmts.UtyAction.UtyAssignDrv utyAssignDrv1 = (UtyStmts.UtyAction.UtyAssignDrv) obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>>(utyAssignDrv.item, utyAssignDrv1.item);
        case 6:
          UtyStmts.UtyAction.UtyConstrain utyConstrain = (UtyStmts.UtyAction.UtyConstrain) @this;
          UtyStmts.UtyAction.UtyConstrain utyConstrain1 = (UtyStmts.UtyAction.UtyConstrain) obj;
          // The nested flag triple is covered by the same generic tuple equality, so no separate
          // flag checks are needed here.
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<QName, Tuple<bool, bool, bool>, UtyExprs.UtyExpr>>(utyConstrain.item, utyConstrain1.item);
        case 7:
          UtyStmts.UtyAction.UtyRelease utyRelease = (UtyStmts.UtyAction.UtyRelease) @this;
          UtyStmts.UtyAction.UtyRelease utyRelease1 = (UtyStmts.UtyAction.UtyRelease) obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<QName, UtyExprs.UtyExpr>>(utyRelease.item, utyRelease1.item);
      }
    }

    /// <summary>
    /// Orders two UtyContFlow statements lexicographically over their five payload fields: the int,
    /// both QNames, the action list and the optional expression. It returns the first non-zero
    /// result. Both arguments are cast to UtyContFlow, so callers may pass only that case.
    /// </summary>
    internal static int CompareContFlow(UtyStmts.UtyStmt @this, UtyStmts.UtyStmt obj, Unit unitVar)
    {
      UtyStmts.UtyStmt.UtyContFlow utyContFlow = (UtyStmts.UtyStmt.UtyContFlow) @this;
      UtyStmts.UtyStmt.UtyContFlow utyContFlow1 = (UtyStmts.UtyStmt.UtyContFlow) obj;
      // The single generic comparer is threaded through every nested CompareTo, so names, lists
      // and options all order under the same F# rules.
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      Tuple<int, QName, QName, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>> item = utyContFlow.item;
      Tuple<int, QName, QName, FSharpList<UtyStmts.UtyAction>, FSharpOption<UtyExprs.UtyExpr>> tuple = utyContFlow1.item;
      int num = item.Item1;
      QName state = item.Item2;
      QName tag = item.Item3;
      FSharpList<UtyStmts.UtyAction> utyActions = item.Item4;
      FSharpOption<UtyExprs.UtyExpr> fSharpOption = item.Item5;
      int num1 = tuple.Item1;
      QName state1 = tuple.Item2;
      QName qNames = tuple.Item3;
      FSharpList<UtyStmts.UtyAction> tags = tuple.Item4;
      FSharpOption<UtyExprs.UtyExpr> utyExprs = tuple.Item5;
      // (a > b) - (a < b) yields exactly -1, 0 or 1 and avoids the overflow a - b could hit. For
      // example, 3 vs 7 gives 0 - 1 = -1, and int.MaxValue vs int.MinValue gives 1.
      int num2 = (num > num1 ? 1 : 0) - (num < num1 ? 1 : 0);
      if (num2 != 0)
      {
        return num2;
      }
      int num3 = state.CompareTo(state1, genericComparer);
      if (num3 != 0)
      {
        return num3;
      }
      int num4 = tag.CompareTo(qNames, genericComparer);
      if (num4 != 0)
      {
        return num4;
      }
      // F# list comparison walks both lists element by element with the given comparer, so a list
      // that is a strict prefix of the other sorts first.
      int num5 = utyActions.CompareTo(tags, genericComparer);
      if (num5 != 0)
      {
        return num5;
      }
      // F# generic comparison places None before any Some and compares two Some values by their
      // contents.
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<UtyExprs.UtyExpr>>(genericComparer, fSharpOption, utyExprs);
    }

    /// <summary>
    /// Orders two UtyGenSequence statements, first by the int field, then by the (QName, expr,
    /// expr) triple field by field. It finishes with the nested statements, handed to their
    /// CompareTo with the generic comparer. The five Gen comparers that follow take identical steps
    /// for their own cases.
    /// </summary>
    internal static int CompareGenSequence(UtyStmts.UtyStmt @this, UtyStmts.UtyStmt obj, Unit unitVar)
    {
      UtyStmts.UtyStmt.UtyGenSequence utyGenSequence = (UtyStmts.UtyStmt.UtyGenSequence) @this;
      UtyStmts.UtyStmt.UtyGenSequence utyGenSequence1 = (UtyStmts.UtyStmt.UtyGenSequence) obj;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> item = utyGenSequence.item;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> utyExprs = utyGenSequence1.item;
      int num = item.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> state = item.Item2;
      UtyStmts.UtyStmt tag = item.Item3;
      int item1 = utyExprs.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> tuple = utyExprs.Item2;
      UtyStmts.UtyStmt state1 = utyExprs.Item3;
      // Same -1/0/1 sign idiom as CompareContFlow, so the int field decides first.
      int num1 = (num > item1 ? 1 : 0) - (num < item1 ? 1 : 0);
      if (num1 != 0)
      {
        return num1;
      }
      QName qNames = state.Item1;
      UtyExprs.UtyExpr tags = state.Item2;
      UtyExprs.UtyExpr utyExprs1 = state.Item3;
      QName qNames1 = tuple.Item1;
      UtyExprs.UtyExpr utyAction = tuple.Item2;
      UtyExprs.UtyExpr utyExpr = tuple.Item3;
      // The chained conditionals form a lexicographic chain: the first expression is compared only
      // if the names tie, and the second only if the first also ties.
      int num2 = qNames.CompareTo(qNames1, genericComparer);
      int compareTo = (num2 != 0 ? num2 : tags.CompareTo(utyAction, genericComparer));
      int num3 = compareTo;
      int compareTo1 = (compareTo != 0 ? num3 : utyExprs1.CompareTo(utyExpr, genericComparer));
      int num4 = compareTo1;
      if (compareTo1 != 0)
      {
        return num4;
      }
      // Reached only when the int and all three triple fields tie.
      return tag.CompareTo(state1, genericComparer);
    }

    /// <summary>
    /// Same ordering as CompareGenSequence, applied to UtyGenSyncParOr; both arguments are cast
    /// without a tag check, so both must be of this case.
    /// </summary>
    internal static int CompareGenSyncParOr(UtyStmts.UtyStmt @this, UtyStmts.UtyStmt obj, Unit unitVar)
    {
      UtyStmts.UtyStmt.UtyGenSyncParOr utyGenSyncParOr = (UtyStmts.UtyStmt.UtyGenSyncParOr) @this;
      UtyStmts.UtyStmt.UtyGenSyncParOr utyGenSyncParOr1 = (UtyStmts.UtyStmt.UtyGenSyncParOr) obj;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> item = utyGenSyncParOr.item;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> utyExprs = utyGenSyncParOr1.item;
      int num = item.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> state = item.Item2;
      UtyStmts.UtyStmt tag = item.Item3;
      int item1 = utyExprs.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> tuple = utyExprs.Item2;
      UtyStmts.UtyStmt state1 = utyExprs.Item3;
      int num1 = (num > item1 ? 1 : 0) - (num < item1 ? 1 : 0);
      if (num1 != 0)
      {
        return num1;
      }
      QName qNames = state.Item1;
      UtyExprs.UtyExpr tags = state.Item2;
      UtyExprs.UtyExpr utyExprs1 = state.Item3;
      QName qNames1 = tuple.Item1;
      UtyExprs.UtyExpr utyAction = tuple.Item2;
      UtyExprs.UtyExpr utyExpr = tuple.Item3;
      // Name first, then the two expressions, each consulted only on a tie of everything before
      // it.
      int num2 = qNames.CompareTo(qNames1, genericComparer);
      int compareTo = (num2 != 0 ? num2 : tags.CompareTo(utyAction, genericComparer));
      int num3 = compareTo;
      int compareTo1 = (compareTo != 0 ? num3 : utyExprs1.CompareTo(utyExpr, genericComparer));
      int num4 = compareTo1;
      if (compareTo1 != 0)
      {
        return num4;
      }
      // The nested statement breaks any remaining tie.
      return tag.CompareTo(state1, genericComparer);
    }

    /// <summary>
    /// Same ordering as CompareGenSequence for UtyGenSyncParAnd; the int field, then the triple,
    /// then the nested statement decide, and both arguments must be of this case.
    /// </summary>
    internal static int CompareGenSyncParAnd(UtyStmts.UtyStmt @this, UtyStmts.UtyStmt obj, Unit unitVar)
    {
      UtyStmts.UtyStmt.UtyGenSyncParAnd utyGenSyncParAnd = (UtyStmts.UtyStmt.UtyGenSyncParAnd) @this;
      UtyStmts.UtyStmt.UtyGenSyncParAnd utyGenSyncParAnd1 = (UtyStmts.UtyStmt.UtyGenSyncParAnd) obj;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> item = utyGenSyncParAnd.item;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> utyExprs = utyGenSyncParAnd1.item;
      int num = item.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> state = item.Item2;
      UtyStmts.UtyStmt tag = item.Item3;
      int item1 = utyExprs.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> tuple = utyExprs.Item2;
      UtyStmts.UtyStmt state1 = utyExprs.Item3;
      int num1 = (num > item1 ? 1 : 0) - (num < item1 ? 1 : 0);
      if (num1 != 0)
      {
        return num1;
      }
      QName qNames = state.Item1;
      UtyExprs.UtyExpr tags = state.Item2;
      UtyExprs.UtyExpr utyExprs1 = state.Item3;
      QName qNames1 = tuple.Item1;
      UtyExprs.UtyExpr utyAction = tuple.Item2;
      UtyExprs.UtyExpr utyExpr = tuple.Item3;
      // The triple is ordered the same way as in the other Gen comparers: name, then first
      // expression, then second.
      int num2 = qNames.CompareTo(qNames1, genericComparer);
      int compareTo = (num2 != 0 ? num2 : tags.CompareTo(utyAction, genericComparer));
      int num3 = compareTo;
      int compareTo1 = (compareTo != 0 ? num3 : utyExprs1.CompareTo(utyExpr, genericComparer));
      int num4 = compareTo1;
      if (compareTo1 != 0)
      {
        return num4;
      }
      return tag.CompareTo(state1, genericComparer);
    }

    /// <summary>
    /// Same ordering as CompareGenSequence for UtyGenAsyncParOr, with the same precondition that
    /// both arguments share this case.
    /// </summary>
    internal static int CompareGenAsyncParOr(UtyStmts.UtyStmt @this, UtyStmts.UtyStmt obj, Unit unitVar)
    {
      UtyStmts.UtyStmt.UtyGenAsyncParOr utyGenAsyncParOr = (UtyStmts.UtyStmt.UtyGenAsyncParOr) @this;
      UtyStmts.UtyStmt.UtyGenAsyncParOr utyGenAsyncParOr1 = (UtyStmts.UtyStmt.UtyGenAsyncParOr) obj;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> item = utyGenAsyncParOr.item;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> utyExprs = utyGenAsyncParOr1.item;
      int num = item.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> state = item.Item2;
      UtyStmts.UtyStmt tag = item.Item3;
      int item1 = utyExprs.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> tuple = utyExprs.Item2;
      UtyStmts.UtyStmt state1 = utyExprs.Item3;
      int num1 = (num > item1 ? 1 : 0) - (num < item1 ? 1 : 0);
      if (num1 != 0)
      {
        return num1;
      }
      QName qNames = state.Item1;
      UtyExprs.UtyExpr tags = state.Item2;
      UtyExprs.UtyExpr utyExprs1 = state.Item3;
      QName qNames1 = tuple.Item1;
      UtyExprs.UtyExpr utyAction = tuple.Item2;
      UtyExprs.UtyExpr utyExpr = tuple.Item3;
      int num2 = qNames.CompareTo(qNames1, genericComparer);
      int compareTo = (num2 != 0 ? num2 : tags.CompareTo(utyAction, genericComparer));
      int num3 = compareTo;
      int compareTo1 = (compareTo != 0 ? num3 : utyExprs1.CompareTo(utyExpr, genericComparer));
      int num4 = compareTo1;
      if (compareTo1 != 0)
      {
        return num4;
      }
      // Only when every earlier field ties does the nested statement decide the order.
      return tag.CompareTo(state1, genericComparer);
    }

    /// <summary>
    /// Same ordering as CompareGenSequence for UtyGenAsyncParAnd; an argument of another case makes
    /// its cast throw.
    /// </summary>
    internal static int CompareGenAsyncParAnd(UtyStmts.UtyStmt @this, UtyStmts.UtyStmt obj, Unit unitVar)
    {
      UtyStmts.UtyStmt.UtyGenAsyncParAnd utyGenAsyncParAnd = (UtyStmts.UtyStmt.UtyGenAsyncParAnd) @this;
      UtyStmts.UtyStmt.UtyGenAsyncParAnd utyGenAsyncParAnd1 = (UtyStmts.UtyStmt.UtyGenAsyncParAnd) obj;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> item = utyGenAsyncParAnd.item;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> utyExprs = utyGenAsyncParAnd1.item;
      int num = item.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> state = item.Item2;
      UtyStmts.UtyStmt tag = item.Item3;
      int item1 = utyExprs.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> tuple = utyExprs.Item2;
      UtyStmts.UtyStmt state1 = utyExprs.Item3;
      int num1 = (num > item1 ? 1 : 0) - (num < item1 ? 1 : 0);
      if (num1 != 0)
      {
        return num1;
      }
      QName qNames = state.Item1;
      UtyExprs.UtyExpr tags = state.Item2;
      UtyExprs.UtyExpr utyExprs1 = state.Item3;
      QName qNames1 = tuple.Item1;
      UtyExprs.UtyExpr utyAction = tuple.Item2;
      UtyExprs.UtyExpr utyExpr = tuple.Item3;
      int num2 = qNames.CompareTo(qNames1, genericComparer);
      int compareTo = (num2 != 0 ? num2 : tags.CompareTo(utyAction, genericComparer));
      int num3 = compareTo;
      int compareTo1 = (compareTo != 0 ? num3 : utyExprs1.CompareTo(utyExpr, genericComparer));
      int num4 = compareTo1;
      if (compareTo1 != 0)
      {
        return num4;
      }
      // The final tie-breaker is again the nested statement's own comparison.
      return tag.CompareTo(state1, genericComparer);
    }

    /// <summary>
    /// Same ordering as CompareGenSequence for UtyGenInterleaveOr, with the same precondition that
    /// both arguments share this case.
    /// </summary>
    internal static int CompareGenInterleaveOr(UtyStmts.UtyStmt @this, UtyStmts.UtyStmt obj, Unit unitVar)
    {
      UtyStmts.UtyStmt.UtyGenInterleaveOr utyGenInterleaveOr = (UtyStmts.UtyStmt.UtyGenInterleaveOr) @this;
      UtyStmts.UtyStmt.UtyGenInterleaveOr utyGenInterleaveOr1 = (UtyStmts.UtyStmt.UtyGenInterleaveOr) obj;
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> item = utyGenInterleaveOr.item;
      Tuple<int, Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>, UtyStmts.UtyStmt> utyExprs = utyGenInterleaveOr1.item;
      int num = item.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> state = item.Item2;
      UtyStmts.UtyStmt tag = item.Item3;
      int item1 = utyExprs.Item1;
      Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> tuple = utyExprs.Item2;
      UtyStmts.UtyStmt state1 = utyExprs.Item3;
      int num1 = (num > item1 ? 1 : 0) - (num < item1 ? 1 : 0);
      if (num1 != 0)
      {
        return num1;
      }
      QName qNames = state.Item1;
      UtyExprs.UtyExpr tags = state.Item2;
      UtyExprs.UtyExpr utyExprs1 = state.Item3;
      QName qNames1 = tuple.Item1;
      UtyExprs.UtyExpr utyAction = tuple.Item2;
      UtyExprs.UtyExpr utyExpr = tuple.Item3;
      // Names decide first here too; the expressions are reached only through ties.
      int num2 = qNames.CompareTo(qNames1, genericComparer);
      int compareTo = (num2 != 0 ? num2 : tags.CompareTo(utyAction, genericComparer));
      int num3 = compareTo;
      int compareTo1 = (compareTo != 0 ? num3 : utyExprs1.CompareTo(utyExpr, genericComparer));
      int num4 = compareTo1;
      if (compareTo1 != 0)
      {
        return num4;
      }
      // Returns the nested statements' ordering when the int and the triple are equal.
      return tag.CompareTo(state1, genericComparer);
    }
  }
}
