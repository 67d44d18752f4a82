using System;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
    public class MockAlignmentStatus: IAlignmentStatus
    {
        /// <summary>
        /// User offsets are sbyte and hold signed values from -128 to 127, while the factory
        /// offsets below are ushort and range from 0 to 65535.
        /// </summary>
        public sbyte CutterOffset { get; set; }
        public ushort FactoryCutterOffset { get; set; }
        public ushort FactoryHorzOffset { get; set; }
        public ushort FactoryPresentOffset { get; set; }
        public ushort FactoryTOFOffset { get; set; }
        public sbyte HorzOffset { get; set; }
        public sbyte PresentOffset { get; set; }
        public bool ScanEnabled { get; set; }
        /// <summary>
        /// ScanSkipCount is an int with no range checked here, so a negative count is stored as
        /// given.
        /// </summary>
        public int ScanSkipCount { get; set; }
        public sbyte TOFOffset { get; set; }

        public byte[] SetCutterOffsetCommand(int cutterOffset)
        {
            throw new NotImplementedException();
        }
        
        public byte[] SetFactoryCutterOffsetCommand(int cutterOffset)
        {
            throw new NotImplementedException();
        }
        
        public byte[] SetFactoryHorizontalOffsetCommand(int horizontalOffset)
        {
            throw new NotImplementedException();
        }

        public byte[] SetFactoryPresentOffsetCommand(int presentOffset)
        {
            throw new NotImplementedException();
        }
        
        public byte[] SetFactoryTofOffsetCommand(int topOfFormOffset)
        {
            throw new NotImplementedException();
        }
        
        public byte[] SetHorizontalOffsetCommand(int horizontalOffset)
        {
            throw new NotImplementedException();
        }
        
        public byte[] SetHorizontalScanEnabledCommand(bool enabled)
        {
            throw new NotImplementedException();
        }
        
        public byte[] SetHorizontalScanSkipCountCommand(int count)
        {
            throw new NotImplementedException();
        }
        

        public byte[] SetPresentOffsetCommand(int presentOffset)
        {
            throw new NotImplementedException();
        }
        
        public byte[] SetTofOffsetCommand(int topOfFormOffset)
        {
            throw new NotImplementedException();
        }
    }
}
