/*
 * Checks how queueing a catalogue against connected printers picks updates: which components get
 * one, which version channel is read, how driver updates are merged, how catalogue values reach
 * the device and when a self-update is set; the last test drives mock printers directly instead of
 * devices.
 */
using System;
using System.Globalization;
using System.Linq;
using Torlafen.Print;
using Torlafen.Print.Mock;
using QuadeNor.Model;
using QuadeNor.Model.Updates;
using Xunit;

namespace QuadeNor.Tests
{
    public class UpdateCollectionTests
    {
        private const string IP60 = "<Device Model='IP60' Name='IP60 Front' Firmware='1.20' Pga='5' Driver='Photo Driver' DriverVersion='1.0' />";
        private const string LX910 = "<Device Model='LX910' Name='Label 910' Firmware='1.10' Pga='3' Stm32='3.4' Driver='Label Driver' DriverVersion='1.0' />";

        [Fact]
        public void QuickCheck_FindsEachPrintersUpdates_AndNoneWhenUpToDate()
        {
            var printers = Given.Printers(IP60, LX910);

            var updates = Given.Updates(
                "<IP60><Driver Version='1.1' InfID='USB\\PID_60' /><Firmware Version='1.30' /><PGA Version='6' /></IP60>" +
                "<LX910><Driver Version='1.1' InfID='USB\\PID_910' /><Firmware Version='1.10' /><PGA Version='4' /><STM32 Version='3.5' /></LX910>",
                printers);

            // Updates follow printer order, each printer's driver first, then firmware, PGA and
            // STM32; the LX910 gets no firmware update because the catalogue's 1.10 equals its
            // installed 1.10. Driver updates are named by driver, the rest by the printer's Name.
            Assert.Equal(new[]
            {
                "DriverUpdate Photo Driver", "FirmwareUpdate IP60 Front", "PgaUpdate IP60 Front",
                "DriverUpdate Label Driver", "PgaUpdate Label 910", "STM32Update Label 910",
            }, updates.Select(u => u.GetType().Name + " " + u.Target));
            // Catalogue versions equal to the installed ones, and components the catalogue leaves
            // out, queue nothing.
            Assert.Empty(Given.Updates(
                "<IP60><Driver Version='1.0' InfID='USB\\PID_60' /><Firmware Version='1.20' /><PGA Version='5' /></IP60>" +
                "<LX910><STM32 Version='3.4' /></LX910>", printers));
        }

        [Fact]
        public void VersionChannel_FallsBackFromAlphaToBetaToRelease_AndAPrinterSpecificVersionWinsOnlyWhenHigher()
        {
            var printers = Given.Printers(IP60, LX910);
            Version Firmware(string firmware, VersionPriority priority) =>
                Given.Updates("<IP60>" + firmware + "</IP60>", printers, priority).OfType<FirmwareUpdate>().Single().LatestVersion;

            // Alpha with no AlphaVersion falls back to BetaVersion 1.40, and with neither it gets
            // Version 1.30; Release ignores the alpha 1.50 and beta 1.40 entries.
            Assert.Equal(new Version(1, 40), Firmware("<Firmware Version='1.30' BetaVersion='1.40' />", VersionPriority.Alpha));
            Assert.Equal(new Version(1, 30), Firmware("<Firmware Version='1.30' />", VersionPriority.Alpha));
            Assert.Equal(new Version(1, 30), Firmware("<Firmware Version='1.30' AlphaVersion='1.50' BetaVersion='1.40' />", VersionPriority.Release));

            var printHub = new InstalledSoftware("PrintHub", typeof(PrinterManager).Assembly.Location);
            Version PrintHub(string xml) =>
                UpdateFactory.GetSoftwareUpdate(Given.Catalogue(xml).Element("PrintHub"), printHub, printers).LatestVersion;

            // With both printers connected, the LX910's 2.5 beats the base 2.0 and the IP60's 2.1;
            // the LX910's 1.5 in the next line stays below the base, so 2.0 stands.
            Assert.Equal(new Version(2, 5), PrintHub("<PrintHub Version='2.0'><LX910 Version='2.5' /><IP60 Version='2.1' /></PrintHub>"));
            Assert.Equal(new Version(2, 0), PrintHub("<PrintHub Version='2.0'><LX910 Version='1.5' /></PrintHub>"));
        }

