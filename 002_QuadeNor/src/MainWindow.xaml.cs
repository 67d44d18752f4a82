/*
 * Main window code-behind whose button handlers store the chosen exit strategy on App and close
 * the window, leaving Main to act on it.
 */
using System.Windows;
using System.Windows.Controls;
using Torlafen.Common.Logging;
using QuadeNor.Model;
using QuadeNor.ViewModel;

namespace QuadeNor
{
    public partial class MainWindow : Window
    {
        public int CurrentAd = 1;

        public MainWindow()
        {
            InitializeComponent();
        }

        private UpdatesViewModel ViewModel
        {
            get { return DataContext as UpdatesViewModel; }
        }

        /// <summary>
        /// Closing this way makes Main launch PrintHub; the Restart handler below makes it reboot
        /// instead.
        /// </summary>
        private void Close(object sender, RoutedEventArgs e)
        {
            App.ExitStrategy = ExitStrategy.StartPrintHub;
            Close();
        }

        private void Restart(object sender, RoutedEventArgs e)
        {
            App.ExitStrategy = ExitStrategy.Restart;
            Close();
        }
    }
}
