using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Formula.Core.IoC;
using Formula.Storage.Blob;
using Formula.View.Core;
using MvvmDialogs;
using ReactiveUI;
using ZalvoMex.Handlers;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Message box that can close itself with a timer and run an action.
    /// </summary>
    public class MessageBoxViewModel : Bases.DialogViewModelBase
    {
        private DispatcherTimer _timer;

        private Action _action;

        private string _moreMessage;

        private readonly TimeSpan? _closeAfter;

        /// <summary>
        /// The box shows the message, with its detail (moreMessage) for an error report; given a
        /// time, it closes itself once it is up (with no answer) and runs the action.
        /// </summary>
        public MessageBoxViewModel(string message, string moreMessage = null, TimeSpan? closeAfter = null, Action action = null)
        {
            Message = message;
            _moreMessage = moreMessage;
            _action = action;
            _closeAfter = closeAfter;

            ConfirmCommand = CommandFactory.Create(() => Close(true));
            CancelCommand = CommandFactory.Create(() => Close(false));
        }

        /// <summary>
        /// The detail of the message, which the error report starts with.
        /// </summary>
        public string MoreMessage { get => _moreMessage; set => this.RaiseAndSetIfChanged(ref _moreMessage, value); }

        public ICommand ConfirmCommand { get; }

        public ICommand CancelCommand { get; }

        /// <summary>
        /// The box's window is open: the timer starts, made here so that it ticks on the window's thread.
        /// </summary>
        public override void OnOpened()
        {
            base.OnOpened();
            if (_closeAfter.HasValue)
            {
                _timer = new DispatcherTimer { Interval = _closeAfter.Value };
                _timer.Tick += (sender, args) => Close(null);
                _timer.Start();
            }
        }

        /// <summary>
        /// Opens the error report over the box, its text started with the message's detail.
        /// </summary>
        public Task ShowMemoAsync()
        {
            var report = new ErrorReportViewModel(IoC.Resolve<IBlobStorageService>(), IoC.Resolve<ILogDHandler>(), ErrorReportViewModel.DefaultFileSizeLimit)
            {
                ReportContent = _moreMessage
            };
            IoC.Resolve<IDialogService>().ShowDialog(this, report);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the box with the answer; once the time is up, the action runs first.
        /// </summary>
        private void Close(bool? answer)
        {
            _timer?.Stop();
            if (answer == null)
                _action?.Invoke();
            DialogResult = answer ?? false;
        }
    }
}
