// Stand-in: the commands a UsbDevice understands (see UsbDevice.cs). Each one changes the device
// when it is sent through the device's connection.
using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Devices
{
    public class UsbDeviceCommands : ICartridgeCommands, ILabelFeedCommands
    {
        private readonly UsbDevice _device;

        internal UsbDeviceCommands(UsbDevice device)
        {
            _device = device;
        }

        public IPrinterCommand PaperOutCalibrationCommand()
        {
            return new UsbDeviceCommand(_device.CalibratePaperOut);
        }

        public IPrinterCommand SetDyeLowCommand(long numberOfSpits)
        {
            return new UsbDeviceCommand(() => _device.DyeLowValue = numberOfSpits);
        }

        public IPrinterCommand SetPigmentLowCommand(long numberOfSpits)
        {
            return new UsbDeviceCommand(() => _device.PigmentLowValue = numberOfSpits);
        }

        public IPrinterCommand SetSuppressAlignmentCommand(bool shouldSuppress, bool anonymous)
        {
            return new UsbDeviceCommand(() => _device.SuppressAlignment(shouldSuppress));
        }
    }

    public class UsbDeviceCommand : IPrinterCommand
    {
        private readonly Action _apply;

        public UsbDeviceCommand(Action apply)
        {
            _apply = apply;
        }

        public void Apply()
        {
            _apply();
        }
    }
}
