using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    /// <summary>
    /// The print head's settings. Without a connection, as on a mock printer, nothing is sent.
    /// </summary>
    public abstract class PrintHead
    {
        private readonly ICartridgeStatus _status;
        private readonly ICartridgeCommands _commands;
        private readonly IPrinterConnection _connection;

        protected PrintHead(ICartridgeStatus status, ICartridgeCommands commands, IPrinterConnection connection)
        {
            _status = status;
            _commands = commands;
            _connection = connection;
        }

        public bool SuppressAlignmentWarning => _status.SuppressAlignmentNeeded;

        /// <summary>
        /// The number of spits after which the dye inks are reported low.
        /// </summary>
        public bool SetDyeLowValue(long numberOfSpits)
        {
            return Send(_commands?.SetDyeLowCommand(numberOfSpits));
        }

        /// <summary>
        /// The number of spits after which the pigment ink is reported low.
        /// </summary>
        public bool SetPigmentLowValue(long numberOfSpits)
        {
            return Send(_commands?.SetPigmentLowCommand(numberOfSpits));
        }

        public bool SetSuppressAlignmentWarning(bool shouldSuppress, bool anonymous)
        {
            return Send(_commands?.SetSuppressAlignmentCommand(shouldSuppress, anonymous));
        }

        private bool Send(IPrinterCommand command)
        {
            return command != null && (_connection?.SendCommand(command) ?? false);
        }
    }

    /// <summary>
    /// A print head whose dye and pigment inks sit in one cartridge.
    /// </summary>
    public class UnibodyPrinthead : PrintHead
    {
        public UnibodyPrinthead(ICartridgeStatus status, ICartridgeCommands commands, IPrinterConnection connection,
            IStatisticStatus statistics, IAlignmentStatus alignment)
            : base(status, commands, connection)
        {
        }
    }
}
