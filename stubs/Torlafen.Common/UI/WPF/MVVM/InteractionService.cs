// Stand-in for the maker's Torlafen.Common library (see README.md), written from its callers.
using System.Windows;

namespace Torlafen.Common.UI.WPF.MVVM
{
    /// <summary>
    /// Asks the user; a view model holds it so that its logic runs without windows.
    /// </summary>
    public interface IInteractionService
    {
        /// <summary>
        /// True for OK, false for Cancel, null when the box is closed otherwise.
        /// </summary>
        bool? ShowConfirmBox(string title, string message);

        void ShowMessageBox(string message);
    }

    /// <summary>
    /// Asks with WPF's message boxes.
    /// </summary>
    public class TemplatedInteractionService : IInteractionService
    {
        public bool? ShowConfirmBox(string title, string message)
        {
            switch (MessageBox.Show(message, title, MessageBoxButton.OKCancel))
            {
                case MessageBoxResult.OK:
                    return true;
                case MessageBoxResult.Cancel:
                    return false;
                default:
                    return null;
            }
        }

        public void ShowMessageBox(string message)
        {
            MessageBox.Show(message);
        }
    }
}
