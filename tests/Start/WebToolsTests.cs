using System;
using System.IO;
using Xunit;

namespace Cyvenia.Tests.Start;

/* The start of the web tools: a posted form under a CGI server, and a tool's failure on the page. */
[Collection("Console")]
public class WebToolsTests
{
    /* Standard input of a CGI program whose server keeps the connection open: the body, then no end. */
    sealed class OpenConnection : TextReader
    {
        readonly string body;
        int pos;
        public OpenConnection(string body) { this.body = body; }
        public override int Read()
        {
            if (pos == body.Length) throw new IOException("read past the posted body: the server sends no end of input");
            return body[pos++];
        }
        public override int Peek() => pos == body.Length ? -1 : body[pos];
        public override int Read(char[] buffer, int index, int count)
        {
            if (pos == body.Length) throw new IOException("read past the posted body: the server sends no end of input");
            int n = Math.Min(count, body.Length - pos);
            body.CopyTo(pos, buffer, index, n);
            pos += n;
            return n;
        }
    }

    [Fact]
    public void APostedFormIsReadByItsContentLength()
    {
        const string body = "TeachingTool=RadixBaseConverterTool&numberFormat=Radix-B&oldB=2&newB=10&num=1%2C0%2C1%2C1";
        var oldIn = Console.In; var oldOut = Console.Out;
        var output = new StringWriter();
        var env = new[] { ("GATEWAY_INTERFACE", "CGI/1.1"), ("REQUEST_METHOD", "POST"), ("CONTENT_LENGTH", body.Length.ToString()) };
        try
        {
            foreach (var (k, v) in env) Environment.SetEnvironmentVariable(k, v);
            Console.SetIn(new OpenConnection(body)); Console.SetOut(output);
            Assert.Equal(0, CyveniaExe.Program.Main(new string[0]));
        }
        finally
        {
            foreach (var (k, _) in env) Environment.SetEnvironmentVariable(k, null);
            Console.SetIn(oldIn); Console.SetOut(oldOut);
        }
        Assert.StartsWith("Content-Type: text/html; charset=utf-8\n\n<!DOCTYPE html>", output.ToString());
        Assert.Contains("is 11 in decimal", output.ToString());
    }

    [Fact]
    public void ATeachingToolFailureIsShownOnThePage()
    {
        var oldOut = Console.Out;
        var output = new StringWriter();
        try
        {
            Console.SetOut(output);
            // the digit 2 in base 2
            CyveniaExe.WebTools.Run(new[] { "tool", "TeachingTool=RadixBaseConverterTool&numberFormat=Radix-B&oldB=2&newB=10&num=1,2" });
        }
        finally { Console.SetOut(oldOut); }
        Assert.EndsWith("<body>\n<p>ParseNumber: digits&gt;=base</p>\n</body>\n</html>\n", output.ToString());
    }
}
