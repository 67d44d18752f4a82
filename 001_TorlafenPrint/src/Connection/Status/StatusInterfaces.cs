namespace Torlafen.Print.Connection.Status
{
    public interface IAlignmentStatus
    {
    }

    public interface ICartridgeStatus
    {
        bool AlignmentNeededSet { get; }
        AllowedCartridgeID AllowedCartridgeOemID { get; }
        bool CanChangeCartridge { get; }
        LogicalCartridgeID CartridgeID { get; }
        CartridgeStatus CartridgeStatus { get; }
        AllowedCartridgeID InstalledCartridgeOemID { get; }
        int NumCartridgeChanges { get; }
        int PagesBetweenMaintenanceWipes { get; }
        ushort PenCapTimeout { get; }
        int SecondsBetweenMaintenanceSpits { get; }
        bool SuppressAlignmentNeeded { get; }
        byte SystemMode { get; }
    }

    public interface IDeviceInfoStatus
    {
    }

    /// <summary>
    /// The core (HC11) chip: FirmwareVersion is written as major.minor, such as "1.00".
    /// </summary>
    public interface IHC11Status
    {
        string FirmwareVersion { get; }
        int PgaVersion { get; }
    }

    public interface ILabelFeedStatus
    {
        byte PaperOutCalibration { get; }
    }

    /// <summary>
    /// A paper roll's chip. MediaLengthFull is zero when no roll is installed.
    /// </summary>
    public interface IPaperChipStatus
    {
        ushort MediaLengthFull { get; }
    }

    public interface IRfidStatus
    {
        int RfidAntennaPosition { get; }
    }

    public interface IStatisticStatus
    {
    }

    /// <summary>
    /// The interface (STM32) chip: the high byte of STM32Version is the major version, the low byte
    /// the minor.
    /// </summary>
    public interface ISTM32Status
    {
        ushort STM32Version { get; }
    }

    public enum CartridgeStatus
    {
        CartridgeInstalled,
    }

    public enum ContinuousMedia
    {
        None,
    }

    public enum LogicalCartridgeID
    {
        Black115UV,
    }

    public enum StockPresentMode
    {
        CycleStop,
    }

    public enum TopOfFormSensorMode
    {
        Reflective,
    }
}
