using System;
using System.Collections.Generic;
using Torlafen.Print.Devices;

namespace Torlafen.Print.Registration
{
    /// <summary>
    /// Says which printer class a connected device of a model becomes.
    /// </summary>
    public class PrinterRegistration
    {
        private readonly Func<UsbDevice, ITorlafenPrinter> _create;
        private readonly List<PrinterRegistration> _subTypes = new List<PrinterRegistration>();

        public PrinterRegistration(string model, Func<UsbDevice, ITorlafenPrinter> create)
        {
            Model = model;
            _create = create;
        }

        public string Model { get; }

        /// <summary>
        /// Adds a registration that this one's devices can also be; it is tried first.
        /// </summary>
        public void AddSubType(PrinterRegistration subType)
        {
            _subTypes.Add(subType);
        }

        /// <summary>
        /// The printer for a device of this model or of a subtype's; null for any other device.
        /// </summary>
        public ITorlafenPrinter CreatePrinter(UsbDevice device)
        {
            foreach (var subType in _subTypes)
            {
                var printer = subType.CreatePrinter(device);
                if (printer != null) return printer;
            }

            return device.Model == Model ? _create(device) : null;
        }
    }
}
