/*
 * Extends the base mock with a LabelSensor built in the constructor from the internal
 * MockLabelFeedStatus and two null arguments.
 */
using Torlafen.Print.Mock.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
    public class MockLabelPrinter : MockTorlafenPrinter, IHaveLabelSensor
    {
        internal MockLabelFeedStatus HiddenLabelStatus { get; } = new MockLabelFeedStatus();
        public MockLabelPrinter(string printerName) : base(printerName) 
        {
            LabelSensor = new LabelSensor(HiddenLabelStatus, null, null);
        }

        public LabelSensor LabelSensor { get; }
    }
}
