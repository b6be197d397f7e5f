namespace Cyvenia.Systems
{
  using System;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;

  using Printer = Cyvenia.Core.Printer;

  using StreamWriter     = System.IO.StreamWriter;
  using TextWriter       = System.IO.TextWriter;

  /// <summary>
  /// Functions for reading and writing AIF programs.
  /// </summary>
  public static partial class AifPrinter
  {
    // ***************************** AIF: Pretty Printing *****************************

    /// <summary>
    /// Prints an indentation, the list seqL = [f_1, ..., f_n] as f_1 ++ ... ++ f_n
    /// and a line break on strFn.
    /// </summary>
    internal sealed partial class FuncListHolder : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      /// <summary>
      /// seqL is kept as given, so an empty list prints only the indentation and the line break.
      /// </summary>
      internal FuncListHolder(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        // Indent comes first because the items follow on the same line, so PrnIndent must run
        // before PrnList.
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        // The line break is written last so each list ends its own line, and the Unit from this
        // final write becomes the result.
        return strFn.Invoke("\n");
      }
    }

    /// <summary>
    /// Prints an "invar" XML element with the given attributes and children on strFn.
    /// </summary>
    [Serializable]
    internal sealed class InvarElementPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal InvarElementPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        // The element name is fixed, and the attributes and children pass through unchanged.
        Printer.PrnXMLElem("invar", attributes, childs, strFn);
        // F# represents unit as null in .NET, so null is the Unit value to return here.
        return null;
      }
    }

    /// <summary>
    /// Prints an indentation, the list seqL = [f_1, ..., f_n] as f_1 ++ ... ++ f_n
    /// and a line break on strFn.
    /// </summary>
    [Serializable]
    internal sealed class IndentedChildPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

      internal IndentedChildPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        return strFn.Invoke("\n");
      }
    }

    /// <summary>
    /// Prints an "invar" XML element with the given attributes and children on strFn.
    /// </summary>
    [Serializable]
    internal sealed class InvarXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal InvarXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("invar", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Prints an indentation, the list seqL = [f_1, ..., f_n] as f_1 ++ ... ++ f_n
    /// and a line break on strFn.
    /// </summary>
    [Serializable]
    internal sealed class IndentedListPrinter3 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

      internal IndentedListPrinter3(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        return strFn.Invoke("\n");
      }
    }

    /// <summary>
    /// Writes a string to the given text writer.
    /// </summary>
    [Serializable]
    internal sealed class StreamStringWriter : FSharpFunc<string, Unit>
    {
      public TextWriter stream;

      internal StreamStringWriter(TextWriter stream)
      {
        this.stream = stream;
      }

      public override Unit Invoke(string x)
      {
        // This only writes, and the writer may buffer the text, so the caller owns flushing and
        // disposing the stream.
        stream.Write(x);
        return null;
      }
    }

    /// <summary>
    /// Writes a string to the given stream.
    /// </summary>
    [Serializable]
    internal sealed class StreamTextWriter : FSharpFunc<string, Unit>
    {
      public StreamWriter stream;

      internal StreamTextWriter(StreamWriter stream)
      {
        this.stream = stream;
      }

      public override Unit Invoke(string x)
      {
        stream.Write(x);
        return null;
      }
    }
  }
}
