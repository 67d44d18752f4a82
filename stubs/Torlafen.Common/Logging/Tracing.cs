// Stand-in for the maker's Torlafen.Common library (see README.md), written from its callers.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Torlafen.Common.Logging
{
    public enum TraceLevel
    {
        Error,
        Info,
    }

    public interface ITrace
    {
        void AssociateSource(TraceSource source);
        void Error(string message);
        void Info(string message);
        void SendMessage(string message, TraceLevel level);
    }

    /// <summary>
    /// The one tracer of the process. It writes to every source associated with it.
    /// </summary>
    public class TracerST : ITrace
    {
        private readonly List<TraceSource> _sources = new List<TraceSource>();

        private TracerST()
        {
        }

        public static TracerST Instance { get; } = new TracerST();

        public void AssociateSource(TraceSource source)
        {
            source.Switch.Level = SourceLevels.All;
            lock (_sources) _sources.Add(source);
        }

        public void Error(string message)
        {
            SendMessage(message, TraceLevel.Error);
        }

        public void Info(string message)
        {
            SendMessage(message, TraceLevel.Info);
        }

        public void SendMessage(string message, TraceLevel level)
        {
            var type = level == TraceLevel.Error ? TraceEventType.Error : TraceEventType.Information;
            lock (_sources)
            {
                foreach (var source in _sources)
                {
                    source.TraceEvent(type, 0, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}");
                    source.Flush();
                }
            }
        }
    }

    public static class ExceptionMessage
    {
        /// <summary>
        /// A readable text of a handled exception, after the message when one is given.
        /// </summary>
        public static string Handled(Exception exception, string message = null)
        {
            var text = $"{exception.GetType().Name}: {exception.Message}{Environment.NewLine}{exception.StackTrace}";
            return message == null ? text : message + Environment.NewLine + text;
        }
    }
}
