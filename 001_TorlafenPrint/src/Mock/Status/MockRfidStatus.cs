/*
 * Declares the antenna position only as an explicit IRfidStatus member.
 */
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
    public class MockRfidStatus : IRfidStatus
    {
        int IRfidStatus.RfidAntennaPosition => throw new System.NotImplementedException();
    }
}
