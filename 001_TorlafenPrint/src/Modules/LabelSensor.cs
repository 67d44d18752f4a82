using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    /// <summary>
    /// The stock feed's sensors. Without a connection, as on a mock printer, nothing is sent.
    /// </summary>
    public class LabelSensor
    {
        private readonly ILabelFeedStatus _status;
        private readonly ILabelFeedCommands _commands;
        private readonly IPrinterConnection _connection;

        public LabelSensor(ILabelFeedStatus status, ILabelFeedCommands commands, IPrinterConnection connection)
        {
            _status = status;
            _commands = commands;
            _connection = connection;
        }

        /// <summary>
        /// The value that the last paper-out calibration gave.
        /// </summary>
        public byte PaperOutCalibration => _status.PaperOutCalibration;

        /// <summary>
        /// Calibrates the paper-out sensor; the printer must hold no paper stock.
        /// </summary>
        public bool CalibratePaperOut()
        {
            return _connection?.SendCommand(_commands.PaperOutCalibrationCommand()) ?? false;
        }
    }
}
