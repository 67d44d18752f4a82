// Stand-in: the connection to a UsbDevice (see UsbDevice.cs). Files and commands sent through it
// change the device; everything else answers as the mock connection does.
using Torlafen.Print.Connection;
using Torlafen.Print.Mock;

namespace Torlafen.Print.Devices
{
    public class UsbDeviceConnection : MockPrinterConnection, IPrinterConnection
    {
        internal UsbDeviceConnection(UsbDevice device)
        {
            Device = device;
        }

        public UsbDevice Device { get; }

        bool IPrinterConnection.SendCommand(IPrinterCommand command)
        {
            (command as UsbDeviceCommand)?.Apply();
            return true;
        }

        bool IPrinterConnection.SendFile(string path, bool forceSend)
        {
            return Device.LoadImage(path);
        }
    }
}
