/*
 * Base mock printer that the module-specific mocks derive from. The constructor wires a
 * MockPrinterConnection, a DeviceInfo over the public device-info status and stub commands, and a
 * CoreChip over the HC11 status, then sets the state to Online. UpdateStatus raises StatusChanged,
 * and the handler registered in the constructor turns CanSendCommands on; setting
 * BlockUpdateStatus stops that path.
 */
using System;
using System.Collections.Generic;
using Torlafen.Print.Connection;
using Torlafen.Print.Mock.Commands;
using Torlafen.Print.Mock.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
    public class MockTorlafenPrinter : ITorlafenPrinter, IHaveDeviceInfo
    {
        public string CodeName { get; set; } = "LX910";
        public IEnumerable<PrinterError> ErrorList { get; set; } = new List<PrinterError>();
        public MockDeviceInfoStatus HiddenDeviceInfoStatus { get; } = new MockDeviceInfoStatus();
        public MockHC11Status HiddenHC11Status { get; } = new MockHC11Status();
        public bool IsTracingEnabled { get; set; } = false;
        public PrinterModel ModelType { get; set; } = PrinterModel.Torlafen;
        public MockTorlafenPrinter(string printerName)
        {
            PrinterName = printerName;
            Connection = new MockPrinterConnection();
            // DeviceInfo keeps the connection object passed here; assigning Connection later does
            // not change what DeviceInfo was given.
            DeviceInfo = new DeviceInfo(HiddenDeviceInfoStatus, new MockDeviceInfoCommands(), Connection);
            CoreFirmware = new CoreChip(HiddenHC11Status, null);
            CurrentState = SystemStatus.Online;
            StatusChanged += (sender, args) => CanSendCommands = true;
        }

        public event EventHandler StatusChanged;
        public bool BlockUpdateStatus { get; set; }
        /// <summary>
        /// Starts false and becomes true only when StatusChanged fires or it is set directly, so it
        /// reads false until the first successful UpdateStatus.
        /// </summary>
        public bool CanSendCommands { get; set; }
        public IPrinterConnection Connection { get; set; }
        public CoreChip CoreFirmware { get; set; }
        public SystemStatus CurrentState { get; set; }
        public DeviceInfo DeviceInfo { get; }
        public DriverInfo Driver => new DriverInfo(DriverName, "");
        public string DriverName { get; set; }
        public bool HasErrors { get; set; }
        public bool LastStatusValid { get; set; }
        public RegistryId Pid => RegistryId.FromString("0000");
        public string PID { get; set; }
        public PrintModule Print { get; set; }
        public string PrinterName { get; set; }
        public IQueueController QueueController { get; set; }
        public UsbSerialNumber UsbSerialNumber { get; set; }

        public void EnableTracing(System.Diagnostics.TraceSource source)
        {
            IsTracingEnabled = true;
        }

        public bool UpdateStatus()
        {
            if (BlockUpdateStatus) return false;

            StatusChanged?.Invoke(this, new EventArgs());
            return true;
        }

        /// <summary>
        /// Ignores waitFor and the timeout: it triggers one UpdateStatus and returns true even when
        /// BlockUpdateStatus made that update return false.
        /// </summary>
        public bool WaitForStatus(SystemStatus waitFor, double millisecondTimeout = 5000d)
        {
            UpdateStatus();
            return true;
        }

        /// <summary>
        /// Contains no await, so it runs to completion synchronously and returns an already
        /// finished task holding true.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> WaitForStatusAsync(SystemStatus waitFor, double millisecondTimeout = 5000)
        {
            UpdateStatus();
            return true;
        }

        /// <summary>
        /// Equality needs the same runtime type and PrinterName: a MockLabelPrinter and a
        /// MockTorlafenPrinter both named "A" are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MockTorlafenPrinter f) return 
                    obj.GetType() == this.GetType() 
                    && PrinterName == f.PrinterName;
            return false;
        }
    }
}
