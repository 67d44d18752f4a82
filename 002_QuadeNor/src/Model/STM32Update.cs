/*
 * Updates the firmware on a printer's interface chip using the same steps as the engine firmware
 * update, but it reads InterfaceFirmware instead. The printer must reach Ready within 15000 before
 * anything else happens. The .fzp is sent only if LatestVersion is newer than the reported
 * version, and that version is checked again after a later Ready wait.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.Modules;

namespace QuadeNor.Model
{
	using Properties = QuadeNor.Properties.Resources;

	public class STM32Update : Update
	{
		public STM32Update(string target, Version currentVersion, Version latestVersion, string updateFile, IHaveInterfaceChip printer)
			: base(target, currentVersion, latestVersion, updateFile)
		{
			Printer = printer;
			Type = Properties.FirmwareUpdate;
			// Set to 4, while ExecuteUpdateFiles itself adds at most two to CurrentProgress.
			TotalProgressSteps = 4;
		}

		public IHaveInterfaceChip Printer { get; }

		public override string Name => "Interface: " + Target;
		/// <summary>
		/// Both parts are padded to two digits, so version 2.7 shows as "02.07".
		/// </summary>
		public override string OldVersionString => $"{CurrentVersion.Major:D2}.{CurrentVersion.Minor:D2}";
		public override string VersionString => $"{LatestVersion.Major:D2}.{LatestVersion.Minor:D2}";

		protected override async Task<bool> ExecuteUpdateFiles(string updateLocation)
		{
			// A printer that does not reach Ready fails the update here, before any file is looked
			// up.
			if(!await Printer.WaitForStatusAsync(SystemStatus.Ready, 15000))
			{
				Trace.Info($"Updating STM32: {Printer.PrinterName} - Printer cannot send commands {Printer.CurrentState}");
				return false;
			}

			if (LatestVersion > Printer.InterfaceFirmware.FirmwareVersion)
			{
				CurrentProgress += 1;
				CurrentStep = Properties.SendingSTM32;
				var fwFile = System.IO.Directory.GetFiles(updateLocation).FirstOrDefault(file => System.IO.Path.GetExtension(file).ToLower().Contains("fzp"));

				if (fwFile == null)
				{
					Trace.Info($"[FAIL] Could not find .fzp file in {updateLocation}");
					return false;
				}

				await Printer.WaitForStatusAsync(SystemStatus.Ready, 120000);
				Trace.Info($"Updating STM32: {Printer.PrinterName} - Sending STM32 from {fwFile}");

				var stm32 = Printer.Connection.SendFile(fwFile, false);
				if (stm32 == false)
				{
					Trace.Info($"[FAIL] Failed to send STM32 Update file.");
					return false;
				}

				CurrentStep = Properties.UpdatingSTM32;
				await Task.Delay(3000);

				await Printer.WaitForStatusAsync(SystemStatus.Ready, 120000);
				await Task.Delay(3000);

				// A version that is still older after the wait means the file was sent but not
				// applied.
				if (LatestVersion > Printer.InterfaceFirmware.FirmwareVersion)
				{
					Trace.Info($"[FAIL] STM32 file was sent but the printer didn't get updated.");
					return false;
				}
				else
				{
					Trace.Info($"[SUCCESS] STM32 update success.");
				}
				CurrentProgress += 1;
			}

			return true;
		}
	}
}
