// Stands in for MvvmDialogs' IDialogTypeLocator, which finds the dialog type of a view model.
using System;
using System.ComponentModel;

namespace MvvmDialogs.DialogTypeLocators
{
    public interface IDialogTypeLocator
    {
        Type Locate(INotifyPropertyChanged viewModel);
    }
}
