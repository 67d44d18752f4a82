/*
 * Installs a software update by finding an .msi in the update folder and running it through
 * msiexec, quietly and without a reboot. The installer's exit code then maps to success, success
 * with a restart, or failure with a described error. The wait for the installer runs on a
 * thread-pool thread, so the awaiting caller is not blocked. CurrentProgress goes up once before
 * launch and once after exit.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF.MVVM;

namespace QuadeNor.Model
{
    using Properties = QuadeNor.Properties.Resources;

    public class SoftwareUpdate : Update
    {
        public SoftwareUpdate(string target, Version currentVersion, Version latestVersion, string updateFile)
            : base(target, currentVersion, latestVersion, updateFile)
        {
            Type = Properties.SoftwareUpdate;
        }

        public override string Name => Target;

        public override string ToString()
        {
            return $"{Target} - Software Update - {LatestVersion}";
        }

        protected override async Task<bool> ExecuteUpdateFiles(string updateLocation)
        {
            var msiFile = System.IO.Directory.GetFiles(updateLocation).FirstOrDefault(file => System.IO.Path.GetExtension(file).ToLower().Contains("msi"));
            if (msiFile == null)
            {
                Trace.Info($"[FAIL] Could not find an installer Msi in {updateLocation}");
                return false;
            }

            CurrentProgress += 1;
            CurrentStep = Properties.RunningExecutable;

            Trace.Info($"Updating Software: {Target} - Running MSI from: {msiFile}");

			return await RunUpdate(msiFile);
        }

        private async Task<bool> RunUpdate(string updateMsi)
        {

            // Verb only takes effect when UseShellExecute is true, so both settings are needed for
            // the elevation request below.
            var startInfo = new ProcessStartInfo
            {
                FileName = "msiexec.exe",
                Arguments = $"/i \"{updateMsi}\" /quiet /norestart",
                CreateNoWindow = true,
                UseShellExecute = true
            };
            // On major version 6 and above, the runas verb requests elevation; on lower versions
            // msiexec starts without it.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                startInfo.Verb = "runas";
            }

            using var swUpdate = Process.Start(startInfo);

            // Process.Start can return null when no new process is started, and that counts as a
            // failed update.
            if (swUpdate == null)
                return false;

            Trace.Info($"[RUN] Installer Msi.");

            await Task.Run(() => 
            {
                swUpdate.WaitForExit();
            });

            CurrentProgress += 1;

            // ExitCode is read while swUpdate is still alive; the using declaration disposes it
            // only when the method returns.
            switch (swUpdate.ExitCode)
            {
                case (int)ExitCode.Success:
                    Trace.Info($"[SUCCESS] Software update completed successfully. Exit Code: {swUpdate.ExitCode}");
                    return true;
                // A restart-required exit still counts as success, but it also sets NeedsRestart
                // to true.
                case (int)ExitCode.RestartRequired:
                    Trace.Info($"[SUCCESS] Reboot Required. Exit Code: {swUpdate.ExitCode}");
                    NeedsRestart = true;
                    return true;
                default:
                    Trace.Info($"[FAIL] Software update failed. Exit Code: {swUpdate.ExitCode}");
                    // The exit code is cast to uint for the lookup, and the resulting text is kept
                    // in ErrorMessage.
                    ErrorMessage = MsiInfo.GetDescriptionFromErrCode((uint)swUpdate.ExitCode);
                    return false;
            }
        }
    }
}
