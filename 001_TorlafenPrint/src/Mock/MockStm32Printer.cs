/*
 * Extends the base mock with an InterfaceChip built from the public MockStm32Status, whose
 * STM32Version starts at zero, and one null argument.
 */
using Torlafen.Print.Mock.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
    public class MockStm32Printer : MockTorlafenPrinter, IHaveInterfaceChip
    {
        public MockStm32Status HiddenStm32Status { get; } = new MockStm32Status();
        public MockStm32Printer(string printerName) : base(printerName) 
        {
            InterfaceFirmware = new InterfaceChip(HiddenStm32Status, null);
        }

        public InterfaceChip InterfaceFirmware { get; }
    }
}
