using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;
using Torlafen.Common.UI.WPF.MVVM;
using Torlafen.Print;
using Torlafen.Print.Devices;
using QuadeNor.Model;
using Xunit;

// The printer manager, the device list and the catalogue's version channel are shared by the
// whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuadeNor.Tests
{
    internal static class Given
    {
        /// <summary>
        /// Connects the devices (Device elements, see stubs/Torlafen.Print.Devices) and runs the
        /// program's own startup sequence: register, refresh, get all.
        /// </summary>
        public static TorlafenPrinterCollection Printers(params string[] devices)
        {
            string file = null;
            if (devices.Length > 0)
            {
                file = Path.GetTempFileName();
                File.WriteAllText(file, "<Devices>" + string.Concat(devices) + "</Devices>");
            }
            Environment.SetEnvironmentVariable(UsbDevice.DevicesVariable, file);
            MainEntryPoint.RegisterPrinters();
            PrinterManager.Instance.RefreshPrinterList();
            return PrinterManager.Instance.GetAllPrinters();
        }

        public static XElement Catalogue(string xml)
        {
            return XElement.Parse("<Updates>" + xml + "</Updates>");
        }

        public static UpdateCollection Updates(string catalogue, TorlafenPrinterCollection printers,
            VersionPriority priority = VersionPriority.Release)
        {
            var updates = new UpdateCollection { VersionTypeToGet = priority };
            updates.QueueUpdates(Catalogue(catalogue), printers);
            return updates;
        }

        /// <summary>
        /// Writes the update's package, a zip holding one file, where the update looks for it;
        /// returns the folder to update from.
        /// </summary>
        public static string Package(Update update, string fileName, string content)
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var zip = Path.Combine(folder, update.UpdateFile);
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry(fileName).Open()))
                writer.Write(content);
            return folder;
        }

        public static UsbDevice Device(ITorlafenPrinter printer)
        {
            return ((UsbDeviceConnection)printer.Connection).Device;
        }
    }

    /// <summary>
    /// Answers every confirm box the same, and keeps what it was told.
    /// </summary>
    internal class Answering : IInteractionService
    {
        private readonly bool? _answer;

        public Answering(bool? answer)
        {
            _answer = answer;
        }

        public int Asked { get; private set; }
        public List<string> Told { get; } = new List<string>();

        public bool? ShowConfirmBox(string title, string message)
        {
            Asked++;
            return _answer;
        }

        public void ShowMessageBox(string message)
        {
            Told.Add(message);
        }
    }
}
