// Stands in for MvvmDialogs' IDialogService, which shows a view model's dialog over its owner's window.
using System.ComponentModel;

namespace MvvmDialogs
{
    public interface IDialogService
    {
        void Show(INotifyPropertyChanged ownerViewModel, INotifyPropertyChanged viewModel);

        bool? ShowDialog(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel);
    }
}
