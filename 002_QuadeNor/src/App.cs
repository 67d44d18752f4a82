/*
 * Picks the first window from the update set it is given: a self-update prompt when the updater
 * itself has a pending update, otherwise the main update window backed by an UpdatesViewModel. The
 * constructor makes the choice, OnStartup only shows it, and each window's Closing handler logs
 * and may change the shared static ExitStrategy.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Torlafen.Common;
using Torlafen.Print;
using QuadeNor.Model;
using QuadeNor.Properties;
using QuadeNor.ViewModel;
using QuadeNor.Views;
using ITrace = Torlafen.Common.Logging.ITrace;
using TracerST = Torlafen.Common.Logging.TracerST;

namespace QuadeNor {
    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        public static readonly ITrace Trace = TracerST.Instance;
        private static ExitStrategy _exitStrategy = ExitStrategy.Standard;

        public App() {
            InitializeComponent();
        }

        /// <summary>
        /// Only one branch runs, so only one Closing handler is attached, and Update_Closing can
        /// rely on SelfUpdate being non-null.
        /// </summary>
        public App(UpdateCollection updates, IEnumerable<ITorlafenPrinter> printers) : this() {
            Updates = updates;

            if (Updates.SelfUpdate != null) {
                Trace.Info("[INFO] Creating Self Update window.");
                MainWindow = new UpdaterNeedsUpdate {
                    DataContext = new UpdateUpdateViewModel(Updates.SelfUpdate)
                };

                MainWindow.Closing += Update_Closing;
            } else {
                Trace.Info("[INFO] Creating Main Update window.");
                ViewModel = new UpdatesViewModel(Updates, printers);

                MainWindow = new MainWindow {DataContext = ViewModel};
                MainWindow.Closing += MainWindow_Closing;
            }
        }

        public static bool Local { get; set; }

        /// <summary>
        /// Static so any view can set it before shutting down; every change is traced with its old
        /// and new values.
        /// </summary>
        public static ExitStrategy ExitStrategy {
            get => _exitStrategy;
            set {
                Trace.Info($"[CHANGE] Exit Strategy - old: {_exitStrategy}. new: {value}");
                _exitStrategy = value;
            }
        }

        public UpdateCollection Updates { get; set; }
        public bool UpdateUpdater { get; set; }
        private UpdatesViewModel ViewModel { get; }

        protected override void OnStartup(StartupEventArgs e) {
            // With the parameterless constructor MainWindow stays unset, so nothing is shown.
            MainWindow?.Show();
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e) {
            if (MainWindow is MainWindow)
                Trace.Info($"[INFO] Main Window exited. Exit Strategy: {ExitStrategy}");
        }

        private void Update_Closing(object sender, CancelEventArgs e) {
            if (MainWindow is UpdaterNeedsUpdate msg) {
                // Copies whether the user pressed the window's update button, which sets this flag
                // before its update runs.
                UpdateUpdater = msg.Update;

                // A self update that did not report Updated leaves ExitStrategy as it was, for
                // example still Standard.
                if (Updates.SelfUpdate.Updated) {
                    Trace.Info("[SUCCESS] Self Update exited successful.");
                    ExitStrategy = ExitStrategy.SelfUpdated;
                }
                else {
                    Trace.Info("[FAIL] Self Update exited in failure.");
                }
            }
        }
    }
}
