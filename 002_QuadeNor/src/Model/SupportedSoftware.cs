using System.IO;
using QuadeNor.Properties;

namespace QuadeNor.Model
{
    /// <summary>
    /// The programs that the updater keeps up to date. A program that is not installed is null.
    /// </summary>
    public static class SupportedSoftware
    {
        public static InstalledSoftware PrintHub => Find("PrintHub", Settings.Default.TorlafenLocation + Settings.Default.PrintHubLocation);

        public static InstalledSoftware PTPhoto => Find("PTPhoto", Settings.Default.TorlafenLocation + Settings.Default.SnapLocation);

        /// <summary>
        /// This program.
        /// </summary>
        public static InstalledSoftware Updater => new InstalledSoftware("Updater", typeof(SupportedSoftware).Assembly.Location);

        private static InstalledSoftware Find(string appName, string appLocation)
        {
            return File.Exists(appLocation) ? new InstalledSoftware(appName, appLocation) : null;
        }
    }
}
