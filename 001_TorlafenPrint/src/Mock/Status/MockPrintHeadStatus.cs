/*
 * Internal cartridge status used by MockPrintHeadPrinter, describing an installed Black115UV
 * cartridge whose allowed and installed OEM IDs are both Mock.
 */
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
    class MockPrintHeadStatus : ICartridgeStatus
    {
        public bool AlignmentNeededSet { get; set; }
        public AllowedCartridgeID AllowedCartridgeOemID { get; set; } = AllowedCartridgeID.Mock;
        public bool CanChangeCartridge { get; set; } = false;
        public LogicalCartridgeID CartridgeID { get; set; } = LogicalCartridgeID.Black115UV;
        public CartridgeStatus CartridgeStatus { get; set; } = CartridgeStatus.CartridgeInstalled;
        /// <summary>
        /// Read-only and always zero, unlike the other members, which callers can reassign;
        /// maintenance defaults are 30 pages between wipes, 3 seconds between spits and a pen-cap
        /// timeout of 5.
        /// </summary>
        public int NumCartridgeChanges => 0;
        public AllowedCartridgeID InstalledCartridgeOemID { get; set; } = AllowedCartridgeID.Mock;
        public int PagesBetweenMaintenanceWipes { get; set; } = 30;
        public ushort PenCapTimeout { get; set; } = 5;
        public int SecondsBetweenMaintenanceSpits { get; set; } = 3;
        public long CyanSpitsUsed { get; set; } = 0;
        public long MagentaSpitsUsed { get; set; } = 0;
        public long YellowSpitsUsed { get; set; } = 0;
        public bool SuppressAlignmentNeeded { get; set; } = false;
        public byte SystemMode { get; set; }
    }
}
