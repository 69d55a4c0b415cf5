// Stands in for MvvmDialogs' IDialogService, which shows a view model's dialog: no member of it is called yet.
namespace MvvmDialogs
{
    public interface IDialogService
    {
    }
}
