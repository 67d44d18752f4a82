/*
 * Lets the results screen start another update run or leave the app; both exit handlers record an
 * ExitStrategy on App before calling Shutdown.
 */
using System.Windows;
using QuadeNor.ViewModel;

namespace QuadeNor.Views {
    /// <summary>
    ///     Interaction logic for ResultsView.xaml
    /// </summary>
    public partial class ResultsView {
        public ResultsView() {
            InitializeComponent();
        }

        private UpdatesViewModel ViewModel => DataContext as UpdatesViewModel;

        private async void Update_Click(object sender, RoutedEventArgs e) {
            // If DataContext is not an UpdatesViewModel, the click does nothing.
            if (ViewModel == null) return;

            await ViewModel.Update();
        }

        private void Close(object sender, RoutedEventArgs e) {
            App.ExitStrategy = ExitStrategy.StartPrintHub;
            Application.Current.Shutdown();
        }

        private void Restart(object sender, RoutedEventArgs e) {
            App.ExitStrategy = ExitStrategy.Restart;
            Application.Current.Shutdown();
        }
    }
}
