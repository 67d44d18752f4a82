/*
 * Capability interfaces, each exposing one module, let callers test which parts a printer has with
 * an is-check. Only IHaveInterfaceChip extends ITorlafenPrinter.
 */
namespace Torlafen.Print.Modules
{
    public interface IHaveAlignment
    {
        Alignment Alignment { get; }
    }

    public interface IHaveDeviceInfo
    {
        DeviceInfo DeviceInfo { get; }
    }

    /// <summary>
    /// A printer with an interface (STM32) chip beside its core chip.
    /// </summary>
    public interface IHaveInterfaceChip : ITorlafenPrinter
    {
        InterfaceChip InterfaceFirmware { get; }
    }

    public interface IHaveLabelSensor
    {
        LabelSensor LabelSensor { get; }
    }

    public interface IHavePaperChip
    {
        PaperChipReader PaperChip { get; }
    }

    public interface IHavePrintHead
    {
        PrintHead PrintHead { get; }
    }

    public interface IHaveRfid
    {
        IRfidModule RfidModule { get; }
    }
}
