using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;

namespace Torlafen.Print
{
    /// <summary>
    /// A connected printer. Its modules read the printer's status objects live, so a status
    /// change shows at once.
    /// </summary>
    public interface ITorlafenPrinter
    {
        /// <summary>
        /// The model's short name, as the catalogue names it (for example LX910).
        /// </summary>
        string CodeName { get; }
        IPrinterConnection Connection { get; }
        CoreChip CoreFirmware { get; }
        SystemStatus CurrentState { get; }
        DriverInfo Driver { get; }
        string PrinterName { get; }

        /// <summary>
        /// Reads the status again; false when the printer did not answer.
        /// </summary>
        bool UpdateStatus();

        /// <summary>
        /// True once the printer reports the given state, false when the timeout passes first.
        /// </summary>
        Task<bool> WaitForStatusAsync(SystemStatus waitFor, double millisecondTimeout = 5000);
    }
}
