/*
 * Builds the list of pending updates for the installed printers from an update manifest XML and
 * exposes it as a list-like collection. QueueUpdates drives everything. It first checks for an
 * update to the updater itself, which goes into SelfUpdate rather than the list, and then queues
 * software updates. Next, for each printer that is not Unavailable and has a matching manifest
 * node, it applies manifest values and queues driver, firmware, PGA and interface-chip updates in
 * that order. Each queue step asks UpdateFactory for an update and adds one only when it gets one
 * back. VersionTypeToGet reads and writes a static UpdateFactory setting, so every user of the
 * factory shares it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Modules;
using QuadeNor.Model.Updates;
using QuadeNor.Properties;

namespace QuadeNor.Model
{
    public class UpdateCollection : IEnumerable<Update>
    {
        private static readonly ITrace Trace = TracerST.Instance;
        /// <summary>
        /// Backing list for the enumeration and list members below; DriverUpdates filters it by
        /// type each time it is read.
        /// </summary>
        private List<Update> Updates { get; } = new List<Update>();
        public IEnumerable<DriverUpdate> DriverUpdates => Updates.OfType<DriverUpdate>();

        /// <summary>
        /// Set only when the factory returns an updater update; a later run that finds none leaves
        /// the earlier value in place.
        /// </summary>
        public SoftwareUpdate SelfUpdate { get; private set; }

        /// <summary>
        /// Which version priority of service firmware to install.
        /// Firmware versions are specified with priorities.
        /// This mode allows specifing which one to get.
        /// </summary>
        public VersionPriority VersionTypeToGet
        {
            get { return UpdateFactory.VersionToGet; }
            set { UpdateFactory.VersionToGet = value; }
        }

        public void QueueUpdates(XElement updateXML, TorlafenPrinterCollection installedPrinters)
        {

            CheckSelfUpdate(updateXML);
            QueueSoftwareUpdates(updateXML, installedPrinters);

            // Printers in the Unavailable state are skipped entirely, including their manifest
            // values.
            foreach (var printer in installedPrinters.Where(p => p.CurrentState != SystemStatus.Unavailable))
            {
                // A printer with no manifest node for its class gets no values and no driver,
                // firmware, PGA or interface updates.
                var xPrinter = GetPrinterNode(updateXML, printer);
                if (xPrinter != null)
                {
                    UpdateValues(xPrinter, printer);

                    // A driver update is queued only if no queued one already has this driver name
                    // as its Target, so two printers with the same driver name produce one driver
                    // update.
                    if (DriverUpdates.All(d => d.Target != printer.Driver.DriverName))
                        QueueDriverUpdate(xPrinter, printer);

                    QueueFirmwareUpdate(xPrinter, printer);

                    QueuePgaUpdate(xPrinter, printer);

                    // Only printers that implement IHaveInterfaceChip are checked for an interface
                    // firmware update.
                    if(printer is IHaveInterfaceChip ihaveSTM32)
                        QueueStm32Update(xPrinter, ihaveSTM32);
                }
            }
        }

        /// <summary>
        /// Applies optional settings from the printer's Values element; without that element,
        /// neither the ink-low levels nor the alignment warning are touched.
        /// </summary>
        private void UpdateValues(XElement xPrinter, ITorlafenPrinter printer)
        {
            var xValues = xPrinter.Element(XName.Get("Values"));
            if (xValues is null)
            {
                return;
            }

            // reduce low ink warning levels
            if (Settings.Default.SetInkLowValues)
            {
                if (printer is IHavePrintHead dye)
                {
                    var xDyeLow = xValues.Element(XName.Get("DyeLow"));

                    if (xDyeLow != null)
                    {
                        // The value is parsed with the invariant culture, so a decimal point is
                        // expected whatever the system locale. It is then scaled by 10^9 and
                        // rounded, so "0.5" becomes 500000000. Text that is not a number throws
                        // FormatException.
                        var dyesetting = Convert.ToInt64(double.Parse(xDyeLow.Value, CultureInfo.InvariantCulture) * Math.Pow(10, 9));
                        dye.PrintHead.SetDyeLowValue(dyesetting);
                    }

                    var xPigmentLow = xValues.Element(XName.Get("PigmentLow"));

                    if (xPigmentLow != null)
                    {
                        var pigmentSetting = Convert.ToInt64(double.Parse(xPigmentLow.Value, CultureInfo.InvariantCulture) * Math.Pow(10, 9));
                        dye.PrintHead.SetPigmentLowValue(pigmentSetting);
                    }
                }
            }

            // clear alignment warning state
            if (printer is IP60 printer60 && printer60.PrintHead.SuppressAlignmentWarning)
            {
                printer60.PrintHead.SetSuppressAlignmentWarning(false, anonymous: false);
            }
        }

        #region Queue Updates

        private bool CheckSelfUpdate(XElement updateXML)
        {
            // If the manifest has no Updater element, xSelf is null and is passed to the factory
            // as is.
            var xSelf = updateXML.Element("Updater");
            var thisInstalledSoftware = SupportedSoftware.Updater;
            var updater = UpdateFactory.GetSoftwareUpdate(xSelf, thisInstalledSoftware);
            if (updater != null)
            {
                Trace.Info($"[INFO] Need to Self Update - old: {thisInstalledSoftware.Version}. new: {updater.LatestVersion}");
                SelfUpdate = updater;
                return true;
            }

            return false;
        }

        private XElement GetPrinterNode(XElement xContaining, ITorlafenPrinter printer)
        {
            // The lookup uses the runtime class name, so a printer object of class Foo is matched
            // against a <Foo> child element, and null is returned when there is none.
            var name = printer.GetType().Name;
            return xContaining.Element(XName.Get(name));
        }

        private void QueueDriverUpdate(XElement xPrinter, ITorlafenPrinter printer)
        {
            var driver = UpdateFactory.GetDriverUpdate(xPrinter, printer);
            if (driver == null)
            {
                Trace.Info($"Don't update driver for {printer.PrinterName} of driver {printer.Driver.DriverName}.");
                return;
            }

            Trace.Info($"Queue update for {printer.PrinterName} of driver {printer.Driver.DriverName}.");
            Updates.Add(driver);
        }

        private void QueueFirmwareUpdate(XElement xPrinter, ITorlafenPrinter printer)
        {
            var firmware = UpdateFactory.GetFirmwareUpdate(xPrinter, printer);
            if (firmware == null)
            {
                Trace.Info($"Don't update firmware for {printer.PrinterName}.");
                return;
            }

            Trace.Info($"Queue firmware update for {printer.PrinterName}.");
            Updates.Add(firmware);
        }

        private void QueuePgaUpdate(XElement xPrinter, ITorlafenPrinter printer)
        {
            var pga = UpdateFactory.GetPgaUpdate(xPrinter, printer);
            if (pga == null)
            {
                Trace.Info($"Don't update PGA for {printer.PrinterName}");
                return;
            }

            Trace.Info($"Queue pga update for {printer.PrinterName}");
            Updates.Add(pga);
        }

        private void QueueSoftwareUpdate(XElement updateXML, TorlafenPrinterCollection installedPrinters, InstalledSoftware software)
        {
            // Element(software.AppName) is null when the manifest lacks that application's node;
            // the factory receives that null along with the printer collection.
            var update = UpdateFactory.GetSoftwareUpdate(updateXML.Element(software.AppName), software, installedPrinters);
            if (update == null)
            {
                Trace.Info($"Do not update {software.AppName}");
                return;
            }

            Trace.Info($"Queue update for {software.AppName}");
            Updates.Add(update);
        }

        private void QueueSoftwareUpdates(XElement updateXML, TorlafenPrinterCollection installedPrinters)
        {
            // A null entry from SupportedSoftware skips the update check for that application.
            var softwareWeb = SupportedSoftware.PrintHub;
            if (softwareWeb != null)
                QueueSoftwareUpdate(updateXML, installedPrinters, softwareWeb);

            var softwarePTP = SupportedSoftware.PTPhoto;
            if (softwarePTP != null)
                QueueSoftwareUpdate(updateXML, installedPrinters, softwarePTP);
        }

		private void QueueStm32Update(XElement xPrinter, IHaveInterfaceChip printer)
		{
			var STM32 = UpdateFactory.GetSTM32Update(xPrinter, printer);
			if (STM32 == null)
			{
				Trace.Info($"Don't update STM32 Firmware for {printer.PrinterName}");
				return;
			}

			Trace.Info($"Queue STM32 firmware for {printer.PrinterName}");
			Updates.Add(STM32);
		}
		#endregion

		#region Implement IEnumerable

		/// <summary>
		/// These members forward to the inner list through its interfaces, giving list-style access
		/// even though the class itself only declares IEnumerable&lt;Update&gt;.
		/// </summary>
		public int Count => ((ICollection<Update>) Updates).Count;
        public bool IsReadOnly => ((ICollection<Update>) Updates).IsReadOnly;

        public Update this[int index]
        {
            get { return ((IList<Update>) Updates)[index]; }
            set { ((IList<Update>) Updates)[index] = value; }
        }

        /// <summary>
        /// Add and Insert skip the UpdateFactory checks, so callers can put any Update into the
        /// list directly.
        /// </summary>
        public void Add(Update item)
        {
            ((ICollection<Update>) Updates).Add(item);
        }

        public void Clear()
        {
            ((ICollection<Update>) Updates).Clear();
        }

        public bool Contains(Update item)
        {
            return ((ICollection<Update>) Updates).Contains(item);
        }

        public void CopyTo(Update[] array, int arrayIndex)
        {
            ((ICollection<Update>) Updates).CopyTo(array, arrayIndex);
        }

        public IEnumerator<Update> GetEnumerator()
        {
            return ((IEnumerable<Update>) Updates).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<Update>) Updates).GetEnumerator();
        }

        public int IndexOf(Update item)
        {
            return ((IList<Update>) Updates).IndexOf(item);
        }

        public void Insert(int index, Update item)
        {
            ((IList<Update>) Updates).Insert(index, item);
        }

        public bool Remove(Update item)
        {
            return ((ICollection<Update>) Updates).Remove(item);
        }

        public void RemoveAt(int index)
        {
            ((IList<Update>) Updates).RemoveAt(index);
        }

        #endregion
    }
}
