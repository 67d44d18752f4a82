/*
 * Runs the updater: it sets up file tracing, reads command-line options, loads an update XML
 * either from a local file (with -local) or from a configured web location, registers the printer
 * types and queues the updates that apply to the printers found. With -quick it only reports
 * through the exit code whether updates exist; otherwise it hands the updates and printers to the
 * WPF App. Afterwards the shared App.ExitStrategy, set during the run, decides the final step:
 * reboot, launch PrintHub, relaunch itself after a self-update, or nothing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Torlafen.Common;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Registration;
using QuadeNor.Model;
using QuadeNor.Properties;
using TraceLevel = Torlafen.Common.Logging.TraceLevel;

namespace QuadeNor
{
    class MainEntryPoint
    {
        #region Properties

        private static PrinterManager Manager
        {
            get { return PrinterManager.Instance; }
        }

        /// <summary>
        /// Backing field for AppDataFolder; an empty string means the path has not been built yet.
        /// </summary>
        private static string _appDataFolder = "";

        public static string AppDataFolder
        {
            get
            {
                // Built on first read and cached. For example, a CommonAppData of C:\ProgramData
                // and a setting of Foo give C:\ProgramData\Foo\, always with a trailing backslash.
                if (string.IsNullOrEmpty(_appDataFolder))
                {
                    _appDataFolder = CommonAppData + "\\" + Settings.Default.AppDataFolder + "\\";
                }
                return _appDataFolder;
            }
        }

        public static string CommonAppData
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); }
        }

        private static ITrace Trace
        {
            get { return TracerST.Instance; }
        }

        #endregion

        /// <summary>
        /// Deletes every *.bak file in location, then recurses into each subdirectory, so the whole
        /// tree below location is cleared. An exception from a delete or a directory listing ends
        /// the recursion and propagates to the caller.
        /// </summary>
        private static void DeleteAllBakFiles(string location)
        {
            string[] files = Directory.GetFiles(location, "*.bak");
            string[] subdirectoryEntries = Directory.GetDirectories(location);

            foreach (string file in files)
            {
                File.Delete(file);
            }

            foreach (string subdirectory in subdirectoryEntries)
            {
                DeleteAllBakFiles(subdirectory);
            }
        }

        #region Main

        [STAThread]
        public static void Main(string[] args)
        {
            // Must run first, because every later step, including ParsePriorityArg, writes to
            // Trace.
            SetupTrace();

            Trace.Info("--------------------------------------------------");
            Trace.Info("------------ Starting QuadeNor ------------");
            Trace.Info(string.Format("--------------------- {0} ------------------",
                Assembly.GetExecutingAssembly().GetName().Version));

            // Declared outside the try block so the value is still in scope for the SelfUpdated
            // relaunch at the end of Main.
            var versionPriority = ParsePriorityArg(args);

            #region -clean

            // The self-update relaunch below passes -clean, so the next start removes .bak files
            // from the executable's folder tree.
            if (CommandLine.ParseFlag("-clean", args))
            {
                Trace.Info("[INFO] Clean tag present. Cleaning files with extension .bak");
                DeleteAllBakFiles(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
            }

            #endregion

            try
            {
                XElement xmlUpdates;
                // App.Local is a shared flag. When it is set, the XML is read from a file name
                // resolved against the current directory instead of from the web.
                App.Local = CommandLine.ParseFlag("-local", args);

                #region Getting XML with updates

                if (App.Local)
                {
                    var doc = XDocument.Load("TorlafenPrintHubUpdate.xml");
                    Trace.Info(string.Format("Got XML document: \n{0}", doc));
                    xmlUpdates = doc.Root;
                }
                else
                {
                    string url = Path.Combine(Settings.Default.UpdateLocation, Settings.Default.XmlFile);
                    Trace.Info("Attempt to get XML from " + url);
                    xmlUpdates = new WebUpdateXML(url).UpdateXML.Root;
                }

                #endregion

                var updates = new UpdateCollection {VersionTypeToGet = versionPriority};

                #region Culture and resource setup for viewmodel

                // Fixed to en-US before the App is created, so resource lookups and formatting in
                // the view model use this culture.
                CultureInfo culture = new CultureInfo("en-US");
                Resources.Culture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;

                #endregion

                #region Manager and PrinterCollection setup

                Trace.Info("Create Torlafen Printer Collection");

                // Registers the printer types on the singleton manager before its printer list is
                // refreshed and read.
                RegisterPrinters();
                Manager.RefreshPrinterList();

                var printers = Manager.GetAllPrinters();

                #endregion

                Trace.Info("Attempt to get all Available Updates");
                updates.QueueUpdates(xmlUpdates, printers);


                // Quick mode shows no UI and reports through the exit code: 2 when at least one
                // update is queued, 1 when none. The catch block below sets 0, so a caller can
                // tell all three outcomes apart.
                if (ParseQuickArg(args))
                {
                    App.ExitStrategy = ExitStrategy.Quick;
                    Trace.Info("Parameter -quick given");
                    if (updates.Count > 0)
                    {
                        Trace.Info(string.Format("Updates found. {0}", updates.Count));
                        Environment.ExitCode = 2;
                    }
                    else
                    {
                        Trace.Info(string.Format("No Updates found. {0}", updates.Count));
                        Environment.ExitCode = 1;
                    }
                }
                else
                {
                    // The window's button handlers set App.ExitStrategy during this run, and the
                    // switch after the try block acts on that value.
                    var app = new App(updates, printers);
                    app.Run();
                }
            }
            catch (Exception e)
            {
                Trace.SendMessage(ExceptionMessage.Handled(e, "Failed to check for updates"),
                    TraceLevel.Error);
                Environment.ExitCode = 0;
            }

            Trace.Info(string.Format("------------ Exiting QuadeNor: {0} : {1} ------------",
                Environment.ExitCode, App.ExitStrategy));

            #region Exit Strategy

            // Acts on whatever strategy was stored during the run. Quick mode does nothing
            // further.
            switch (App.ExitStrategy)
            {
                case ExitStrategy.Restart:
                {
                    // Reboots the machine immediately: -r requests a restart and -t 0 removes the
                    // delay.
                    Process.Start("shutdown.exe", "-r -t 0");
                    break;
                }
                case ExitStrategy.Standard:
                case ExitStrategy.StartPrintHub:
                {
                    #region Restart PrintHub

                    try
                    {
                        Trace.Info("Starting PrintHub...");
                        // This path is relative, so it resolves against the process's current
                        // directory and expects PrintHub in a sibling folder.
                        Process.Start("..\\Torlafen PrintHub\\TorlafenPrintHub.exe");
                    }
                    catch (Exception e)
                    {
                        Trace.SendMessage(ExceptionMessage.Handled(e, "Failed to start PrintHub"),
                            TraceLevel.Error);
                    }

                    #endregion

                    break;
                }
                case ExitStrategy.SelfUpdated:
                {
                    #region Self Update

                    var processDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                    string exe = "QuadeNor.exe";
                    var selfPath = Path.Combine(processDir, exe);
                    // Relaunches the updated executable with the same priority. For example,
                    // VersionPriority.Beta becomes version=Beta, which ParsePriorityArg reads
                    // back. It also passes -clean so the leftover .bak files are removed.
                    var startInfo = new ProcessStartInfo(selfPath)
                    {Arguments = "version=" + versionPriority + " -clean",};
                    Trace.Info("[SUCCESS] Updated Self. Starting Quadenor process before exit " + selfPath);

                    try
                    {
                        Process.Start(startInfo);
                    }
                    catch (Exception e)
                    {
                        Trace.SendMessage(ExceptionMessage.Handled(e, "Failed to restart"),
                            TraceLevel.Error);
                    }

                    #endregion

                    break;
                }
                case ExitStrategy.Quick:
                    break;
            }

            #endregion
        }

        #endregion

        #region Printer Setup

        /// <summary>
        /// LX500 gets its RX500 subtype before it is registered, so the subtype is part of the
        /// registered type.
        /// </summary>
        internal static void RegisterPrinters()
        {
            PrinterManager manager = PrinterManager.Instance;

            TorlafenRegistry.LX500.AddSubType(TorlafenRegistry.RX500(true));
            manager.Register(TorlafenRegistry.LX910);
            manager.Register(TorlafenRegistry.IP60);
            manager.Register(TorlafenRegistry.LX500);
        }

        #endregion

        #region Parsers

        /// <summary>
        /// Returns de-DE only for an exact match. Any other value, or a missing setting, gives
        /// en-US.
        /// </summary>
        private static string ParseLanguageArg(string[] args)
        {
            string arg = CommandLine.ParseSetting("language", args);
            if (arg != null)
            {
                switch (arg)
                {
                    case "de-DE":
                        return "de-DE";
                    default:
                        return "en-US";
                }
            }
            return "en-US";
        }

        /// <summary>
        /// Matches the setting text exactly against Alpha and Beta. Any other text, or no setting
        /// at all, falls back to Release. Every path logs the choice.
        /// </summary>
        private static VersionPriority ParsePriorityArg(string[] args)
        {
            string arg = CommandLine.ParseSetting("version", args);
            if (arg != null)
            {
                switch (arg)
                {
                    case "Alpha":
                        Trace.Info("[VERSION] Alpha version selected.");
                        return VersionPriority.Alpha;
                    case "Beta":
                        Trace.Info("[VERSION] Beta version selected.");
                        return VersionPriority.Beta;
                    case "Release":
                    default:
                        Trace.Info("[VERSION] Release version selected.");
                        return VersionPriority.Release;
                }
            }

            Trace.Info("[VERSION] Release version selected.");
            return VersionPriority.Release;
        }

        private static bool ParseQuickArg(string[] args)
        {
            return CommandLine.ParseFlag("-quick", args);
        }

        #endregion

        #region Trace Setup

        /// <summary>
        /// Setup the trace listeners
        /// </summary>
        private static void SetupTrace()
        {
            // Attaches a file listener to a source named Updater. The listener writes the
            // configured LogFile inside AppDataFolder, and the source is then handed to the shared
            // tracer.
            var updaterTrace = new TraceSource("Updater");
            updaterTrace.Listeners.Add(new ArchivableFileListener(
                AppDataFolder, Settings.Default.LogFile, true));
            Trace.AssociateSource(updaterTrace);
        }

        #endregion
    }
}
