/*
 * Represents a driver update for one hardware ID. It finds an INF file in the extracted update
 * folder and passes it, with the hardware ID, to TorlafenPlugin.UpdateDriver, returning the
 * outcome as a bool. Progress and step text are written into inherited state before that call. A
 * restart is requested only once the inherited UpdateStatus reads Success.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print;

namespace QuadeNor.Model
{
    using Properties = QuadeNor.Properties.Resources;

    public class DriverUpdate : Update
    {
        public DriverUpdate(string target, Version current, Version latest, string updateFile, string hardwareID)
            : base(target, current, latest, updateFile)
        {
            HardwareID = hardwareID;
            Type = Properties.DriverUpdate;
        }

        public string HardwareID { get; }

        /// <summary>
        /// Derived from status rather than stored, so it stays false until the base marks the
        /// update successful.
        /// </summary>
        public override bool NeedsRestart => UpdateStatus == UpdateStatus.Success;

        public override string Name => Target;

        public override string ToString()
        {
            return $"{Target} - Driver Update - {LatestVersion}";
        }

        protected override async Task<bool> ExecuteUpdateFiles(string updateLocation)
        {
            // The extension is lowercased and matched by substring, so "X.INF" qualifies; with
            // several matches the first in GetFiles order wins.
            var infFile = System.IO.Directory.GetFiles(updateLocation).FirstOrDefault(file => System.IO.Path.GetExtension(file).ToLower().Contains("inf"));
            if (infFile == null)
            {
                Trace.Info($"[FAIL] No .inf found int {updateLocation}");
                return false;
            }
                

            CurrentProgress += 1;
            CurrentStep = Properties.UpdatingDriver;

            Trace.Info($"Updating Driver: {Target} - Sending INF file from: {infFile}. HardwareID: {HardwareID}");

            // Only a Win32Exception becomes a false result; any other exception from the plugin
            // leaves this method.
            try
            {
                var success = await TorlafenPlugin.UpdateDriver(HardwareID, infFile);
                if (success == false)
                {
                    Trace.Info($"[FAIL] Driver update failed.");
                    return false;
                }

                Trace.Info($"[SUCCESS] Driver update completed.");
                return true;
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                Trace.SendMessage(ExceptionMessage.Handled(e, $"[FAIL] Could not update driver due to Win32 Exception occurring."), TraceLevel.Error);
                return false;
            }
        }
    }
}
