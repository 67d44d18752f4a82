using System;
using System.Diagnostics;

namespace QuadeNor.Model
{
    /// <summary>
    /// A program installed at a path, with the version of that file.
    /// </summary>
    public class InstalledSoftware : ISoftware
    {
        public InstalledSoftware(string appName, string appLocation)
        {
            AppName = appName;
            AppLocation = appLocation;
            var info = FileVersionInfo.GetVersionInfo(appLocation);
            Version = new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
        }

        public string AppLocation { get; }

        /// <summary>
        /// The catalogue element that holds this program's versions.
        /// </summary>
        public string AppName { get; }

        public Version Version { get; }
    }
}
