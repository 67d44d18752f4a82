/*
 * Checks that startup turns device descriptions into printers of the registered class for each
 * model, with firmware versions and roll state read from the device attributes.
 */
using System;
using System.Linq;
using Torlafen.Print;
using Xunit;

namespace QuadeNor.Tests
{
    public class PrinterTests
    {
        [Fact]
        public void Startup_GivesTheRegisteredPrinterClassesForTheDevicesGiven_AndNoneForNone()
        {
            var printers = Given.Printers(
                "<Device Model='IP60' Firmware='1.20' RollInstalled='true' />",
                "<Device Model='LX910' Stm32='3.4' />",
                "<Device Model='RX500' />",
                "<Device Model='ZX1' />");

            // ZX1 gives no printer, so only the other three appear, in the order the devices were
            // given.
            Assert.Equal(new[] { "IP60", "LX910", "RX500" }, printers.Select(p => p.CodeName));
            Assert.Equal(new Version(1, 20), printers[0].CoreFirmware.FirmwareVersion);
            Assert.True(((IP60)printers[0]).PaperChip.IsRollInstalled);
            Assert.Equal(new Version(3, 4), ((LX910)printers[1]).InterfaceFirmware.FirmwareVersion);
            // With no devices the device variable is cleared, and no printers come back.
            Assert.Empty(Given.Printers());
        }
    }
}