        [Fact]
        public void DriverUpdate_IsQueuedOncePerDriverName_AndOnlyWithAnInfID()
        {
            var printers = Given.Printers(
                "<Device Model='LX910' Name='A' Driver='Label Driver' />",
                "<Device Model='LX910' Name='B' Driver='Label Driver' />",
                "<Device Model='IP60' Driver='Photo Driver' />");

            var updates = Given.Updates(
                "<LX910><Driver Version='2.0' InfID='USB\\PID_910' /></LX910><IP60><Driver Version='2.0' /></IP60>", printers);

            // The two LX910s share Label Driver and give one update, whose HardwareID is the
            // InfID; the IP60's driver entry has no InfID, so it gives none.
            var driver = Assert.Single(updates.DriverUpdates);
            Assert.Equal("Label Driver", driver.Target);
            Assert.Equal("USB\\PID_910", driver.HardwareID);
        }

        [Fact]
        public void CatalogueValues_ReachThePrintHeadAsWrittenOnAnyLocale_AndClearAnIP60sAlignmentWarning()
        {
            var printers = Given.Printers("<Device Model='IP60' AlignmentSuppressed='true' />");

            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the comma is the decimal mark, so a culture-bound parse would misread
            // 0.25; the finally restores the process-wide culture for the tests that follow.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Only queueing happens here, with no update performed, yet the values reach the
                // device.
                Given.Updates("<IP60><Values><DyeLow>0.25</DyeLow><PigmentLow>1.5</PigmentLow></Values></IP60>", printers);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            var ip60 = (IP60)printers.Single();
            // 0.25 arrives as 250,000,000 and 1.5 as 1,500,000,000, a factor of 1,000,000,000, so
            // the decimal point was read as written.
            Assert.Equal(250_000_000, Given.Device(ip60).DyeLowValue);
            Assert.Equal(1_500_000_000, Given.Device(ip60).PigmentLowValue);
            // The device was set up with alignment suppressed; after queueing, the warning is no
            // longer suppressed.
            Assert.False(ip60.PrintHead.SuppressAlignmentWarning);
        }

        [Fact]
        public void SelfUpdate_IsSetOnlyByANewerUpdater()
        {
            var printers = Given.Printers();

            Assert.Equal(new Version(99, 0), Given.Updates("<Updater Version='99.0' />", printers).SelfUpdate.LatestVersion);
            // An updater version of 0.1 leaves SelfUpdate null, while 99.0 sets it.
            Assert.Null(Given.Updates("<Updater Version='0.1' />", printers).SelfUpdate);
        }

        [Fact]
        public void MockPrinters_ReportTheVersionsAndRollTheirStatusesHold_AndAnUnavailableOneIsSkipped()
        {
            var printer = new MockStm32Printer("Mock 910");
            printer.HiddenHC11Status.FirmwareVersion = "1.25";
            printer.HiddenHC11Status.PgaVersion = 7;
            // 0x0305 is reported below as 3.5, high byte 3 and low byte 5, and the integer PGA 7
            // as 7.0.
            printer.HiddenStm32Status.STM32Version = 0x0305;
            var unavailable = new MockStm32Printer("Gone") { CurrentState = SystemStatus.Unavailable };

            // The catalogue element is named after the mock class; the unavailable printer
            // contributes nothing, so all three updates come from the first printer.
            var updates = Given.Updates(
                "<MockStm32Printer><Firmware Version='2.0' /><PGA Version='8' /><STM32 Version='4.0' /></MockStm32Printer>",
                new TorlafenPrinterCollection { printer, unavailable });

            Assert.Equal(new[] { "1.25", "7.0", "3.5" }, updates.Select(u => u.CurrentVersion.ToString()));

            // While BlockUpdateStatus is set the status refresh fails and commands cannot be sent;
            // clearing it restores both.
            var silent = new MockTorlafenPrinter("Silent") { BlockUpdateStatus = true };
            Assert.False(silent.UpdateStatus());
            Assert.False(silent.CanSendCommands);
            silent.BlockUpdateStatus = false;
            Assert.True(silent.UpdateStatus());
            Assert.True(silent.CanSendCommands);

            var paper = new MockPaperChipPrinter("Mock IP60");
            Assert.False(paper.PaperChip.IsRollInstalled);
            // The roll counts as installed only after MediaLengthFull is set, here to 500.
            paper.MockPaperChipStatus.MediaLengthFull = 500;
            Assert.True(paper.PaperChip.IsRollInstalled);
        }
    }
}
