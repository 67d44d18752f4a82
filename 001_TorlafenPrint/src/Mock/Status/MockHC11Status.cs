using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
    /// <summary>
    /// Reports firmware version 1.00 and PGA version 5. Checksum and date start null.
    /// </summary>
    public class MockHC11Status : IHC11Status
    {
        public string FirmwareChecksum { get; set;  }
        public string FirmwareDate { get; set; }  
        public string FirmwareVersion { get; set; } = "1.00";
        public int PgaVersion { get; set; } = 5;
    }
}
