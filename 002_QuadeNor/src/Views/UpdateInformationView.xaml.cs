using System.Windows;
using System.Windows.Controls;
using QuadeNor.ViewModel;

namespace QuadeNor.Views {
    /// <summary>
    ///     Interaction logic for UpdateInformationView.xaml
    /// </summary>
    public partial class UpdateInformationView : UserControl
    {
        public UpdateInformationView() {
            InitializeComponent();
        }

        private UpdatesViewModel ViewModel => DataContext as UpdatesViewModel;

        /// <summary>
        /// This handles both Checked and Unchecked so the Install button re-reads HasUpdates after
        /// every toggle. The ?. skips the refresh if IsEnabled has no binding.
        /// </summary>
        private void ShouldUpdate_CheckBox_Checked(object sender, RoutedEventArgs e) {
            InstallUpdates.GetBindingExpression(IsEnabledProperty)?.UpdateTarget();
        }

        private async void Update_Click(object sender, RoutedEventArgs e) {
            if (ViewModel == null) return;

            await ViewModel.Update();
        }

        /// <summary>
        /// Cancel still selects StartPrintHub, not the standard exit strategy.
        /// </summary>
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
