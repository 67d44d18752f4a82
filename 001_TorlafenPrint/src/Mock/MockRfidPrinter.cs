/*
 * Extends the base mock with whatever IRfidModule the caller passes, stored as given with no null
 * check.
 */
using Torlafen.Print.Mock.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
    public class MockRfidPrinter : MockTorlafenPrinter, IHaveRfid
    {
        public MockRfidPrinter(string printerName, IRfidModule rfid) : base(printerName)
        {
            RfidModule = rfid;
        }

        public IRfidModule RfidModule { get; }
    }
}
