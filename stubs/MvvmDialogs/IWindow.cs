// Stands in for MvvmDialogs' IWindow, the window a dialog is shown in, as the dialog service handles it.
using System.Windows.Controls;

namespace MvvmDialogs
{
    public interface IWindow
    {
        object DataContext { get; set; }

        bool? DialogResult { get; set; }

        ContentControl Owner { get; set; }

        bool? ShowDialog();

        void Show();
    }
}
