/*
 * A plain Collection of printers, which PrinterManager.GetAllPrinters fills and returns.
 */
using System.Collections.ObjectModel;

namespace Torlafen.Print
{
    public class TorlafenPrinterCollection : Collection<ITorlafenPrinter>
    {
    }
}
