using System.Windows.Controls;

namespace QuadeNor.Views {
    /// <summary>
    ///     Interaction logic for ProgressView.xaml
    /// </summary>
    public partial class ProgressView : UserControl {
        /// <summary>
        /// It has no behaviour of its own; its markup binds the progress and the current step.
        /// </summary>
        public ProgressView() {
            InitializeComponent();
        }
    }
}
