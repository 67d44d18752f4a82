/*
 * Updates a printer's PGA when the catalogue's version is newer. It finds the .fzp file in the
 * update folder, waits for the printer to be ready, sends the file and waits again. It then
 * rereads the PGA version to confirm the update. Progress rises by one at sending and again on
 * success.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Print;

namespace QuadeNor.Model
{
	using Properties = QuadeNor.Properties.Resources;

	public sealed class PgaUpdate : Update
	{
		public PgaUpdate(string target, Version currentVersion, Version latestVersion, string updateFile, ITorlafenPrinter printer)
			: base(target, currentVersion, latestVersion, updateFile)
		{
			Printer = printer;
			Type = Properties.FirmwareUpdate;
		}

		public ITorlafenPrinter Printer { get; }

		public override string Name => "PGA: " + Target;

		/// <summary>
		/// The printer's PGA version, padded to major.minor as the catalogue's is.
		/// </summary>
		private Version PrinterPgaVersion => new Version(Printer.CoreFirmware.PgaVersion + ".0");

		public override string ToString()
		{
			return $"{Target} - PGA Update - {LatestVersion}";
		}

		protected override async Task<bool> ExecuteUpdateFiles(string updateLocation)
		{
			// PrinterPgaVersion reads the printer's status on each access: PGA 5 becomes 5.0, so a
			// catalogue 7.0 runs the update, while 5.0 skips it and returns true.
			if (LatestVersion > PrinterPgaVersion)
			{
				CurrentProgress += 1;
				CurrentStep = Properties.SendingPGA;
				var pgaFile = System.IO.Directory.GetFiles(updateLocation).FirstOrDefault(file => System.IO.Path.GetExtension(file).ToLower().Contains("fzp"));

				if (pgaFile == null)
				{
					Trace.Info($"[FAIL] Could not find .fzp file in {updateLocation}");
					return false;
				}

				// The wait's result is not checked, so after 120 s the file is sent either way.
				await Printer.WaitForStatusAsync(SystemStatus.Ready, 120000);
				Trace.Info($"Updating PGA: {Printer.PrinterName} - Sending PGA from {pgaFile}");

				if (!Printer.Connection.SendFile(pgaFile, false))
				{
					Trace.Info($"[FAIL] Failed to send PGA file.");
					return false;
				}

				CurrentStep = Properties.UpdatingPGA;
				await Task.Delay(3000);

				await Printer.WaitForStatusAsync(SystemStatus.Ready, 120000);
				await Task.Delay(3000);

				// This second compare reads the PGA again after the printer returns, so an
				// unchanged version fails here.
				if (LatestVersion > PrinterPgaVersion)
				{
					Trace.Info($"[FAIL] PGA file was sent but the printer didn't get updated.");
					return false;
				}
				Trace.Info($"[SUCCESS] PGA update success.");
				CurrentProgress += 1;
			}

			return true;
		}
	}
}
