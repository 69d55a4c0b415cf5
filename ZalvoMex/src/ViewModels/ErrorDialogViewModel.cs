/*
 * Builds an error dialog's state from a message, an optional exception and a tracking id. The
 * exception's full text becomes the detail message, and two copy commands hand that text or the id
 * to the base class's copy action. The exception object itself is kept for the error report that
 * ShowMemoAsync opens over the dialog.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Core.IoC;
using Formula.Storage.Blob;
using Formula.View.Core;
using MvvmDialogs;
using ReactiveUI;
using ZalvoMex.Handlers;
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

        public ErrorDialogViewModel(IDialogService dialogService, string message, Exception exception, string trackingId)
        {
            _dialogService = dialogService;
            Message = message;
            this.exception = exception;
            // A null exception leaves the detail message null.
            _detailMessage = exception?.ToString();
            _trackingId = trackingId;
            // The lambdas read the fields when they run, so whatever DetailMessage or TrackingId
            // was last set to is what gets copied.
            copyDetailMessageCommand = CommandFactory.Create(() => OnCopyAction(_detailMessage));
            copyTrackingIdCommand = CommandFactory.Create(() => OnCopyAction(_trackingId));
        }

        public string DetailMessage { get => _detailMessage; set => this.RaiseAndSetIfChanged(ref _detailMessage, value); }

        public string TrackingId { get => _trackingId; set => this.RaiseAndSetIfChanged(ref _trackingId, value); }

        public ICommand CopyDetailMessageCommand => copyDetailMessageCommand;

        public ICommand CopyTrackingIdCommand => copyTrackingIdCommand;

        /// <summary>
        /// Opens the error report of the exception over the dialog.
        /// </summary>
        public Task ShowMemoAsync()
        {
            // The report receives the exception, not the detail text, so editing DetailMessage
            // does not change it; its services are resolved anew on each call.
            _dialogService.ShowDialog(this, new ErrorReportViewModel(IoC.Resolve<IBlobStorageService>(), IoC.Resolve<ILogDHandler>(),
                                                                     ErrorReportViewModel.DefaultFileSizeLimit, exception));
            return Task.CompletedTask;
        }
    }
}
