// Stands in for MvvmDialogs' IMessageBox, a message box shown over an owner window.
using System.Windows;

namespace MvvmDialogs.FrameworkDialogs
{
    public interface IMessageBox
    {
        MessageBoxResult Show(IWindow owner);
    }
}
