/*
 * Base for the views the front view controller runs: ShowAsync sets IsShowing and returns a task
 * that completes only when Close is called, so the controller's await holds until the view is
 * closed.
 */
using ZalvoMex.ViewModels.Bases;
using System.Threading.Tasks;
using ZalvoMex.Services;
using Formula.View.Core;
using ReactiveUI;

namespace ZalvoMex.ViewModels.Bases
{
    public abstract class FrontViewModelBase : CALVENIXViewModelBase, IFrontViewModel
    {
        private TaskCompletionSource<bool> _taskCompletionSource;
        private bool _isShowing;

        public abstract Task<bool> CheckIfNeedShowAsync();

        /// <summary>
        /// True from ShowAsync until Close.
        /// </summary>
        public bool IsShowing
        {
            get => _isShowing;
            private set => this.RaiseAndSetIfChanged(ref _isShowing, value);
        }

        /// <summary>
        /// The pre and post steps do nothing unless a subclass overrides them.
        /// </summary>
        public virtual Task PreShowAsync() => Task.CompletedTask;

        /// <summary>
        /// Shows the view; the task ends when the view is closed.
        /// </summary>
        public Task ShowAsync()
        {
            // A new source for each show, so each ShowAsync waits on its own Close.
            _taskCompletionSource = new TaskCompletionSource<bool>();
            IsShowing = true;
            return _taskCompletionSource.Task;
        }

        public virtual Task PostShowAsync() => Task.CompletedTask;

        public void Close()
        {
            IsShowing = false;
            // TrySetResult lets a second Close pass without effect, and the null check lets a
            // Close before any show pass too.
            _taskCompletionSource?.TrySetResult(true);
        }
    }
}
