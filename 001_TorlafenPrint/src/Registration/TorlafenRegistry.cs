namespace Torlafen.Print.Registration
{
    /// <summary>
    /// The registrations of the Torlafen printers. Each property is one instance, so a subtype
    /// added to it stays.
    /// </summary>
    public static class TorlafenRegistry
    {
        public static PrinterRegistration IP60 { get; } = new PrinterRegistration("IP60", device => new IP60(device));
        public static PrinterRegistration LX500 { get; } = new PrinterRegistration("LX500", device => new LX500(device));
        public static PrinterRegistration LX910 { get; } = new PrinterRegistration("LX910", device => new LX910(device));

        /// <summary>
        /// RX500 devices become RX500 printers when asRX500 is true, and the LX500 they extend
        /// otherwise.
        /// </summary>
        public static PrinterRegistration RX500(bool asRX500)
        {
            return new PrinterRegistration("RX500", device => asRX500 ? new RX500(device) : new LX500(device));
        }
    }
}
