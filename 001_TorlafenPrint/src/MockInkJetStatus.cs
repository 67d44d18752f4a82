using System;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
 
namespace Torlafen.Print
{
    public class MockInkJetStatus : ICartridgeStatus
    {
        /// <summary>
        /// Shared by every instance, so each new object draws the next number from one sequence
        /// rather than from a freshly seeded generator.
        /// </summary>
        static readonly Random rnd = new Random();

        public MockInkJetStatus()
        {
            // Next(2000, 3500) yields 2000 to 3499, and the cast to ulong happens before
            // multiplying; a draw of 2500 gives 250,000,000, and the full range is 200,000,000 to
            // 349,900,000.
            SpitsUsed = ((ulong) rnd.Next(2000, 3500) * 100000);
        }

        public bool AlignmentNeededSet { get; set; }
        public bool CanChangeCartridge { get; set; }
        /// <summary>
        /// HasCartridge and SpitsUsed exist only on the class and have no counterpart among the
        /// explicit interface members below.
        /// </summary>
        public bool HasCartridge { get; set; }
        public int PagesBetweenMaintenanceWipes { get; set; }
        public ushort PenCapTimeout { get; set; }
        public int SecondsBetweenMaintenanceSpits { get; set; }
        public ulong SpitsUsed { get; set; }
        public bool SuppressAlignmentNeeded { get; set; }

        public long CyanSpitsUsed
        {
            get { throw new NotImplementedException(); }
        }

        public long MagentaSpitsUsed
        {
            get { throw new NotImplementedException(); }
        }

        public long YellowSpitsUsed
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Explicit implementations shadow the same-named public properties for interface callers:
        /// setting AlignmentNeededSet on the object does not change what an ICartridgeStatus
        /// reference reads.
        /// </summary>
        bool ICartridgeStatus.AlignmentNeededSet
        {
            get { throw new NotImplementedException(); }
        }

        AllowedCartridgeID ICartridgeStatus.AllowedCartridgeOemID
        {
            get { throw new NotImplementedException(); }
        }

        bool ICartridgeStatus.CanChangeCartridge
        {
            get { throw new NotImplementedException(); }
        }

        LogicalCartridgeID ICartridgeStatus.CartridgeID
        {
            get { throw new NotImplementedException(); }
        }

        CartridgeStatus ICartridgeStatus.CartridgeStatus
        {
            get { throw new NotImplementedException(); }
        }

        int ICartridgeStatus.NumCartridgeChanges
        {
            get { throw new NotImplementedException(); }
        }

        AllowedCartridgeID ICartridgeStatus.InstalledCartridgeOemID
        {
            get { throw new NotImplementedException(); }
        }

        int ICartridgeStatus.PagesBetweenMaintenanceWipes
        {
            get { throw new NotImplementedException(); }
        }

        ushort ICartridgeStatus.PenCapTimeout
        {
            get { throw new NotImplementedException(); }
        }

        int ICartridgeStatus.SecondsBetweenMaintenanceSpits
        {
            get { throw new NotImplementedException(); }
        }

        bool ICartridgeStatus.SuppressAlignmentNeeded
        {
            get { throw new NotImplementedException(); }
        }

        byte ICartridgeStatus.SystemMode
        {
            get { throw new NotImplementedException(); }
        }

        public byte[] SetInkLow0Command(long numberOfSpits)
        {
            throw new NotImplementedException();
        }

        public byte[] SetInkLow1Command(long numberOfSpits)
        {
            throw new NotImplementedException();
        }

        public byte[] SetMaintenanceSpitsCommand(int secondFrequency)
        {
            throw new NotImplementedException();
        }

        public byte[] SetMaintenanceWipesCommand(int pageFrequency)
        {
            throw new NotImplementedException();
        }


        public byte[] SetPenCapTimerCommand(int secondTimeout)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Records the flag on the public SuppressAlignmentNeeded property and returns null rather
        /// than command bytes.
        /// </summary>
        public byte[] SetSuppressAlignmentCommand(bool shouldSuppress)
        {
            SuppressAlignmentNeeded = shouldSuppress;
            return null;
        }
    }
}
