// Stands in for MvvmDialogs' DialogService: the type locator names the dialog's window type, the program makes and wraps the window, the owner is the open window showing the owner view model.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using MvvmDialogs.DialogTypeLocators;

namespace MvvmDialogs
{
    public class DialogService : IDialogService
    {
        private readonly IDialogTypeLocator _dialogTypeLocator;
        private readonly Func<Type, IWindow> _createDialog;

        public DialogService(IDialogTypeLocator dialogTypeLocator, Func<Type, IWindow> createDialog)
        {
            _dialogTypeLocator = dialogTypeLocator;
            _createDialog = createDialog;
        }

        public void Show(INotifyPropertyChanged ownerViewModel, INotifyPropertyChanged viewModel) =>
            Create(ownerViewModel, viewModel).Show();

        /// <summary>
        /// The dialog closes when the view model sets its DialogResult.
        /// </summary>
        public bool? ShowDialog(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel)
        {
            var dialog = Create(ownerViewModel, viewModel);
            PropertyChangedEventHandler handler = (s, e) =>
            {
                if (e.PropertyName == nameof(IModalDialogViewModel.DialogResult) && viewModel.DialogResult.HasValue && dialog.DialogResult != viewModel.DialogResult)
                {
                    dialog.DialogResult = viewModel.DialogResult;
                }
            };
            viewModel.PropertyChanged += handler;
            try
            {
                return dialog.ShowDialog();
            }
            finally
            {
                viewModel.PropertyChanged -= handler;
            }
        }

        private IWindow Create(INotifyPropertyChanged ownerViewModel, INotifyPropertyChanged viewModel)
        {
            // The owner is found before the dialog's window exists, so that a window never owns itself.
            var owner = Application.Current?.Windows.Cast<Window>().FirstOrDefault(x => ReferenceEquals(x.DataContext, ownerViewModel));
            var dialog = _createDialog(_dialogTypeLocator.Locate(viewModel));
            dialog.Owner = owner;
            dialog.DataContext = viewModel;
            return dialog;
        }
    }
}
