// Stands in for MvvmDialogs' IModalDialogViewModel: a view model shown as a modal dialog, with its result.
using System.ComponentModel;

namespace MvvmDialogs
{
    public interface IModalDialogViewModel : INotifyPropertyChanged
    {
        bool? DialogResult { get; }
    }
}
