using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvoMex.Models;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Services.Dialog
{
    /// <summary>
    /// Shows each message as a MessageBoxViewModel in the message box window, which the view side
    /// opens (on the UI thread, owned by the open window); the task it gives ends when the box closes.
    /// While a box is open, the message bus tells it (true, then false once closed) under
    /// MessageBoxShowingContract.
    /// </summary>
    public class DialogMessageService : IDialogMessageService
    {
        public const string MessageBoxShowingContract = "MessageBoxShowing";

        private const string AlertButtonText = "OK";

        private readonly Lazy<Func<MessageBoxViewModel, Task>> _showMessageBox;

        public DialogMessageService(Lazy<Func<MessageBoxViewModel, Task>> showMessageBox)
        {
            _showMessageBox = showMessageBox;
        }

        public Task<bool?> ShowAlertMessageAsync(string message) => ShowDialogMessageAsync(message, AlertButtonText);

        public void ShowAlertMessage(string message) => ShowDialogMessage(message, AlertButtonText);

        /// <summary>
        /// True for the positive button, false for the negative one, null for a box closed without
        /// either; a countdown that runs out answers its own choice. With showErrorReport, the box's
        /// report starts with the message and the caller that showed it.
        /// </summary>
        public async Task<bool?> ShowDialogMessageAsync(string message, string positiveButtonText, string negativeButtonText = null, string additionalMessage = null, bool showErrorReport = false, bool showCloseButton = true, bool showOutLinkIcon = false, DialogCountdown dialogCountdown = null, DialogCheckBox dialogCheckBox = null, [CallerFilePath] string className = "", [CallerMemberName] string methodName = "")
        {
            var isTimeUp = false;
            var viewModel = new MessageBoxViewModel(message, showErrorReport ? $"{message} ({Path.GetFileNameWithoutExtension(className)}.{methodName})" : null,
                                                    dialogCountdown != null ? TimeSpan.FromSeconds(dialogCountdown.DurationOfSeconds) : (TimeSpan?)null, () => isTimeUp = true)
            {
                Confirm = positiveButtonText, Cancel = negativeButtonText, AdditionalMessage = additionalMessage, ShowCloseButton = showCloseButton,
                CountdownMessage = dialogCountdown?.CountdownMessage, CheckBoxMessage = dialogCheckBox?.Content
            };
            if (dialogCheckBox?.OnCheckedChanged != null)
            {
                viewModel.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(viewModel.IsCheckBoxChecked))
                        dialogCheckBox.OnCheckedChanged(viewModel.IsCheckBoxChecked);
                };
            }

            MessageBus.Current.SendMessage(true, MessageBoxShowingContract);
            try
            {
                await _showMessageBox.Value(viewModel).ConfigureAwait(false);
            }
            finally
            {
                MessageBus.Current.SendMessage(false, MessageBoxShowingContract);
            }

            return isTimeUp ? dialogCountdown.IsYesCountDown : viewModel.DialogResult;
        }

        public void ShowDialogMessage(string message, string positiveButtonText, string negativeButtonText = null, string additionalMessage = null, bool showErrorReport = false, bool showCloseButton = true, bool showOutLinkIcon = false, DialogCountdown dialogCountdown = null, DialogCheckBox dialogCheckBox = null, Action<bool?> complete = null, [CallerFilePath] string className = "", [CallerMemberName] string methodName = "")
        {
            ShowDialogMessageAsync(message, positiveButtonText, negativeButtonText, additionalMessage, showErrorReport, showCloseButton, showOutLinkIcon, dialogCountdown, dialogCheckBox, className, methodName)
                .ContinueWith(answer => complete?.Invoke(answer.Result), TaskContinuationOptions.OnlyOnRanToCompletion);
        }
    }
}
