/*
 * Describes an installed application; UpdateFactory.GetSoftwareUpdate reads its AppName and
 * Version.
 */
using System;

namespace QuadeNor.Model
{
    public interface ISoftware
    {
        string AppLocation { get; }
        string AppName { get; }
        Version Version { get; }
    }
}
