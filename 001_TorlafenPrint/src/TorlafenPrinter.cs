/*
 * Builds printer objects over a connected USB device. The base class takes the device's
 * connection, core-chip status and driver data once, while state and name are read from the device
 * on each access. Each model subclass builds the modules its hardware has from the device's status
 * objects and command builder, and advertises them through the IHave interfaces.
 * WaitForStatusAsync polls the device until it reports the wanted state.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.Devices;
using Torlafen.Print.Modules;

namespace Torlafen.Print
{
    /// <summary>
    /// A printer on a connected device. CodeName is the class name, as the catalogue names the
    /// model.
    /// </summary>
    public abstract class TorlafenPrinter : ITorlafenPrinter
    {
        protected TorlafenPrinter(UsbDevice device)
        {
            Device = device;
            Connection = device.Connection;
            CoreFirmware = new CoreChip(device.HC11Status, Connection);
            Driver = new DriverInfo(device.DriverName, device.DriverVersion);
        }

        public string CodeName => GetType().Name;
        public IPrinterConnection Connection { get; }
        public CoreChip CoreFirmware { get; }
        public SystemStatus CurrentState => Device.State;
        public DriverInfo Driver { get; }
        public string PrinterName => Device.Name;
        protected UsbDevice Device { get; }

        public bool UpdateStatus()
        {
            return Device.UpdateStatus();
        }

        public async Task<bool> WaitForStatusAsync(SystemStatus waitFor, double millisecondTimeout = 5000)
        {
            var watch = Stopwatch.StartNew();
            // UpdateStatus runs before the compare so that CurrentState is fresh. Polling every
            // 100 ms gives about 50 checks within the 5000 ms default before false is returned.
            while (!UpdateStatus() || CurrentState != waitFor)
            {
                if (watch.ElapsedMilliseconds > millisecondTimeout) return false;
                await Task.Delay(100);
            }
            return true;
        }
    }

    public class IP60 : TorlafenPrinter, IHavePaperChip, IHavePrintHead
    {
        public IP60(UsbDevice device) : base(device)
        {
            PaperChip = new PaperChipReader(device.PaperChipStatus, Connection);
            StockFeed = new LabelSensor(device.LabelFeedStatus, device.Commands, Connection);
            // The two nulls fill the statistics and alignment parameters, which UnibodyPrinthead's
            // constructor does not pass on to its base.
            PrintHead = new UnibodyPrinthead(device.CartridgeStatus, device.Commands, Connection, null, null);
        }

        public PaperChipReader PaperChip { get; }
        public PrintHead PrintHead { get; }
        public LabelSensor StockFeed { get; }
    }

    public class LX500 : TorlafenPrinter
    {
        public LX500(UsbDevice device) : base(device)
        {
        }
    }

    public class LX910 : TorlafenPrinter, IHaveInterfaceChip
    {
        public LX910(UsbDevice device) : base(device)
        {
            InterfaceFirmware = new InterfaceChip(device.Stm32Status, Connection);
        }

        public InterfaceChip InterfaceFirmware { get; }
    }

    /// <summary>
    /// A variant of the LX500, registered as its subtype.
    /// </summary>
    public class RX500 : LX500
    {
        public RX500(UsbDevice device) : base(device)
        {
        }
    }
}
