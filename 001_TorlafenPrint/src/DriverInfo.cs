using System;

namespace Torlafen.Print
{
    /// <summary>
    /// The Windows driver that a printer is installed with.
    /// </summary>
    public class DriverInfo
    {
        private readonly string _version;

        public DriverInfo(string driverName, string version)
        {
            DriverName = driverName;
            _version = version;
        }

        public string DriverName { get; }

        /// <summary>
        /// An empty version means that no driver is installed, which reads as 0.0.
        /// </summary>
        public Version GetDriverVersion()
        {
            return string.IsNullOrEmpty(_version) ? new Version(0, 0) : new Version(_version);
        }
    }
}
