// Stands in for MvvmDialogs' MessageBoxSettings, what a message box shows: no member of it is read yet.
namespace MvvmDialogs.FrameworkDialogs.MessageBox
{
    public class MessageBoxSettings
    {
    }
}
