/*
 * Module types that printers and the capability interfaces refer to. DeviceInfo is built from a
 * device-info status, a command builder and a connection.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class Alignment
    {
    }

    public class DeviceInfo
    {
        public DeviceInfo(IDeviceInfoStatus status, IDeviceInfoCommands commands, IPrinterConnection connection)
        {
        }
    }

    public interface IRfidModule
    {
    }

    public class PrintModule
    {
    }
}
