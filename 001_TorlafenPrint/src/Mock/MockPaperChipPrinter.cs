/*
 * Extends the base mock with a PaperChipReader built from the public MockPaperChipStatus, whose
 * values start at zero, and one null argument.
 */
using Torlafen.Print.Mock.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
    public class MockPaperChipPrinter : MockTorlafenPrinter, IHavePaperChip
    {
        public MockPaperChipStatus MockPaperChipStatus { get; } = new MockPaperChipStatus();
        public MockPaperChipPrinter(string printerName) : base(printerName)
        {
            PaperChip = new PaperChipReader(MockPaperChipStatus, null);
        }

        public PaperChipReader PaperChip { get; }
    }
}
