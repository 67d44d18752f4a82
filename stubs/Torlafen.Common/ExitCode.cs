// Stand-in for the maker's Torlafen.Common library (see README.md), written from its callers.
using System.ComponentModel;

namespace Torlafen.Common
{
    /// <summary>
    /// Installer exit codes.
    /// </summary>
    public enum ExitCode
    {
        Success = 0,
        RestartRequired = 3010,
    }

    public static class MsiInfo
    {
        /// <summary>
        /// The system's message for an installer exit code.
        /// </summary>
        public static string GetDescriptionFromErrCode(uint errorCode)
        {
            return new Win32Exception((int)errorCode).Message;
        }
    }
}
