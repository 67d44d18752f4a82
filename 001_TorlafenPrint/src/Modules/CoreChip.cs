using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    /// <summary>
    /// The core (HC11) chip: the engine firmware and the PGA.
    /// </summary>
    public class CoreChip
    {
        private readonly IHC11Status _status;

        public CoreChip(IHC11Status status, IPrinterConnection connection)
        {
            _status = status;
        }

        public Version FirmwareVersion => new Version(_status.FirmwareVersion);

        public int PgaVersion => _status.PgaVersion;
    }
}
