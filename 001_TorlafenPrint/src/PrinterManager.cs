using System.Collections.Generic;
using System.Linq;
using Torlafen.Print.Devices;
using Torlafen.Print.Registration;

namespace Torlafen.Print
{
    /// <summary>
    /// Finds the connected devices and makes a printer of each whose model is registered.
    /// </summary>
    public class PrinterManager
    {
        private readonly List<PrinterRegistration> _registrations = new List<PrinterRegistration>();
        private List<ITorlafenPrinter> _printers = new List<ITorlafenPrinter>();

        public static PrinterManager Instance { get; } = new PrinterManager();

        public void Register(PrinterRegistration registration)
        {
            if (!_registrations.Contains(registration))
                _registrations.Add(registration);
        }

        /// <summary>
        /// The first registration that covers a device makes its printer; unregistered models are
        /// left out.
        /// </summary>
        public void RefreshPrinterList()
        {
            _printers = UsbDevice.FindConnected()
                .Select(device => _registrations.Select(r => r.CreatePrinter(device)).FirstOrDefault(p => p != null))
                .Where(printer => printer != null)
                .ToList();
        }

        public TorlafenPrinterCollection GetAllPrinters()
        {
            var printers = new TorlafenPrinterCollection();
            _printers.ForEach(printers.Add);
            return printers;
        }
    }
}
