// Stands in for MvvmDialogs' IDialogTypeLocator, which finds the dialog type of a view model: no member of it is called yet.
namespace MvvmDialogs.DialogTypeLocators
{
    public interface IDialogTypeLocator
    {
    }
}
