using System.Windows.Controls;

namespace QuadeNor.Views {
    /// <summary>
    ///     Interaction logic for ProgressView.xaml
    /// </summary>
    public partial class ProgressView : UserControl {
        /// <summary>
        /// It has no behaviour of its own, and its markup is an empty grid.
        /// </summary>
        public ProgressView() {
            InitializeComponent();
        }
    }
}
