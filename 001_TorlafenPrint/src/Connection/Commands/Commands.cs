namespace Torlafen.Print.Connection.Commands
{
    /// <summary>
    /// Each builder returns the command that a module sends through its connection.
    /// </summary>
    public interface ICartridgeCommands
    {
        IPrinterCommand SetDyeLowCommand(long numberOfSpits);
        IPrinterCommand SetPigmentLowCommand(long numberOfSpits);
        IPrinterCommand SetSuppressAlignmentCommand(bool shouldSuppress, bool anonymous);
    }

    public interface IDeviceInfoCommands
    {
        IPrinterCommand ResetFactoryDefaultCommand();
        IPrinterCommand SetFactoryDefaultCommand();
        IPrinterCommand SetUsbSerialNumberCommand(string value);
        IPrinterCommand SystemModelOemCommand(byte modelNumber, byte OEM, AllowedCartridgeID oemCartridge);
    }

    public interface ILabelFeedCommands
    {
        IPrinterCommand PaperOutCalibrationCommand();
    }

    public class FlashPageDataBlock
    {
    }

    /// <summary>
    /// A command that does nothing when it is sent.
    /// </summary>
    public class StubCommand : IPrinterCommand
    {
    }
}
