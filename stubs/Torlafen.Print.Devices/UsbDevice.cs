// Stand-in for the printers connected over USB, which can't be had here (see README.md). It is
// built into Torlafen.Print, where PrinterManager finds the devices and the printers talk to them.
//
// It lists no device unless the environment variable TORLAFEN_DEVICES names an XML file such as
//   <Devices>
//     <Device Model="IP60" Name="IP60 Front" Firmware="1.20" Pga="5" Stm32="3.4"
//             RollInstalled="true" PaperOutCalibration="220" AlignmentSuppressed="true"
//             Driver="IP60 Driver" DriverVersion="2.1" />
//   </Devices>
// Every attribute but Model may be left out. A file sent to a device is a text file "Kind=Version"
// (Firmware=1.30, PGA=7 or STM32=3.5): the device takes it as its new image and reports that
// version afterwards.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Mock.Status;

namespace Torlafen.Print.Devices
{
    public class UsbDevice
    {
        public const string DevicesVariable = "TORLAFEN_DEVICES";

        private readonly MockLabelFeedStatus _labelFeedStatus = new MockLabelFeedStatus();
        private readonly MockPrintHeadStatus _cartridgeStatus = new MockPrintHeadStatus();
        private readonly byte _paperOutCalibration;

        private UsbDevice(XElement device)
        {
            Model = (string)device.Attribute("Model");
            Name = (string)device.Attribute("Name") ?? Model;
            DriverName = (string)device.Attribute("Driver") ?? Model;
            DriverVersion = (string)device.Attribute("DriverVersion") ?? "";
            HC11Status.FirmwareVersion = (string)device.Attribute("Firmware") ?? HC11Status.FirmwareVersion;
            HC11Status.PgaVersion = (int?)device.Attribute("Pga") ?? HC11Status.PgaVersion;
            Stm32Status.STM32Version = ToStm32Version((string)device.Attribute("Stm32") ?? "0.0");
            PaperChipStatus.MediaLengthFull = (ushort)((bool?)device.Attribute("RollInstalled") == true ? 1000 : 0);
            _paperOutCalibration = (byte?)(int?)device.Attribute("PaperOutCalibration") ?? 220;
            _cartridgeStatus.SuppressAlignmentNeeded = (bool?)device.Attribute("AlignmentSuppressed") ?? false;
            Connection = new UsbDeviceConnection(this);
            Commands = new UsbDeviceCommands(this);
        }

        public string Model { get; }
        public string Name { get; }
        public string DriverName { get; }
        public string DriverVersion { get; }
        public SystemStatus State => SystemStatus.Ready;

        public ICartridgeStatus CartridgeStatus => _cartridgeStatus;
        public MockHC11Status HC11Status { get; } = new MockHC11Status();
        public ILabelFeedStatus LabelFeedStatus => _labelFeedStatus;
        public MockPaperChipStatus PaperChipStatus { get; } = new MockPaperChipStatus();
        public MockStm32Status Stm32Status { get; } = new MockStm32Status();

        public UsbDeviceConnection Connection { get; }
        public UsbDeviceCommands Commands { get; }

        /// <summary>
        /// The ink-low levels, in spits, that the device was last given; zero until then.
        /// </summary>
        public long DyeLowValue { get; internal set; }
        public long PigmentLowValue { get; internal set; }

        /// <summary>
        /// The devices that TORLAFEN_DEVICES lists, read anew on each call.
        /// </summary>
        public static IList<UsbDevice> FindConnected()
        {
            var file = Environment.GetEnvironmentVariable(DevicesVariable);
            if (string.IsNullOrEmpty(file)) return new List<UsbDevice>();
            return XDocument.Load(file).Root.Elements("Device").Select(device => new UsbDevice(device)).ToList();
        }

        /// <summary>
        /// A device stays connected, so its status always reads.
        /// </summary>
        public bool UpdateStatus()
        {
            return true;
        }

        internal bool LoadImage(string path)
        {
            var image = File.ReadAllText(path).Trim().Split('=');
            if (image.Length != 2) return false;
            switch (image[0])
            {
                case "Firmware":
                    HC11Status.FirmwareVersion = image[1];
                    return true;
                case "PGA":
                    HC11Status.PgaVersion = int.Parse(image[1]);
                    return true;
                case "STM32":
                    Stm32Status.STM32Version = ToStm32Version(image[1]);
                    return true;
                default:
                    return false;
            }
        }

        internal void CalibratePaperOut()
        {
            _labelFeedStatus.PaperOutCalibration = _paperOutCalibration;
        }

        internal void SuppressAlignment(bool shouldSuppress)
        {
            _cartridgeStatus.SuppressAlignmentNeeded = shouldSuppress;
        }

        private static ushort ToStm32Version(string version)
        {
            var parsed = new Version(version);
            return (ushort)((parsed.Major << 8) | parsed.Minor);
        }
    }
}
