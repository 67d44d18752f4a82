using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    /// <summary>
    /// The interface (STM32) chip.
    /// </summary>
    public class InterfaceChip
    {
        private readonly ISTM32Status _status;

        public InterfaceChip(ISTM32Status status, IPrinterConnection connection)
        {
            _status = status;
        }

        /// <summary>
        /// For example 0x0305 reads as 3.5.
        /// </summary>
        public Version FirmwareVersion => new Version(_status.STM32Version >> 8, _status.STM32Version & 0xFF);
    }
}
