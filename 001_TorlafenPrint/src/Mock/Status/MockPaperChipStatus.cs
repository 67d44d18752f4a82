/*
 * Paper-chip values all start at zero; the literal 0 converts implicitly to the ContinuousMedia
 * enum.
 */
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
    public class MockPaperChipStatus : IPaperChipStatus
    {
        public int MediaLengthRemaining { get; set; } = 0;
        public ushort MediaLengthFull { get; set; } = 0;
        public ContinuousMedia MediaIdNumber { get; set; } = 0;
    }
}
