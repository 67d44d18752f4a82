using Torlafen.Print.Connection.Status;

namespace Torlafen.Print
{
    /// <summary>
    /// Fixed counters: every instance reports 550 prints and cyan, magenta and yellow totals of 35,
    /// 45 and 55 million.
    /// </summary>
    public class MockStatisticStatus : IStatisticStatus
    {
        public ulong CyanSpitsUsed => 35_000_000;

        public ulong MagentaSpitsUsed => 45_000_000;

        public uint TotalPrints => 550;

        public ulong YellowSpitsUsed => 55_000_000;
    }
}
