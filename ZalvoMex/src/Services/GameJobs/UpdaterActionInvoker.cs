/*
 * Performs one action on an updater and waits briefly for an event that confirms it. The
 * constructor subscribes at once, so a confirming event raised while the action runs is still
 * caught. Dispose unsubscribes, which is why GameUpdaterBase wraps each invoker in using.
 */
using System;
using System.Threading.Tasks;
using Formula.Updaters;
using Formula.Updaters.Events;

namespace ZalvoMex.Services.GameJobs
{
    public sealed class UpdaterActionInvoker : IDisposable
    {
        /// <summary>
        /// If no confirming event comes within three seconds, InvokeAsync returns false.
        /// </summary>
        private static readonly TimeSpan _invokeTimeout = TimeSpan.FromSeconds(3);
        
        private readonly Func<IUpdater, Task<bool>> _action;
        private readonly TaskCompletionSource<bool> _tcs;
        private readonly IUpdater _updater;
        private readonly UpdaterEventType[] _completedTypes;

        public UpdaterActionInvoker(IUpdater updater, Func<IUpdater, Task<bool>> action, params UpdaterEventType[] completedTypes)
        {
            _updater = updater;
            _action = action;
            _completedTypes = completedTypes;
            // Asynchronous continuations keep the updater's event callback from running the rest
            // of InvokeAsync.
            _tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            _updater.UpdaterEvent += OnUpdaterEvent;
        }

        /// <summary>
        /// True when the action was taken and one of the completion events came in time.
        /// </summary>
        public async Task<bool> InvokeAsync()
        {
            // An action that reports false returns at once without waiting.
            if (!await _action(_updater).ConfigureAwait(false))
            {
                return false;
            }

            await Task.WhenAny(_tcs.Task, Task.Delay(_invokeTimeout)).ConfigureAwait(false);
            // Checked after the wait, so an event that arrives as the delay ends still counts.
            return _tcs.Task.IsCompleted;
        }

        public void Dispose()
        {
            _updater.UpdaterEvent -= OnUpdaterEvent;
        }

        private void OnUpdaterEvent(object sender, UpdaterEventArgs e)
        {
            // Any of the listed types completes the wait; TrySetResult ignores repeats.
            if (Array.IndexOf(_completedTypes, e.Type) >= 0)
            {
                _tcs.TrySetResult(true);
            }
        }
    }
}
