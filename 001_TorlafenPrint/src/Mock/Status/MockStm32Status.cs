using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
    /// <summary>
    /// Holds only the STM32 version, which is zero until a test sets it.
    /// </summary>
    public class MockStm32Status : ISTM32Status
    {
        public ushort STM32Version { get; set; }
    }
}
