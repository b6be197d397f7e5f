/*
 * Builds XML printing blocks for surface calls and depth calls, singly and as lists. Each per-call
 * method turns the record's names into blocks with PrnXMLQName and its conditions with
 * PrnXMLBoolExpr. It wraps each condition or inner name in an element printer inside a container
 * block. The ordered children then go to PrnXMLElemBlock under a "call" element. The list methods
 * pair the whole list with a shared per-call printer instance under "srfcC" or "dpthC". A Block is
 * an F# function taking a string-consuming function, so the caller supplies the output function
 * when applying the result.
 */
using Microsoft.FSharp.Collections;
using Block = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using Attribs = Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>>;

namespace Cyvenia.Systems
{
    public static partial class AifPrinter
    {
        // printing functions (XML)
        public static Block PrnXMLSurfaceCall(Aif.SurfaceCall c)
        {
            string name = "call";
            Attribs attribs = Attribs.Empty;

            Block surfaceName = PrnXMLQName(c.SurfaceName);
            Block clockName = PrnXMLQName(c.ClockName);

            // Each condition is wrapped twice: an element printer holding the printed boolean
            // expression is the only item of a container block, so each call part becomes one
            // container child holding one element.
            Block startBlock = new IndentedListPrinter(ListModule.OfArray(new Block[]
            {
                new StartElementPrinter(Attribs.Empty, ListModule.OfArray(new Block[] { PrnXMLBoolExpr(c.StartCondition) }))
            }));

            Block promptBlock = new IndentedSeqPrinter(ListModule.OfArray(new Block[]
            {
                new ParamElementPrinter(Attribs.Empty, ListModule.OfArray(new Block[] { PrnXMLBoolExpr(c.PromptCondition) }))
            }));

            Block insideBlock = new IndentedItemsPrinter(ListModule.OfArray(new Block[]
            {
                new InstElementPrinter(Attribs.Empty, ListModule.OfArray(new Block[] { PrnXMLQName(c.InsideName) }))
            }));

            // Arguments are not converted here; the argument list and a shared per-argument
            // printer instance are handed to AppListPrinter together.
            Block arguments = new AppListPrinter(ArgPrinterFunction.Instance, c.Arguments);

            // The array order is the order the children reach PrnXMLElemBlock: surface name, clock
            // name, start, prompt, inside, arguments; reordering it changes the element's child
            // sequence.
            Block[] subblocks = { surfaceName, clockName, startBlock, promptBlock, insideBlock, arguments };
            return Cyvenia.Core.Printer.PrnXMLElemBlock(name, attribs, ListModule.OfArray(subblocks));
        }

        public static Block PrnXMLDepthCall(Aif.DepthCall c)
        {
            string name = "call";
            Attribs attribs = Attribs.Empty;

            Block depthName = PrnXMLQName(c.DepthName);
            Block clockName = PrnXMLQName(c.ClockName);

            // Depth calls read the fields suffixed with 2 for the abort, suspend and strong
            // conditions. They print three names (inside, term, invariant) where surface calls
            // print one.
            Block abortBlock = new DepthCallBody(ListModule.OfArray(new Block[]
            {
                new AbortElementPrinter(Attribs.Empty, ListModule.OfArray(new Block[] { PrnXMLBoolExpr(c.AbortCondition2) }))
            }));

            Block suspendBlock = new DepthCallWhenBlock(ListModule.OfArray(new Block[]
            {
                new DepthCallWhen(Attribs.Empty, ListModule.OfArray(new Block[] { PrnXMLBoolExpr(c.SuspendCondition2) }))
            }));

            Block strongBlock = new DepthCallSourceBlock(ListModule.OfArray(new Block[]
            {
                new DepthCallSource(Attribs.Empty, ListModule.OfArray(new Block[] { PrnXMLBoolExpr(c.StrongCondition2) }))
            }));

            Block insideBlock = new DepthCallStartBlock(ListModule.OfArray(new Block[]
            {
                new DepthCallStart(Attribs.Empty, ListModule.OfArray(new Block[] { PrnXMLQName(c.InsideName2) }))
            }));

            Block termBlock = new DepthCallEndBlock(ListModule.OfArray(new Block[]
            {
                new DepthCallEnd(Attribs.Empty, ListModule.OfArray(new Block[] { PrnXMLQName(c.TermName) }))
            }));

            Block invariantBlock = new DepthCallLimitBlock(ListModule.OfArray(new Block[]
            {
                new DepthCallLimit(Attribs.Empty, ListModule.OfArray(new Block[] { PrnXMLQName(c.InvariantName) }))
            }));

            Block arguments = new DepthCallOutputs(ArgPrinter.Instance, c.Arguments2);

            Block[] subblocks = { depthName, clockName, abortBlock, suspendBlock, strongBlock, insideBlock, termBlock, invariantBlock, arguments };
            return Cyvenia.Core.Printer.PrnXMLElemBlock(name, attribs, ListModule.OfArray(subblocks));
        }

        public static Block PrnXMLSurfaceCalls(FSharpList<Aif.SurfaceCall> surfaceCalls)
        {
            string name = "srfcC";
            Attribs attribs = Attribs.Empty;

            // The whole list becomes a single child block built from the list and a shared
            // per-call printer, so the list element always receives exactly one child block.
            Block[] subblocks = { new SurfaceCallList(surfaceCalls, SurfaceCallPrinter.Instance) };
            return Cyvenia.Core.Printer.PrnXMLElemBlock(name, attribs, ListModule.OfArray(subblocks));
        }

        public static Block PrnXMLDepthCalls(FSharpList<Aif.DepthCall> dpthCD)
        {
            string name = "dpthC";
            Attribs attribs = Attribs.Empty;

            Block[] subblocks = { new DepthCallList(dpthCD, DepthCallPrinter.Instance) };
            return Cyvenia.Core.Printer.PrnXMLElemBlock(name, attribs, ListModule.OfArray(subblocks));
        }
    }
}
