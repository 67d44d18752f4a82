using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    /// <summary>
    /// Reads the chip of the installed paper roll.
    /// </summary>
    public class PaperChipReader
    {
        private readonly IPaperChipStatus _status;

        public PaperChipReader(IPaperChipStatus status, IPrinterConnection connection)
        {
            _status = status;
        }

        public bool IsRollInstalled => _status.MediaLengthFull != 0;
    }
}
