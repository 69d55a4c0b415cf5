/*
 * Declares DialogHelper with a nested private DialogWrapper. Its one field keeps a view model as
 * INotifyPropertyChanged, is read-only and is null by default.
 */
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Windows;
using MvvmDialogs;
using MvvmDialogs.FrameworkDialogs;
using MvvmDialogs.FrameworkDialogs.MessageBox;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.Messages;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels;
using ReactiveUI;

namespace ZalvoMex.Helpers
{
    public static class DialogHelper
    {
        private class DialogWrapper
        {
            private readonly INotifyPropertyChanged _viewModel = null;
        }

    }
}
