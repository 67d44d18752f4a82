using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Mock.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
    /// <summary>
    /// Adds IHaveAlignment to the base mock. All other behaviour comes from MockTorlafenPrinter.
    /// </summary>
    public class MockAlignmentPrinter : MockTorlafenPrinter, IHaveAlignment
    {
        public MockAlignmentPrinter(string printerName) : base(printerName)
        {
        }

        public Alignment Alignment => throw new NotImplementedException();

    }
}
