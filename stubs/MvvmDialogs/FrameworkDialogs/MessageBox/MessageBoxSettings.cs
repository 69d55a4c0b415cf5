// Stands in for MvvmDialogs' MessageBoxSettings, what a message box shows.
using System.Windows;

namespace MvvmDialogs.FrameworkDialogs.MessageBox
{
    public class MessageBoxSettings
    {
        public string MessageBoxText { get; set; } = string.Empty;

        public string Caption { get; set; } = string.Empty;

        public MessageBoxButton Button { get; set; } = MessageBoxButton.OK;

        public MessageBoxImage Icon { get; set; } = MessageBoxImage.None;

        public MessageBoxResult DefaultResult { get; set; } = MessageBoxResult.None;

        public MessageBoxOptions Options { get; set; } = MessageBoxOptions.None;
    }
}
