// Stands in for MvvmDialogs' IWindow, the window a dialog is shown in: no member of it is called yet.
namespace MvvmDialogs
{
    public interface IWindow
    {
    }
}
