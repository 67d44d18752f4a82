/*
 * Checks that each update kind succeeds or fails by its package and by the printer's version
 * afterwards, and that an IP60 firmware update asks the user first. Printers come from device
 * descriptions, updates from the catalogue, and each package is a one-file zip in a temp folder.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Print;
using QuadeNor.Model;
using QuadeNor.Model.Updates;
using Xunit;

namespace QuadeNor.Tests
{
    /// <summary>
    /// Each update runs from a package in a folder, as PerformUpdateAsync copies it without a
    /// download.
    /// </summary>
    public class UpdateTests
    {
        [Fact]
        public async Task SoftwareUpdate_IsFoundFromTheInstalledFilesVersion_AndFailsWithoutAnInstaller()
        {
            var installed = typeof(PrinterManager).Assembly.Location;
            var catalogue = Given.Catalogue("<PrintHub Version='2.0' /><PTPhoto Version='1.0.0.0' />");

            var update = UpdateFactory.GetSoftwareUpdate(catalogue.Element("PrintHub"), new InstalledSoftware("PrintHub", installed));

            Assert.Equal(new Version(1, 0, 0, 0), update.CurrentVersion);
            Assert.Null(UpdateFactory.GetSoftwareUpdate(catalogue.Element("PTPhoto"), new InstalledSoftware("PTPhoto", installed)));
            // A package with no installer in it fails and leaves the status at Failure.
            Assert.False(await update.PerformUpdateAsync(Given.Package(update, "readme.txt", "no installer"), false));
            Assert.Equal(UpdateStatus.Failure, update.UpdateStatus);
        }

        [Fact]
        public async Task FirmwareUpdate_SucceedsOnlyWhenThePackagesImageRaisesThePrinter()
        {
            var printers = Given.Printers("<Device Model='LX910' Firmware='1.10' />");
            var update = Given.Updates("<LX910><Firmware Version='1.20' /></LX910>", printers).OfType<FirmwareUpdate>().Single();

            // The same update is retried: a package without a firmware image fails, and an image
            // at 1.15, below the target 1.20, fails too, because success is judged by the
            // printer's version afterwards.
            Assert.False(await update.PerformUpdateAsync(Given.Package(update, "notes.txt", ""), false));
            Assert.False(await update.PerformUpdateAsync(Given.Package(update, "engine.fzp", "Firmware=1.15"), false));
            Assert.True(await update.PerformUpdateAsync(Given.Package(update, "engine.fzp", "Firmware=1.20"), false));
            Assert.Equal(UpdateStatus.Success, update.UpdateStatus);
            // Progress ends at 1 on success.
            Assert.Equal(1, update.Progress);
            Assert.Equal(new Version(1, 20), printers[0].CoreFirmware.FirmwareVersion);
        }

        [Fact]
        public async Task FirmwareUpdate_OnAnIP60Crossing128_CalibratesOnlyWhenTheUserAgrees()
        {
            var printers = Given.Printers("<Device Model='IP60' Firmware='1.20' PaperOutCalibration='150' />");
            var update = Given.Updates("<IP60><Firmware Version='1.28' /></IP60>", printers).OfType<FirmwareUpdate>().Single();

            // Declining the confirm box stops the update before it starts.
            Assert.False(await update.PreUpdateCheck(new Answering(false)));

            var ok = new Answering(true);
            Assert.True(await update.PreUpdateCheck(ok));
            // After agreeing, the post-update step leaves the paper-out calibration at 150 and
            // shows two messages.
            await update.PostUpdateAction(ok);
            Assert.Equal(150, ((IP60)printers[0]).StockFeed.PaperOutCalibration);
            Assert.Equal(2, ok.Told.Count);
        }

        [Fact]
        public async Task PgaUpdate_SendsThePackagesImage()
        {
            var printers = Given.Printers("<Device Model='IP60' Pga='5' />");
            var update = Given.Updates("<IP60><PGA Version='6' /></IP60>", printers).OfType<PgaUpdate>().Single();

            // The PGA image raises the printer's PGA version from 5 to 6.
            Assert.True(await update.PerformUpdateAsync(Given.Package(update, "pga.fzp", "PGA=6"), false));
            Assert.Equal(6, printers[0].CoreFirmware.PgaVersion);
        }

        [Fact]
        public async Task STM32Update_SucceedsOnlyWhenThePackagesImageRaisesThePrinter()
        {
            var printers = Given.Printers("<Device Model='LX910' Stm32='3.4' />");
            var update = Given.Updates("<LX910><STM32 Version='3.5' /></LX910>", printers).OfType<STM32Update>().Single();

            // An image carrying the installed 3.4 does not raise the printer, so the update fails;
            // the 3.5 image succeeds.
            Assert.False(await update.PerformUpdateAsync(Given.Package(update, "interface.fzp", "STM32=3.4"), false));
            Assert.True(await update.PerformUpdateAsync(Given.Package(update, "interface.fzp", "STM32=3.5"), false));
            Assert.Equal(new Version(3, 5), ((LX910)printers[0]).InterfaceFirmware.FirmwareVersion);
        }
    }
}
