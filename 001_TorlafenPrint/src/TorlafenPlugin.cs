using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Torlafen.Print
{
    /// <summary>
    /// Installs printer drivers through Windows' device installation API.
    /// </summary>
    public static class TorlafenPlugin
    {
        private const uint INSTALLFLAG_FORCE = 0x00000001;

        [DllImport("newdev.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool UpdateDriverForPlugAndPlayDevices(IntPtr hwndParent, string hardwareId,
            string fullInfPath, uint installFlags, out bool rebootRequired);

        /// <summary>
        /// Installs the INF for the devices with that hardware id. Throws a Win32Exception when
        /// Windows refuses it.
        /// </summary>
        public static Task<bool> UpdateDriver(string hardwareId, string infFile)
        {
            return Task.Run(() =>
            {
                if (!UpdateDriverForPlugAndPlayDevices(IntPtr.Zero, hardwareId, infFile, INSTALLFLAG_FORCE, out _))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                return true;
            });
        }
    }
}
