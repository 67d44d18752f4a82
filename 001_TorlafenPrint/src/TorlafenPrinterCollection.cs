using System.Collections.ObjectModel;

namespace Torlafen.Print
{
    public class TorlafenPrinterCollection : Collection<ITorlafenPrinter>
    {
        /// <summary>
        /// Looks for the connected printers again and holds those instead.
        /// </summary>
        public void RefreshList()
        {
            PrinterManager.Instance.RefreshPrinterList();
            Clear();
            foreach (var printer in PrinterManager.Instance.GetAllPrinters())
                Add(printer);
        }

        /// <summary>
        /// Reads every printer's status again.
        /// </summary>
        public void UpdateStatus()
        {
            foreach (var printer in this)
                printer.UpdateStatus();
        }
    }
}
