/*
 * Updates a printer's engine firmware by sending an .fzp file over its connection, then checks
 * that the printer reports the new version. Extra steps apply when the printer can be cast to IP60
 * and the update goes from below 1.28 to 1.28 or above. PreUpdateCheck first makes the user remove
 * the paper roll, and PostUpdateAction then calibrates the paper-out sensor and asks for the roll
 * to be reloaded. Both hooks read the constructor's versions rather than the printer, so they
 * agree even after the firmware has changed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF.MVVM;
using Torlafen.Print;

namespace QuadeNor.Model
{
	using Properties = QuadeNor.Properties.Resources;

	public sealed class FirmwareUpdate : Update
	{
		public FirmwareUpdate(string target, Version currentVersion,
			Version latestVersion, string updatefile, ITorlafenPrinter printer)
			: base(target, currentVersion, latestVersion, updatefile)
		{
			Printer = printer;
			Type = Properties.FirmwareUpdate;
		}

		public ITorlafenPrinter Printer { get; }

		public override string Name => "Engine: " + Target;
		/// <summary>
		/// The minor part is padded to two digits, so version 1.5 shows as "1.05" and 1.28 as
		/// "1.28".
		/// </summary>
		public override string OldVersionString => $"{CurrentVersion.Major}.{CurrentVersion.Minor:D2}";
		public override string VersionString => $"{LatestVersion.Major}.{LatestVersion.Minor:D2}";

		public override string ToString()
		{
			return $"{Target} - Firmware Update - {LatestVersion}";
		}

		private IP60 PrinterAsIP60 => Printer as IP60;
		/// <summary>
		/// Compared as System.Version, so 1.3 counts as below 1.28 because minor 3 is less than 28.
		/// </summary>
		private bool NeedsCalibration => PrinterAsIP60 != null && CurrentVersion < new Version("1.28") && LatestVersion >= new Version("1.28");

		public override async Task<bool> PreUpdateCheck(IInteractionService interaction)
		{
			return !NeedsCalibration || await CheckForPaperInstalledAsync(PrinterAsIP60, interaction);
		}

		/// <summary>
		/// The do-while always shows the prompt at least once, even with no roll installed, and
		/// repeats until a refreshed status reports no roll. Any answer other than true, including
		/// null, returns false.
		/// </summary>
		private async Task<bool> CheckForPaperInstalledAsync(IP60 calibratePrinter, IInteractionService interaction)
		{
			do
			{
				var result = interaction.ShowConfirmBox("Calibration required", 
					"Firmware update requires a printer calibration." +
					"\nRemove paper stock from the printer and click OK." +
					"\n(Cancel will skip the firmware update)");
				if (result != true)
				{
					Trace.Info("User chose to not calibrate and skip the firmware update");
					return false;
				}
				// Gives the printer a second before its status is refreshed and the roll sensor is
				// read again.
				await Task.Delay(1000);
				calibratePrinter.UpdateStatus();
			} while (calibratePrinter.PaperChip.IsRollInstalled);

			return true;
		}

		public override async Task PostUpdateAction(IInteractionService interaction)
		{
			if (NeedsCalibration)
			{
				Trace.Info("Calibrating Paper Out sensor after firmware update");
				PrinterAsIP60.StockFeed.CalibratePaperOut();
				await Task.Delay(3000);
				await PrinterAsIP60.WaitForStatusAsync(SystemStatus.Ready, 5000);
				// A low reading only produces a warning; the method still finishes and asks for
				// the paper to be reinstalled.
				if (PrinterAsIP60.StockFeed.PaperOutCalibration < 200)
				{
					Trace.Error($"Paper out sensor out of range: {PrinterAsIP60.StockFeed.PaperOutCalibration}");
					interaction.ShowMessageBox("Paper out calibration resulted in unexpected value. " +
						"If stock feed issues are experienced, please contact customer support.");
				}
				interaction.ShowMessageBox("You may now reinstall your paper stock.");
			}
		}

		protected override async Task<bool> ExecuteUpdateFiles(string updateLocation)
		{
			// When the printer already reports LatestVersion or newer, nothing is sent and the
			// method returns true.
			if (LatestVersion > Printer.CoreFirmware.FirmwareVersion)
			{
				CurrentProgress += 1;
				CurrentStep = Properties.SendingFirmware;
				var fwFile = System.IO.Directory.GetFiles(updateLocation).FirstOrDefault(file => System.IO.Path.GetExtension(file).ToLower().Contains("fzp"));

				if (fwFile == null)
				{
					Trace.Info($"[FAIL] Could not find .fzp file in {updateLocation}");
					return false;
				}

				await Printer.WaitForStatusAsync(SystemStatus.Ready, 120000);
				Trace.Info($"Updating Firmware: {Printer.PrinterName} - Sending Firmware from {fwFile}");

				var stm32 = Printer.Connection.SendFile(fwFile, false);
				if (stm32 == false)
				{
					Trace.Info($"[FAIL] Failed to send Firmware file.");
					return false;
				}

				CurrentStep = Properties.UpdatingFirmware;
				await Task.Delay(3000);

				await Printer.WaitForStatusAsync(SystemStatus.Ready, 120000);
				await Task.Delay(3000);

				// The version is read again after the Ready wait; a version that is still older
				// means the file was sent but not applied.
				if (LatestVersion > Printer.CoreFirmware.FirmwareVersion)
				{
					Trace.Info($"[FAIL] Firmware file was sent but the printer didn't get updated.");
					return false;
				}
				Trace.Info($"[SUCCESS] Firmware update success.");
				CurrentProgress += 1;
			}

			return true;
		}
	}
}
