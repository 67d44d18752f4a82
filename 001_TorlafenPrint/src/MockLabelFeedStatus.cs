using System;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print
{
    class MockLabelFeedStatus : ILabelFeedStatus
    {
        public bool IsCutterModel { get; set; } = true;
        public byte AASensorCalibration { get; set; }
        public byte AASensorValue { get; set; }
        public byte[] FeedPaperCommand => throw new NotImplementedException();
        public byte[] PaperOutCalibrationCommand => throw new NotImplementedException();
        public byte PaperOutCalibration { get; set; } = 12;
        public byte PaperOutSensorValue { get; set; }
        /// <summary>
        /// PresentCount and PresentTimer are bytes, so any value assigned directly is limited to 0
        /// to 255.
        /// </summary>
        public byte PresentCount { get; set; } = 5;
        public byte PresentTimer { get; set; }
        public StockPresentMode PresentMode { get; set; } = StockPresentMode.CycleStop;
        public byte TOFSensorCalibration { get; set; }
        /// <summary>
        /// Nothing in this class changes these defaults after construction; they change only by
        /// direct assignment.
        /// </summary>
        public TopOfFormSensorMode TOFSensorMode { get; set; } = TopOfFormSensorMode.Reflective;
        public byte TopOfFormSensorLow => throw new NotImplementedException();
        public byte TopOfFormSensorHigh => throw new NotImplementedException();

        public byte[] MoveTagCommand(short dwBySteps)
        {
            throw new NotImplementedException();
        }

        public byte[] SetPresentModeCommand(StockPresentMode mode)
        {
            throw new NotImplementedException();
        }

        public byte[] SetPresentOnCountCommand(int numLabels)
        {
            throw new NotImplementedException();
        }

        public byte[] SetPresentTimerCommand(int seconds)
        {
            throw new NotImplementedException();
        }

        public byte[] SetTOFModeCommand(TopOfFormSensorMode mode)
        {
            throw new NotImplementedException();
        }
    }
}
