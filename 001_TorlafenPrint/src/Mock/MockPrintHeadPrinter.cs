/*
 * Extends the base mock with a print head: a UnibodyPrinthead built from the internal
 * MockPrintHeadStatus defaults plus four null arguments, exposed through the PrintHead type.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Mock.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
    public class MockPrintHeadPrinter : MockTorlafenPrinter, IHavePrintHead
    {
        internal MockPrintHeadStatus HiddenPrintheadStatus { get; } = new MockPrintHeadStatus();
        public MockPrintHeadPrinter(string printerName) : base(printerName)
        {
            PrintHead = new UnibodyPrinthead(
                HiddenPrintheadStatus, null,
                null, null, null);
        }

        public PrintHead PrintHead { get; }
    }
}
