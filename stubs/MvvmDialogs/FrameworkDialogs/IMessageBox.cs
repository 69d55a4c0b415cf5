// Stands in for MvvmDialogs' IMessageBox, a message box shown over an owner window: no member of it is called yet.
namespace MvvmDialogs.FrameworkDialogs
{
    public interface IMessageBox
    {
    }
}
