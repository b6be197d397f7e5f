/*
 * Builds deferred printers for expression nodes as F# function objects: each class derives from
 * FSharpFunc taking a string sink and returning Unit. A constructor only captures data, and output
 * happens only when Invoke is later called with a sink. Most classes store an attribute list and
 * child printers, then pass them with a fixed tag name to Cyvenia.Core.Printer.PrnXMLElem. The
 * children are themselves ElemPrinter values, so a whole tree can be built before anything is
 * written. AppPrinter2 and ListPrinter instead forward to PrnApp and PrnList.
 */
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using ElemPrinter = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;

namespace Cyvenia.Systems;

//printing of bitvector and natural number expressions as XML elements
public static partial class AifPrinter
{
	//prints a list of guarded cases with the given item printer
	internal sealed partial class AppPrinter2 : ElemPrinter
	{
		/// <summary>
		/// Captures the list of condition/bitvector-expression pairs and a function that turns one
		/// pair into its own ElemPrinter; no printing is done here.
		/// </summary>
		internal AppPrinter2(FSharpList<System.Tuple<BoolExpr, BtvExpr>> cl, FSharpFunc<System.Tuple<BoolExpr, BtvExpr>, ElemPrinter> prnFn)
		{
			Cases = cl;
			ItemPrinter = prnFn;
		}

		/// <summary>
		/// Reads the captured cases and item function at call time and hands them, with the sink,
		/// to PrnApp, so the same instance can be invoked again with another sink.
		/// </summary>
		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnApp(ItemPrinter, Cases, strFn);
			// F# represents unit as null at runtime, so returning null satisfies the Unit result;
			// every Invoke below does the same.
			return null;
		}
	}

	/// <summary>
	/// Deferred printer for a "case" element; attributes are name/value string pairs and childs are
	/// nested printers.
	/// </summary>
	internal sealed class CaseElement : ElemPrinter
	{
		/// <summary>
		/// Public mutable fields are read only when Invoke runs, so anything assigned after
		/// construction but before invocation is what gets printed.
		/// </summary>
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal CaseElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			// The tag literal is the only difference between these element classes; editing it
			// renames the element in the output.
			Cyvenia.Core.Printer.PrnXMLElem("case", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape as CaseElement but emits the "next" tag.
	/// </summary>
	internal sealed class NextElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal NextElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("next", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "cont" tag.
	/// </summary>
	internal sealed class ContElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal ContElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("cont", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "arrAcc" tag.
	/// </summary>
	internal sealed class ArrayAccessElement2 : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal ArrayAccessElement2(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("arrAcc", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "tupAcc" tag.
	/// </summary>
	internal sealed class TupleAccessElement2 : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal TupleAccessElement2(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("tupAcc", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "if" tag; attributes and children are supplied entirely by the
	/// caller.
	/// </summary>
	internal sealed class IfElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal IfElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("if", attributes, childs, strFn);
			return null;
		}
	}

	//prints a sequence of element printers one after the other
	internal sealed class ListPrinter : ElemPrinter
	{
		/// <summary>
		/// Printers are passed to PrnList in list order, so the order of this list fixes the order
		/// of their output.
		/// </summary>
		public FSharpList<ElemPrinter> seqL;

		internal ListPrinter(FSharpList<ElemPrinter> seqL)
		{
			this.seqL = seqL;
		}

		public override Unit Invoke(StrFn strFn)
		{
			// Unlike the element classes, no tag name is given here; the list and sink go to
			// PrnList as they stand.
			Cyvenia.Core.Printer.PrnList(seqL, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "var" tag.
	/// </summary>
	internal sealed class VarElement2 : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal VarElement2(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("var", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "natConst" tag.
	/// </summary>
	internal sealed class NatConstElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal NatConstElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("natConst", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "natOfBtv" tag.
	/// </summary>
	internal sealed class NatOfBtvElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal NatOfBtvElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("natOfBtv", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "abs" tag.
	/// </summary>
	internal sealed class AbsElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal AbsElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("abs", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "sat" tag.
	/// </summary>
	internal sealed class SatElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal SatElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("sat", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "add" tag; the operands are whatever printers the caller puts in
	/// childs.
	/// </summary>
	internal sealed class AddElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal AddElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("add", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "sub" tag; the order of childs is kept as given, so operand order
	/// is up to the caller.
	/// </summary>
	internal sealed class SubElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal SubElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("sub", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "mul" tag.
	/// </summary>
	internal sealed class MulElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal MulElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("mul", attributes, childs, strFn);
			return null;
		}
	}

	/// <summary>
	/// Same shape, emitting the "div" tag; as with "sub", the caller sets the order of the operands
	/// in childs.
	/// </summary>
	internal sealed class DivElement : ElemPrinter
	{
		public FSharpList<System.Tuple<string, string>> attributes;
		public FSharpList<ElemPrinter> childs;

		internal DivElement(FSharpList<System.Tuple<string, string>> attributes, FSharpList<ElemPrinter> childs)
		{
			this.attributes = attributes;
			this.childs = childs;
		}

		public override Unit Invoke(StrFn strFn)
		{
			Cyvenia.Core.Printer.PrnXMLElem("div", attributes, childs, strFn);
			return null;
		}
	}
}
