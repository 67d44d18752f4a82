// Stand-in for the maker's Torlafen.Common library (see README.md), written from its callers.
using System;
using System.Linq;

namespace Torlafen.Common
{
    public static class CommandLine
    {
        /// <summary>
        /// True when the flag is given, as in "-quick".
        /// </summary>
        public static bool ParseFlag(string name, string[] args)
        {
            return args.Contains(name, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The value of an argument "name=value"; null when it is not given.
        /// </summary>
        public static string ParseSetting(string name, string[] args)
        {
            var prefix = name + "=";
            return args.FirstOrDefault(arg => arg.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))?.Substring(prefix.Length);
        }
    }
}
