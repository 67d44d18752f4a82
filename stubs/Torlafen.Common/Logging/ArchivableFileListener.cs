// Stand-in for the maker's Torlafen.Common library (see README.md), written from its callers.
using System.Diagnostics;
using System.IO;

namespace Torlafen.Common.Logging
{
    /// <summary>
    /// Writes the trace to a log file in a folder, which it creates. With archive set, a log left
    /// from before is kept beside it as "file.old" and a new log is begun.
    /// </summary>
    public class ArchivableFileListener : TextWriterTraceListener
    {
        public ArchivableFileListener(string folder, string file, bool archive)
            : base(Open(folder, file, archive))
        {
        }

        private static StreamWriter Open(string folder, string file, bool archive)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, file);
            if (archive && File.Exists(path))
                File.Move(path, path + ".old", true);
            return new StreamWriter(path, true) { AutoFlush = true };
        }
    }
}
