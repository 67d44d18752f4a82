/*
 * Supplies device-info commands for the mock printer: every method ignores its arguments and
 * returns a fresh StubCommand, so the DeviceInfo built in MockTorlafenPrinter receives a command
 * object without any bytes being produced.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Mock.Commands
{
    class MockDeviceInfoCommands : IDeviceInfoCommands
    {
        public IPrinterCommand GetFlashPageData()
        {
            return new StubCommand();
        }

        public IPrinterCommand SendFlashPageData(FlashPageDataBlock data)
        {
            return new StubCommand();
        }

        /// <summary>
        /// The factory-default, serial-number and model members are explicit interface
        /// implementations, reachable only through an IDeviceInfoCommands reference.
        /// </summary>
        IPrinterCommand IDeviceInfoCommands.ResetFactoryDefaultCommand()
        {
            return new StubCommand();
        }

        IPrinterCommand IDeviceInfoCommands.SetFactoryDefaultCommand()
        {
            return new StubCommand();
        }

        IPrinterCommand IDeviceInfoCommands.SetUsbSerialNumberCommand(string value)
        {
            return new StubCommand();
        }

        IPrinterCommand IDeviceInfoCommands.SystemModelOemCommand(byte modelNumber, byte OEM, AllowedCartridgeID oemCartridge)
        {
            return new StubCommand();
        }
    }
}
