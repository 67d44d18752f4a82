namespace Torlafen.Print
{
    public enum SystemStatus
    {
        Unavailable,
        Online,
        Ready,
    }

    /// <summary>
    /// The cartridge OEM ids; a mock printer reports Mock.
    /// </summary>
    public enum AllowedCartridgeID
    {
        Mock,
    }

    public enum PrinterModel
    {
        Torlafen,
    }

    public class PrinterError
    {
    }

    public interface IQueueController
    {
    }

    public class UsbSerialNumber
    {
    }

    /// <summary>
    /// A USB product or vendor id as the device registry writes it.
    /// </summary>
    public class RegistryId
    {
        private RegistryId(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public static RegistryId FromString(string value)
        {
            return new RegistryId(value);
        }
    }
}
