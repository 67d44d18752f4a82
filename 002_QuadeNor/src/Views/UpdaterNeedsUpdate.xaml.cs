using System.Windows;
using QuadeNor.ViewModel;

namespace QuadeNor.Views
{
    /// <summary>
    /// Interaction logic for UpdaterNeedsUpdate.xaml
    /// </summary>
    public partial class UpdaterNeedsUpdate : Window
    {
        public UpdaterNeedsUpdate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// It stays false unless the button closes the window. App copies it to UpdateUpdater when
        /// the window closes.
        /// </summary>
        public bool Update { get; set; }

        /// <summary>
        /// The update finishes before the window closes, so App reads its result on closing.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            Update = true;
            await ((UpdateUpdateViewModel)DataContext).UpdateAsync();
            Close();
        }
    }
}
