/*
 * Turns expression trees of several sorts (boolean, natural, real, array, tuple, left-hand side,
 * and the Expr union over them) into printers. Each pprinter property switches on the node's Tag,
 * casts to the matching case class and joins its children's pprinter values with one printer
 * object per operator, so the whole tree becomes a nested printer built from the leaves upward. A
 * printer is a function of a surrounding precedence that returns a function writing text to a
 * string sink. ToString runs it at precedence 1000 and collects the text with Printer.Prn2Str.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;
using PrnFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using PrecPrn = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Cyvenia.Core
{
  public static partial class Expressions
  {
    internal sealed partial class NamedExprPrinter
    {
      /// <summary>
      /// One line "name -> expression" of a substitution.
      /// </summary>
      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<QName, Expr> tupledArg)
      {
        QName qn = tupledArg.Item1;
        Expr e = tupledArg.Item2;
        // Builds a three-part block: the name's printer, the shared arrow printer and the
        // expression's printer, in that order. Both the name and the expression are fixed at
        // surrounding precedence 1000, the same value ToString uses, so an expression prints here
        // as it would on its own. The innermost Cons holds the last part printed.
        return new BlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(qn.pprinter.Invoke(1000), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(ArrowPrinter.Instance, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(e.pprinter.Invoke(1000), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty))));
      }

      /// <summary>
      /// Shared instance, so callers need not create a printer for each substitution pair.
      /// </summary>
      internal static readonly NamedExprPrinter Instance = new NamedExprPrinter();
    }
    public abstract partial class BoolExpr
    {
      /// <summary>
      /// Printer of the expression for a surrounding precedence (see Printer).
      /// </summary>
      public PrecPrn pprinter
      {
        // Builds a new printer tree on every get by reading the children's pprinter properties
        // recursively, so the cost grows with the expression's size and nothing is cached between
        // calls.
        get
        {
          // Each branch casts this to the case class for its tag; a node whose tag doesn't match
          // its class would throw InvalidCastException at the cast.
          switch (Tag)
          {
            // Tag 0, the variable case, comes here, as would any tag not listed. The variable's
            // own precedence printer is returned as is, with no wrapper added.
            default:
              {
                BoolVar t = (BoolVar)this;
                return t.item.pprinter;
              }
            case 1:
              {
                BoolConst t = (BoolConst)this;
                // The constant prints as the literal word true or false. The string printer takes
                // no precedence, so it is wrapped to fit the precedence-taking shape that every
                // branch must return.
                PrnFn prnFn = new StringPrinter(t.item ? "true" : "false");
                return new PrecedenceFixedPrinter(prnFn);
              }
            case 2:
              {
                BoolNeg t = (BoolNeg)this;
                // The operand's printer is passed without being run, as a precedence function, so
                // NegPrinter chooses the precedence at which the operand is printed.
                return new NegPrinter(t.item.pprinter);
              }
            case 3:
              {
                BoolConj t = (BoolConj)this;
                // Binary connectives pass their operand printers left then right. Conjunction,
                // disjunction, implication and equivalence each have their own printer class.
                return new AndInfixPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 4:
              {
                BoolDisj t = (BoolDisj)this;
                return new DisjPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 5:
              {
                BoolImpl t = (BoolImpl)this;
                return new ImplPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 6:
              {
                BoolEqu t = (BoolEqu)this;
                return new EqvPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 7:
              {
                BtvEqu t = (BtvEqu)this;
                // Bit-vector equality and tuple equality (next case) share EqualityInfix and print
                // alike. Natural, integer and real equality each use a separate class, so changing
                // one of those leaves the others unchanged.
                return new EqualityInfix(t.item1.pprinter, t.item2.pprinter);
              }
            case 8:
              {
                TupEqu t = (TupEqu)this;
                return new EqualityInfix(t.item1.pprinter, t.item2.pprinter);
              }
            case 9:
              {
                NatEqu t = (NatEqu)this;
                return new EqualityInfixSecond(t.item1.pprinter, t.item2.pprinter);
              }
            case 10:
              {
                NatLes t = (NatLes)this;
                return new LessThanInfix(t.item1.pprinter, t.item2.pprinter);
              }
            case 11:
              {
                NatLeq t = (NatLeq)this;
                return new LessOrEqualInfix(t.item1.pprinter, t.item2.pprinter);
              }
            case 12:
              {
                IntEqu t = (IntEqu)this;
                return new EqualityInfixThird(t.item1.pprinter, t.item2.pprinter);
              }
            case 13:
              {
                IntLes t = (IntLes)this;
                return new LessThanInfixSecond(t.item1.pprinter, t.item2.pprinter);
              }
            case 14:
              {
                IntLeq t = (IntLeq)this;
                return new LessOrEqualInfixSecond(t.item1.pprinter, t.item2.pprinter);
              }
            case 15:
              {
                RealEqu t = (RealEqu)this;
                return new EqualityInfixFourth(t.item1.pprinter, t.item2.pprinter);
              }
            case 16:
              {
                RealLes t = (RealLes)this;
                return new LessThanInfixThird(t.item1.pprinter, t.item2.pprinter);
              }
            case 17:
              {
                RealLeq t = (RealLeq)this;
                return new LessOrEqualInfixThird(t.item1.pprinter, t.item2.pprinter);
              }
            case 18:
              {
                BoolBitOfBtv t = (BoolBitOfBtv)this;
                // The bit index item2 is formatted with the invariant culture, so the digits don't
                // depend on the thread's culture.
                PrnFn prnFn = new StringPrinter(t.item2.ToString(CultureInfo.InvariantCulture));
                PrecPrn braced = new BracedPrinter(new PrecedenceFixedPrinter(prnFn));
                // Prints the bit-vector operand followed by the braced index. For a vector v and
                // index 3, v's text comes first, then 3 inside BracedPrinter's delimiters.
                return new SequencePrinter(FSharpList<PrecPrn>.Cons(t.item1.pprinter, FSharpList<PrecPrn>.Cons(braced, FSharpList<PrecPrn>.Empty)));
              }
            case 19:
              {
                BoolExists t = (BoolExists)this;
                // Unlike the index cases, the bound item2 is turned into text with plain ToString
                // and no culture argument.
                PrnFn prnFn = new LiteralStringPrinter(t.item2.ToString());
                // The printed order is item1, then the bound's text, then item3.
                return new ExistsPrinter(t.item1.pprinter, new PrecedenceFixedPrinterAlt(prnFn), t.item3.pprinter);
              }
            case 20:
              {
                BoolForall t = (BoolForall)this;
                // Same shape as the exists case, with item2 as text between item1 and item3, but
                // built with different wrapper classes.
                PrnFn prnFn = new TextPrinter(t.item2.ToString());
                return new ForAllPrinter(t.item1.pprinter, new PrintFunctionWrapper(prnFn), t.item3.pprinter);
              }
            case 21:
              {
                BoolPresent t = (BoolPresent)this;
                // Function-style printers take their arguments as a list, even when there is only
                // one.
                return new PresentPrinter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 22:
              {
                BoolIte t = (BoolIte)this;
                // The condition, then-branch and else-branch printers are passed in that order.
                // The whole conditional is wrapped by ParenthesizedPrinter, not left to the
                // surrounding operator.
                PrecPrn ite = new TernaryPrinter(t.item1.pprinter, t.item2.pprinter, t.item3.pprinter);
                return new ParenthesizedPrinter(ite);
              }
            case 23:
              {
                BoolCase t = (BoolCase)this;
                // Each arm in item1 goes through the BoolPairCasePrinter closure, which is given
                // this node. Printer.prnMap keeps the arms in list order.
                FSharpList<PrecPrn> cases = Printer.prnMap(new BoolPairCasePrinter { @this = this }, t.item1);
                PrecPrn dflt = new TypeAnnotationPrinter(new NestedPrintFunctionWrapper(DefaultPrinter.Instance), t.item2.pprinter);
                // The default arm, built from DefaultPrinter and item2, is appended after all
                // arms, so it always prints last. With no arms, only the default is printed.
                return new CasePrinter(Operators.op_Append(cases, FSharpList<PrecPrn>.Cons(dflt, FSharpList<PrecPrn>.Empty)));
              }
            case 24:
              {
                BoolNext t = (BoolNext)this;
                return new NextPrinter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 25:
              {
                BoolCont t = (BoolCont)this;
                return new ContinuationPrinter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 26:
              {
                BoolArrAcc t = (BoolArrAcc)this;
                PrecPrn index = new BracketedPrinter(t.item2.pprinter);
                return new SequencePrinter2(FSharpList<PrecPrn>.Cons(t.item1.pprinter, FSharpList<PrecPrn>.Cons(index, FSharpList<PrecPrn>.Empty)));
              }
            case 27:
              {
                BoolTupAcc t = (BoolTupAcc)this;
                PrnFn prnFn = new LiteralStringPrinter2(t.item2.ToString(CultureInfo.InvariantCulture));
                return new DotInfixPrinter(t.item1.pprinter, new PrintFunctionCache(prnFn));
              }
          }
        }
      }

      /// <summary>
      /// Pairs a condition printer with an arm's value printer. The default arm built in the case
      /// branch has the same shape, with DefaultPrinter where this method puts t1's printer.
      /// </summary>
      public PrecPrn pprinterCase(BoolExpr t1, BoolExpr t2)
      {
        return new TypeAnnotationPrinter2(t1.pprinter, t2.pprinter);
      }

      /// <summary>
      /// Runs the printer at surrounding precedence 1000 and gathers the emitted pieces into one
      /// string with Printer.Prn2Str. Every ToString in this file, and each side of
      /// NamedExprPrinter, uses this same value.
      /// </summary>
      public override string ToString()
      {
        return Printer.Prn2Str(this.pprinter.Invoke(1000));
      }
    }

    public abstract partial class NatExpr
    {
      public PrecPrn pprinter
      {
        get
        {
          switch (Tag)
          {
            default:
              {
                NatVar t = (NatVar)this;
                // A natural variable prints with its item1 printer, unchanged.
                return t.item1.pprinter;
              }
            case 1:
              {
                NatConst t = (NatConst)this;
                // The constant's text comes from StaticEvaluation.BL2NatDecStr applied to item.
                // The wrapper lets this fixed text serve as a precedence printer.
                PrnFn prnFn = new PlainTextPrinter(StaticEvaluation.BL2NatDecStr(t.item));
                return new PrecedenceIgnoringFnWrapper(prnFn);
              }
            case 2:
              {
                NatOfBtv t = (NatOfBtv)this;
                // Conversion from a bit vector prints as a one-argument function over the vector's
                // printer.
                return new Bv2NatPrinter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 3:
              {
                IntAbs t = (IntAbs)this;
                return new AbsPrinter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 4:
              {
                NatSat t = (NatSat)this;
                // The first field item1 goes through the same StaticEvaluation.BL2NatDecStr
                // conversion as constants. It is printed as the first argument, before item2's
                // printer.
                PrnFn prnFn = new RawTextPrinter(StaticEvaluation.BL2NatDecStr(t.item1));
                PrecPrn bound = new PrecedenceIgnoringFnCarrier(prnFn);
                return new SatPrinter(FSharpList<PrecPrn>.Cons(bound, FSharpList<PrecPrn>.Cons(t.item2.pprinter, FSharpList<PrecPrn>.Empty)));
              }
            case 5:
              {
                NatAdd t = (NatAdd)this;
                // Arithmetic cases pass the left operand first and the right one second. Each
                // operator has its own printer class, so the symbol and any grouping are set there
                // and not in this switch.
                return new AddInfixPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 6:
              {
                NatSub t = (NatSub)this;
                return new SubtractionPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 7:
              {
                NatMul t = (NatMul)this;
                return new MultiplyPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 8:
              {
                NatDiv t = (NatDiv)this;
                return new DividePrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 9:
              {
                NatMod t = (NatMod)this;
                return new ModuloPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 10:
              {
                NatExp t = (NatExp)this;
                // For the power case, item1 is printed first and item2 second, like the other
                // binary operators.
                return new PowerPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 11:
              {
                NatLog2 t = (NatLog2)this;
                return new Log2Printer(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 12:
              {
                NatIte t = (NatIte)this;
                // A natural conditional is built like the boolean one, with its own printer
                // classes, and is always wrapped in parentheses.
                PrecPrn ite = new TernaryPrinter2(t.item1.pprinter, t.item2.pprinter, t.item3.pprinter);
                return new ParenthesizedPrinter2(ite);
              }
            case 13:
              {
                NatCase t = (NatCase)this;
                // The arms go through the CaseArmPrinter closure, which is given this node. The
                // default arm is then appended, so it always prints last.
                FSharpList<PrecPrn> cases = Printer.prnMap(new CaseArmPrinter { @this = this }, t.item1);
                PrecPrn dflt = new TypeAnnotationPrinter3(new PrinterHolder(DefaultPrinter2.Instance), t.item2.pprinter);
                return new CaseListPrinter(Operators.op_Append(cases, FSharpList<PrecPrn>.Cons(dflt, FSharpList<PrecPrn>.Empty)));
              }
            case 14:
              {
                NatNext t = (NatNext)this;
                return new NextPrinter3(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 15:
              {
                NatCont t = (NatCont)this;
                return new ContinuationPrinter2(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 16:
              {
                NatArrAcc t = (NatArrAcc)this;
                // Array access prints the array's printer followed by the index printer wrapped by
                // BracketPrinter.
                PrecPrn index = new BracketPrinter(t.item2.pprinter);
                return new SeqPrinter(FSharpList<PrecPrn>.Cons(t.item1.pprinter, FSharpList<PrecPrn>.Cons(index, FSharpList<PrecPrn>.Empty)));
              }
            case 17:
              {
                NatTupAcc t = (NatTupAcc)this;
                // The tuple position item2 is printed as invariant-culture text and placed after
                // item1 by DotPrinter.
                PrnFn prnFn = new StringLiteralPrinter(t.item2.ToString(CultureInfo.InvariantCulture));
                return new DotPrinter(t.item1.pprinter, new PrecedenceHolder2(prnFn));
              }
          }
        }
      }

      /// <summary>
      /// Pairs a boolean condition with a natural value for one case arm, using its own annotation
      /// printer class.
      /// </summary>
      public PrecPrn pprinterCase(BoolExpr t1, NatExpr t2)
      {
        return new TypeAnnotationPrinter4(t1.pprinter, t2.pprinter);
      }

      /// <summary>
      /// Prints at precedence 1000 through Printer.Prn2Str, as the other ToString overrides do.
      /// </summary>
      public override string ToString()
      {
        return Printer.Prn2Str(this.pprinter.Invoke(1000));
      }
    }

    public abstract partial class RealExpr
    {
      public PrecPrn pprinter
      {
        get
        {
          switch (Tag)
          {
            default:
              {
                RealVar t = (RealVar)this;
                return t.item.pprinter;
              }
            case 1:
              {
                RealConst t = (RealConst)this;
                // The real constant is formatted with the invariant culture, so its text doesn't
                // depend on the thread's culture.
                PrnFn prnFn = new TextPrinter2(t.item.ToString(CultureInfo.InvariantCulture));
                return new PrinterFnProvider(prnFn);
              }
            case 2:
              {
                RealOfNat t = (RealOfNat)this;
                // Conversions from natural and integer values print as one-argument functions over
                // the inner expression.
                return new Nat2RealPrinter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 3:
              {
                RealOfInt t = (RealOfInt)this;
                return new Int2RealPrinter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 4:
              {
                RealAdd t = (RealAdd)this;
                return new AddInfixPrinter2(t.item1.pprinter, t.item2.pprinter);
              }
            case 5:
              {
                RealSub t = (RealSub)this;
                return new SubtractInfixPrinter(t.item1.pprinter, t.item2.pprinter);
              }
            case 6:
              {
                RealMul t = (RealMul)this;
                return new MultiplyFormatter(t.item1.pprinter, t.item2.pprinter);
              }
            case 7:
              {
                RealDiv t = (RealDiv)this;
                return new DivideFormatter(t.item1.pprinter, t.item2.pprinter);
              }
            case 8:
              {
                RealDrv t = (RealDrv)this;
                // The derivative takes the operand's printer directly, not a list of arguments, so
                // PrimeFormatter chooses how the operand is placed.
                return new PrimeFormatter(t.item.pprinter);
              }
            case 9:
              {
                RealSin t = (RealSin)this;
                return new SineFormatter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 10:
              {
                RealCos t = (RealCos)this;
                return new CosineFormatter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 11:
              {
                RealExp t = (RealExp)this;
                // This two-argument function gets a list holding item1's printer and then item2's
                // printer, in that order.
                return new ExponentialFormatter(FSharpList<PrecPrn>.Cons(t.item1.pprinter, FSharpList<PrecPrn>.Cons(t.item2.pprinter, FSharpList<PrecPrn>.Empty)));
              }
            case 12:
              {
                RealLog2 t = (RealLog2)this;
                return new LogarithmFormatter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 13:
              {
                RealIte t = (RealIte)this;
                PrecPrn ite = new ConditionalFormatter(t.item1.pprinter, t.item2.pprinter, t.item3.pprinter);
                // The real conditional is always wrapped in parentheses, as in the other sorts.
                return new ParenthesesFormatter(ite);
              }
            case 14:
              {
                RealCase t = (RealCase)this;
                // The arms go through the CaseInvoker closure, which is given this node. The
                // default arm is built from DefaultFormatter and item2, and is appended last.
                FSharpList<PrecPrn> cases = Printer.prnMap(new CaseInvoker { @this = this }, t.item1);
                PrecPrn dflt = new TypeAnnotationFormatter(new PrinterProvider(DefaultFormatter.DefaultInstance), t.item2.pprinter);
                return new CaseFormatter(Operators.op_Append(cases, FSharpList<PrecPrn>.Cons(dflt, FSharpList<PrecPrn>.Empty)));
              }
            case 15:
              {
                RealNext t = (RealNext)this;
                return new NextFormatter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 16:
              {
                RealCont t = (RealCont)this;
                return new ContinueFormatter(FSharpList<PrecPrn>.Cons(t.item.pprinter, FSharpList<PrecPrn>.Empty));
              }
            case 17:
              {
                RealArrAcc t = (RealArrAcc)this;
                // Array access prints the array first, then the index wrapped by BracketFormatter.
                PrecPrn index = new BracketFormatter(t.item2.pprinter);
                return new SequenceFormatter(FSharpList<PrecPrn>.Cons(t.item1.pprinter, FSharpList<PrecPrn>.Cons(index, FSharpList<PrecPrn>.Empty)));
              }
            case 18:
              {
                RealTupAcc t = (RealTupAcc)this;
                // The tuple position is formatted with the invariant culture and joined to item1
                // by DotInfixPrinter4.
                PrnFn prnFn = new LiteralFormatter(t.item2.ToString(CultureInfo.InvariantCulture));
                return new DotInfixPrinter4(t.item1.pprinter, new PrecedenceFixedPrinter2(prnFn));
              }
          }
        }
      }

      public PrecPrn pprinterCase(BoolExpr t1, RealExpr t2)
      {
        // Pairs the arm's condition with its real value using ColonInfixPrinter2, a separate class
        // from the annotation printers of the other sorts.
        return new ColonInfixPrinter2(t1.pprinter, t2.pprinter);
      }

      public override string ToString()
      {
        return Printer.Prn2Str(this.pprinter.Invoke(1000));
      }
    }

    public abstract partial class ArrExpr
    {
      public PrecPrn pprinter
      {
        get
        {
          switch (Tag)
          {
            default:
              {
                // An array variable prints with its item1 printer, unchanged.
                ArrVar t = (ArrVar)this;
                return t.item1.pprinter;
              }
            case 1:
              {
                ArrOfExprL t = (ArrOfExprL)this;
                // Each element expression is mapped through the shared PprinterSelector in list
                // order. An empty list yields an ArrayPrinter over no elements.
                return new ArrayPrinter(Printer.prnMap(PprinterSelector.Instance, t.item));
              }
            case 2:
              {
                ArrIte t = (ArrIte)this;
                // The array conditional is wrapped in parentheses, as in the other sorts.
                PrecPrn ite = new TernaryPrinter4(t.item1.pprinter, t.item2.pprinter, t.item3.pprinter);
                return new ParenthesizedPrinter3(ite);
              }
            case 3:
              {
                ArrCase t = (ArrCase)this;
                // The arms go through the CasePrinter4 closure, which is given this node. The
                // default arm is built from DefaultPrinter4 and item2, and is appended last.
                FSharpList<PrecPrn> cases = Printer.prnMap(new CasePrinter4 { @this = this }, t.item1);
                PrecPrn dflt = new AnnotatedInfixPrinter(new PrecedenceFunctionHolder(DefaultPrinter4.Instance), t.item2.pprinter);
                return new CaseListPrinter2(Operators.op_Append(cases, FSharpList<PrecPrn>.Cons(dflt, FSharpList<PrecPrn>.Empty)));
              }
            case 4:
              {
                ArrArrAcc t = (ArrArrAcc)this;
                // BracketedPrinter4 and SequencePrinter3 are also used by left-hand-side array
                // access, so changing them changes both outputs.
                PrecPrn index = new BracketedPrinter4(t.item2.pprinter);
                return new SequencePrinter3(FSharpList<PrecPrn>.Cons(t.item1.pprinter, FSharpList<PrecPrn>.Cons(index, FSharpList<PrecPrn>.Empty)));
              }
            case 5:
              {
                ArrTupAcc t = (ArrTupAcc)this;
                // The tuple position is formatted with the invariant culture.
                // QualifiedInfixPrinter is shared with left-hand-side tuple access.
                PrnFn prnFn = new LiteralPrinter(t.item2.ToString(CultureInfo.InvariantCulture));
                return new QualifiedInfixPrinter(t.item1.pprinter, new PrinterProvider2(prnFn));
              }
          }
        }
      }
    }

    public abstract partial class TupExpr
    {
      public PrecPrn pprinter
      {
        get
        {
          switch (Tag)
          {
            default:
              {
                // A tuple variable prints with its item1 printer, unchanged.
                TupVar t = (TupVar)this;
                return t.item1.pprinter;
              }
            case 1:
              {
                TupOfExprL t = (TupOfExprL)this;
                // The component printers come from the shared PprinterSelector2 in list order and
                // are printed together as one application.
                return new ApplicationPrinter(Printer.prnMap(PprinterSelector2.Instance, t.item));
              }
            case 2:
              {
                TupIte t = (TupIte)this;
                // The tuple conditional is wrapped in parentheses, as in the other sorts.
                PrecPrn ite = new ConditionalPrinter(t.item1.pprinter, t.item2.pprinter, t.item3.pprinter);
                return new ParenthesizedPrinter4(ite);
              }
            case 3:
              {
                TupCase t = (TupCase)this;
                // The arms go through the CaseSelectorPrinter closure, which is given this node.
                // The default arm from DefaultPrinter5 and item2 is appended last.
                FSharpList<PrecPrn> cases = Printer.prnMap(new CaseSelectorPrinter { @this = this }, t.item1);
                PrecPrn dflt = new TypeAnnotationPrinter5(new PrecedencePrinter(DefaultPrinter5.Instance), t.item2.pprinter);
                return new CaseListPrinter3(Operators.op_Append(cases, FSharpList<PrecPrn>.Cons(dflt, FSharpList<PrecPrn>.Empty)));
              }
            case 4:
              {
                TupArrAcc t = (TupArrAcc)this;
                // Here the index is wrapped by ListPrinter, not by one of the bracket printers the
                // other sorts use.
                PrecPrn index = new ListPrinter(t.item2.pprinter);
                return new SequencePrinter4(FSharpList<PrecPrn>.Cons(t.item1.pprinter, FSharpList<PrecPrn>.Cons(index, FSharpList<PrecPrn>.Empty)));
              }
            case 5:
              {
                TupTupAcc t = (TupTupAcc)this;
                // The tuple position is formatted with the invariant culture and placed after
                // item1 by QualifiedNamePrinter.
                PrnFn prnFn = new TextPrinter3(t.item2.ToString(CultureInfo.InvariantCulture));
                return new QualifiedNamePrinter(t.item1.pprinter, new FixedPrinter(prnFn));
              }
          }
        }
      }

      /// <summary>
      /// Pairs a boolean condition with a tuple value for one case arm.
      /// </summary>
      public PrecPrn pprinterCase(BoolExpr t1, TupExpr t2)
      {
        return new TypeSignaturePrinter(t1.pprinter, t2.pprinter);
      }

      /// <summary>
      /// Prints at precedence 1000 through Printer.Prn2Str, matching the other sorts.
      /// </summary>
      public override string ToString()
      {
        return Printer.Prn2Str(this.pprinter.Invoke(1000));
      }
    }

    public abstract partial class LhsExpr
    {
      public PrecPrn pprinter
      {
        get
        {
          switch (Tag)
          {
            default:
              {
                // A left-hand-side variable prints with its item1 printer, unchanged.
                LhsVar t = (LhsVar)this;
                return t.item1.pprinter;
              }
            case 1:
              {
                LhsArrAcc t = (LhsArrAcc)this;
                // Uses the same BracketedPrinter4 and SequencePrinter3 as array access on array
                // expressions, so an assignment target prints like the matching read.
                PrecPrn index = new BracketedPrinter4(t.item2.pprinter);
                return new SequencePrinter3(FSharpList<PrecPrn>.Cons(t.item1.pprinter, FSharpList<PrecPrn>.Cons(index, FSharpList<PrecPrn>.Empty)));
              }
            case 2:
              {
                LhsTupAcc t = (LhsTupAcc)this;
                // The position is formatted with the invariant culture. It shares
                // QualifiedInfixPrinter with array tuple access, but wraps its text with
                // PrinterFunctionHolder.
                PrnFn prnFn = new StringPrinter3(t.item2.ToString(CultureInfo.InvariantCulture));
                return new QualifiedInfixPrinter(t.item1.pprinter, new PrinterFunctionHolder(prnFn));
              }
          }
        }
      }

      public override string ToString()
      {
        return Printer.Prn2Str(this.pprinter.Invoke(1000));
      }
    }

    public abstract partial class Expr
    {
      public PrecPrn pprinter
      {
        get
        {
          // Each tag unwraps one sort and returns that inner expression's printer unchanged, so an
          // Expr prints exactly as the expression it wraps. Tag 0 is the boolean case.
          switch (Tag)
          {
            default:
              return ((Ebool)this).item.pprinter;
            case 1:
              return ((Ebtv)this).item.pprinter;
            case 2:
              return ((Enat)this).item.pprinter;
            case 3:
              return ((Eint)this).item.pprinter;
            case 4:
              return ((Ereal)this).item.pprinter;
            case 5:
              return ((Earr)this).item.pprinter;
            case 6:
              return ((Etup)this).item.pprinter;
            case 7:
              return ((Elhs)this).item.pprinter;
          }
        }
      }

      public override string ToString()
      {
        // Printing goes through the inner expression's printer at precedence 1000, so this text
        // matches the right side of a substitution line built by NamedExprPrinter.
        return Printer.Prn2Str(this.pprinter.Invoke(1000));
      }
    }
  }
}
