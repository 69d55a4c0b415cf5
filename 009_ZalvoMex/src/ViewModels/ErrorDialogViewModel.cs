using System;
using System.Windows.Input;
using MvvmDialogs;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Error dialog that shows a detail message and a tracking id, each with its own copy command.
    /// </summary>
    public class ErrorDialogViewModel : DialogViewModelBase
    {
        private readonly IDialogService _dialogService;

        private string _detailMessage;

        private string _trackingId;

        private readonly ICommand copyDetailMessageCommand;

        private readonly ICommand copyTrackingIdCommand;

        /// <summary>
        /// The exception the detail message is built from.
        /// </summary>
        private Exception exception;
    }
}
