/*
 * Stands in for device-info status: properties are plain settable values, and the flash and status
 * methods return a one-byte zeroed array whatever page is asked for, so MockTorlafenPrinter can
 * hand it to DeviceInfo.
 */
using System.IO;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock
{
    public class MockDeviceInfoStatus : IDeviceInfoStatus
    {
        public byte AmbientTemperature { get; set; }
        public byte[] ErrorBytes { get; set; } 
        public char ProductCode { get; set; }
        public byte ModelNumber { get; set; }
        public byte OEM { get; set; }
        public int RecordNumber { get; set; }
        public string SerialNumberToReturn { get; set; } = "20000000000";        
        public uint TotalPrints { get; set; }

        /// <summary>
        /// Ignores flashData entirely and returns SerialNumberToReturn, so setting that property
        /// controls the serial number read back.
        /// </summary>
        public string GetSerialNumberFromFlashPage(byte[] flashData)
        {
            return SerialNumberToReturn;
        }

        public byte[] GetFlashPageCommand(int pageNumber)
        {
            return new byte[1];
        }

        public byte[] GetStatusBytes()
        {
            return new byte[1];
        }

        public byte[] StoreFlashPageCommand(int pageNumber)
        {
            return new byte[1];
        }

        public void WriteStatusData(TextWriter writer)
        {
            
        }
    }
}
