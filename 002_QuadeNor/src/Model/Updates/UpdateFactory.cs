/*
 * Turns an XML update manifest into typed update objects for the application, its driver,
 * firmware, PGA and interface chip, and returns one only when the manifest offers a newer version
 * than the one installed. Each public Get method gathers the installed version and a section name,
 * and hands them to InnerGetUpdate. InnerGetUpdate finds the section, picks a version for the
 * current channel through GetVersionString, and for software can raise that version to the highest
 * printer-specific one. It then compares the result with the installed version and builds the zip
 * path and changelog. The static VersionToGet is shared by every call, so it must be set before
 * the lookups run.
 */
using System.Xml.Linq;
using Torlafen.Print;
using Torlafen.Print.Modules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeNor.Model.Updates
{
    public static class UpdateFactory
    {
        public static DriverUpdate GetDriverUpdate(XElement xPrinter, ITorlafenPrinter printer)
        {
            // Read once and used both for the comparison and as the DriverUpdate's current
            // version.
            var curVersion = printer.Driver.GetDriverVersion();
            UpdateFields fields;
            if (!InnerGetUpdate(xPrinter, "Driver", curVersion, out fields))
                return null;

            // InnerGetUpdate has already confirmed that the Driver element exists. A missing InfID
            // attribute still yields null, even when a newer version is listed.
            var infId = xPrinter.Element(XName.Get("Driver"))?.Attribute(XName.Get("InfID"))?.Value;
            if (infId == null) return null;

            return new DriverUpdate(printer.Driver.DriverName, curVersion, fields.version, fields.filePath, infId){Changelog = fields.changelog};
        }

        public static FirmwareUpdate GetFirmwareUpdate(XElement xPrinter, ITorlafenPrinter printer)
        {
            UpdateFields fields;
            if (!InnerGetUpdate(xPrinter, "Firmware", printer.CoreFirmware.FirmwareVersion, out fields))
                return null;
            
            return new FirmwareUpdate(printer.PrinterName, printer.CoreFirmware.FirmwareVersion, fields.version, fields.filePath, printer){Changelog = fields.changelog };
        }

        public static PgaUpdate GetPgaUpdate(XElement xPrinter, ITorlafenPrinter printer)
        {
            // String concatenation, so a PgaVersion of 7 becomes Version 7.0. The true intVersion
            // argument pads the manifest value the same way, so both sides compare as two-part
            // versions.
            var curPgaVersion = new Version(printer.CoreFirmware.PgaVersion + ".0");
            UpdateFields fields;
            if (!InnerGetUpdate(xPrinter, "PGA", curPgaVersion, out fields, false, true))
                return null;

            return new PgaUpdate(printer.PrinterName, curPgaVersion, fields.version, fields.filePath, printer){Changelog = fields.changelog};
        }

        public static SoftwareUpdate GetSoftwareUpdate(XElement xSoftware, ISoftware software, IEnumerable<ITorlafenPrinter> printers = null)
        {
            UpdateFields fields;
            // inRoot is true, so xSoftware itself carries the version attributes and AppName is
            // used only to build the file path.
            if (!InnerGetUpdate(xSoftware, software.AppName, software.Version, out fields, true, false, printers))
                return null;

            return new SoftwareUpdate(software.AppName, software.Version, fields.version, fields.filePath){Changelog = fields.changelog};
        }

        public static STM32Update GetSTM32Update(XElement xPrinter, IHaveInterfaceChip stm32)
        {
            UpdateFields fields;
            if (!InnerGetUpdate(xPrinter, "STM32", stm32.InterfaceFirmware.FirmwareVersion, out fields))
                return null;

            // stm32 must also implement ITorlafenPrinter; otherwise this cast throws
            // InvalidCastException.
            return new STM32Update(((ITorlafenPrinter)stm32).PrinterName, stm32.InterfaceFirmware.FirmwareVersion, fields.version, fields.filePath, stm32){Changelog = fields.changelog};
        }

        private static string FindPrinterSpecificVersion(XElement xElement, IEnumerable<ITorlafenPrinter> installedPrinters)
        {
            string versionToUpdateTo = null;
            foreach (var printer in installedPrinters)
            {
                var printerName = printer.CodeName;
                // Printer-specific entries are child elements named after each printer's CodeName.
                var printerSoftware = xElement?.Element(printerName);
                if (printerSoftware == null)
                {
                    continue;
                }

                var printerSoftwareVersion = GetVersionString(printerSoftware, VersionToGet, "Version");

                // Keeps the highest version across all installed printers. Printers with no child
                // element named after their CodeName, or no version in it for the channel, are skipped.
                if (printerSoftwareVersion != null && (versionToUpdateTo == null || new Version(printerSoftwareVersion) > new Version(versionToUpdateTo)))
                {
                    versionToUpdateTo = printerSoftwareVersion;
                }
            }

            return versionToUpdateTo;
        }

        private static string GetChangelogForVersion(XElement element, string version)
        {
            // The Version attribute must match the version string exactly, so "1.2" will not find
            // "1.2.0". When nothing matches, the result is "".
            return element.Elements(XName.Get("Changelog")).FirstOrDefault(x => x.Attribute(XName.Get("Version"))?.Value.Equals(version) ?? false)?.Value ?? "";
        }

        /// <summary>
        /// Static and shared by all lookups, defaulting to Release.
        /// </summary>
        public static VersionPriority VersionToGet { get; set; } = VersionPriority.Release;

        /// <summary>
        /// Falls back from Alpha to Beta to Release. With Beta selected and only Version="2.1"
        /// present, BetaVersion is missing and "2.1" is returned. Release reads only the base
        /// attribute and returns null when it is absent.
        /// </summary>
        private static string GetVersionString(XElement element, VersionPriority versionPriority, string baseAttribute = "Version")
        {
            switch (versionPriority)
            {
                case VersionPriority.Alpha:
                    {
                        string versionString = null;
                        versionString = element.Attribute(XName.Get("Alpha" + baseAttribute))?.Value ?? GetVersionString(element, VersionPriority.Beta, baseAttribute);
                        return versionString;
                    }
                case VersionPriority.Beta:
                    {
                        string versionString = null;
                        versionString = element.Attribute(XName.Get("Beta" + baseAttribute))?.Value ?? GetVersionString(element, VersionPriority.Release, baseAttribute);
                        return versionString;
                    }
                default:
                    {
                        string versionString = null;
                        versionString = element.Attribute(XName.Get(baseAttribute))?.Value ?? null;
                        return versionString;
                    }
            }
        }

        /// <summary>
        /// Filled only when InnerGetUpdate succeeds; on failure the caller sees the default value.
        /// </summary>
        private struct UpdateFields
        {
            public string versionString;
            public Version version;
            public string filePath;
            public Changelog changelog;
        }

        private static bool InnerGetUpdate(XElement parent, string subElement, Version currentVersion, out UpdateFields fields, bool inRoot = false, bool intVersion = false, IEnumerable<ITorlafenPrinter> printersToCheck = null)
        {
            fields = new UpdateFields();
            // In root mode the parent element is searched itself, rather than a child named
            // subElement.
            var element = inRoot ? parent : parent.Element(XName.Get(subElement));
            if (element == null) return false;

            var versionAttribute = GetVersionString(element, VersionToGet, "Version");
            if (printersToCheck != null)
            {
                var printerSpecificVersion = FindPrinterSpecificVersion(element, printersToCheck);
                // A printer-specific version replaces the channel version only if it is higher. A
                // base of 1.4 and a printer entry of 1.5 give 1.5.
                if (printerSpecificVersion != null && (versionAttribute == null || new Version(printerSpecificVersion) > new Version(versionAttribute)))
                {
                    versionAttribute = printerSpecificVersion;
                }
            }

            if (versionAttribute == null) return false;

            // A malformed version string makes the Version constructor throw rather than return
            // false. With intVersion, "7" becomes "7.0".
            var version = new Version(versionAttribute + (intVersion ? ".0" : ""));
            // Equal or older versions are rejected. Version treats missing parts as lower, so
            // 1.2.0 counts as newer than 1.2.
            if (version <= currentVersion) return false;
            
            // Uses the unpadded string, for example App\1.5.zip in root mode or X\PGA\7.zip for a
            // printer element named X.
            var filePath = inRoot ? $@"{subElement}\{versionAttribute}.zip" : $@"{parent.Name}\{subElement}\{versionAttribute}.zip";

            // The changelog is looked up by the raw manifest string, not by the padded Version.
            var changelog = new Changelog(GetChangelogForVersion(element, versionAttribute));

            fields = new UpdateFields(){ versionString = versionAttribute, version = version, filePath = filePath, changelog = changelog };
            return true;
        }
    }
}
