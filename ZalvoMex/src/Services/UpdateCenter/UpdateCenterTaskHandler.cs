/*
 * Queues update-center requests for games and the launcher so that they run one after another.
 * Each public operation wraps its work in RequestAsync, which swaps in a new completion source and
 * awaits the one it replaced, forming a chain in call order. The running request gets a fresh
 * cancellation token, and IsRequesting is true while it runs. StopUpdateCenterTaskAsync disables
 * the handler, cancels the running request, waits for the chain to drain and then cancels every
 * entry. While the handler is disabled, or after Dispose, new requests return at once without
 * running.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.SelfUpdate;
using ReactiveUI;
using ZalvoMex.Models;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// Runs update-center requests one at a time with cancellation and a completion source.
    /// </summary>
    public class UpdateCenterTaskHandler : ReactiveObject, IDisposable, IUpdateCenterTaskHandler
    {
        private readonly IGameJobPipeline _gameJobPipeline;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IPurpleUpdateCenterManager _purpleUpdateCenterManager;
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;
        private bool _disposed;
        private bool _isRequesting;
        /// <summary>
        /// Cancels the request currently in progress.
        /// </summary>
        private CancellationTokenSource _requestCancellationSource;
        /// <summary>
        /// Completes when the current request ends.
        /// </summary>
        private TaskCompletionSource<bool> _requestTaskSource;
        private bool _isEnabled;

        public UpdateCenterTaskHandler(IGameJobPipeline gameJobPipeline, IGamePlayManager gamePlayManager, IPurpleUpdateCenterManager purpleUpdateCenterManager,
            IUpdateCenterContextSupplier updateCenterContextSupplier)
        {
            _gameJobPipeline = gameJobPipeline;
            _gamePlayManager = gamePlayManager;
            _purpleUpdateCenterManager = purpleUpdateCenterManager;
            _updateCenterContextSupplier = updateCenterContextSupplier;
            _isEnabled = true;
            // A source that has already completed lets the first request, and a Stop before any
            // request, go through without waiting.
            _requestTaskSource = new TaskCompletionSource<bool>();
            _requestTaskSource.SetResult(true);
        }

        public bool IsRequesting
        {
            get => _isRequesting;
            // The setter is private, so only RequestAsync changes it, with change notifications
            // for the view.
            private set => this.RaiseAndSetIfChanged(ref _isRequesting, value);
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            // Turning this off stops later calls from running; a request that already passed the
            // check in RequestAsync and is waiting in the chain still runs.
            set => this.RaiseAndSetIfChanged(ref _isEnabled, value);
        }

        /// <summary>
        /// Moves the build to the front of the update center and starts its update there; the
        /// launcher's entry goes to the launcher's update.
        /// </summary>
        public Task ForceStartAsync(GameInfo gameInfo)
        {
            return RequestAsync(_ =>
            {
                var context = _updateCenterContextSupplier.GetUpdateContext(gameInfo.BuildId);
                // The launcher's own entry goes to the launcher's update manager as a forced
                // update; with no entry, the null-conditional falls through to the game path.
                if (context?.UpdateTargetType == UpdateTargetType.Purple)
                {
                    return _purpleUpdateCenterManager.StartUpdateAsync(UpdateRequestType.ForceUpdate);
                }

                if (context != null)
                {
                    context.UpdateCenterRequest = UpdateCenterRequest.ForceStart;
                    // Sorting with this one build moves its entry to the front and keeps the
                    // others in their order.
                    _updateCenterContextSupplier.Sort(new[] { gameInfo.BuildId });
                }

                // A game with no entry in the update center still has its update resumed.
                return _gamePlayManager.ResumeUpdateAsync(gameInfo);
            });
        }

        public Task ForceUpdateAsync(GameInfo gameInfo)
        {
            return RequestAsync(_ => _gamePlayManager.StartUpdateAsync(null, gameInfo, UpdateRequestType.ForceUpdate));
        }

        public Task ForceCheckFilesAsync(GameInfo gameInfo)
        {
            return RequestAsync(_ => _gamePlayManager.StartCheckFilesAsync(null, gameInfo, UpdateRequestType.ForceUpdate));
        }

        public Task ForceInstallAsync(GameInfo gameInfo)
        {
            return RequestAsync(_ => _gamePlayManager.StartInstallAsync(gameInfo, UpdateRequestType.ForceUpdate));
        }

        public Task CancelAsync(GameInfo gameInfo)
        {
            return RequestAsync(_ =>
            {
                var context = _updateCenterContextSupplier.GetUpdateContext(gameInfo.BuildId);
                // As in ForceStartAsync, the launcher's entry is cancelled through the launcher's
                // manager, and a missing entry falls through to the game cancel.
                if (context?.UpdateTargetType == UpdateTargetType.Purple)
                {
                    return _purpleUpdateCenterManager.CancelUpdateAsync();
                }

                if (context != null)
                {
                    // The entry is marked as cancelled before the game play manager's cancel runs.
                    context.UpdateCenterRequest = UpdateCenterRequest.Cancel;
                }

                return _gamePlayManager.CancelAsync(gameInfo);
            });
        }

        /// <summary>
        /// Drops the waiting jobs, then cancels every entry still in the update center.
        /// </summary>
        public Task CancelAllAsync()
        {
            // CancelContextsAsync already has the request's signature, so the request's token can
            // stop its loop between entries.
            return RequestAsync(CancelContextsAsync);
        }

        public Task PauseAsync(GameInfo gameInfo)
        {
            return RequestAsync(_ => _gamePlayManager.PauseUpdateAsync(gameInfo));
        }

        public Task ResumeAsync(GameInfo gameInfo)
        {
            return RequestAsync(_ => _gamePlayManager.ResumeUpdateAsync(gameInfo));
        }

        public Task OccurUpdateErrorAsync(GameInfo gameInfo)
        {
            return RequestAsync(_ => _gamePlayManager.OccurUpdateErrorAsync(gameInfo));
        }

        public Task StartUpdateAsync(UpdateRequestType updateRequestType, params GameInfo[] gameInfos)
        {
            return RequestAsync(async cancellationToken =>
            {
                foreach (var gameInfo in gameInfos)
                {
                    // Checked before each game, so a cancel skips the remaining games but not one
                    // already started; the exception is swallowed in RequestAsync.
                    cancellationToken.ThrowIfCancellationRequested();
                    await _gamePlayManager.StartUpdateAsync(null, gameInfo, updateRequestType).ConfigureAwait(false);
                }
            });
        }

        /// <summary>
        /// Ends the request in progress and stops the update center's jobs: the games' and the
        /// launcher's; no new request is taken until it is enabled again.
        /// </summary>
        public async Task StopUpdateCenterTaskAsync()
        {
            // Disabling first keeps new requests from joining the chain while the running one is
            // cancelled and awaited.
            IsEnabled = false;
            // Null until a request has run; only the source of the latest request is cancelled.
            _requestCancellationSource?.Cancel();
            // The field holds the newest source in the chain, which completes only after all
            // earlier requests, so this waits for every request queued before this point.
            await _requestTaskSource.Task.ConfigureAwait(false);
            // Called directly, not through RequestAsync, which would refuse now that the handler
            // is disabled; CancellationToken.None lets every entry be cancelled.
            await CancelContextsAsync(CancellationToken.None).ConfigureAwait(false);
        }

        public void Put(UpdateCenterTask updateCenterTask)
        {
            // The returned task is discarded; the work still waits its turn in the chain behind
            // the earlier requests.
            _ = RequestAsync(_ => updateCenterTask.RunAsync());
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            // The flag makes every later RequestAsync return at once; the current request's token
            // is then cancelled and its source disposed.
            _disposed = true;
            _requestCancellationSource?.Cancel();
            _requestCancellationSource?.Dispose();
        }

        private async Task CancelContextsAsync(CancellationToken cancellationToken)
        {
            // Waiting jobs are dropped before the loop over the entries.
            await _gamePlayManager.CancelAllPendingAsync().ConfigureAwait(false);
            // UpdateContextList returns the supplier's current array, and the supplier replaces
            // the whole array on change, so adding or removing entries during this loop does not
            // affect it.
            foreach (var context in _updateCenterContextSupplier.UpdateContextList)
            {
                cancellationToken.ThrowIfCancellationRequested();
                context.UpdateCenterRequest = UpdateCenterRequest.Cancel;
                // A launcher entry is cancelled through the launcher's manager, a game entry
                // through the game play manager.
                await (context.UpdateTargetType == UpdateTargetType.Purple
                    ? _purpleUpdateCenterManager.CancelUpdateAsync()
                    : _gamePlayManager.CancelAsync(context.GameInfo)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Runs one request after the one before it has ended; none while disabled or disposed.
        /// </summary>
        private async Task RequestAsync(Func<CancellationToken, Task> request)
        {
            // Checked before joining the chain, so a disabled or disposed handler returns at once
            // without waiting for earlier requests.
            if (_disposed || !IsEnabled)
            {
                return;
            }

            // RunContinuationsAsynchronously keeps the next queued request from running inline on
            // the thread that calls SetResult in the finally block.
            var current = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Exchange makes the queue follow the order of calls even across threads: each request
            // awaits exactly the source it replaced.
            var previous = Interlocked.Exchange(ref _requestTaskSource, current);
            await previous.Task.ConfigureAwait(false);
            // The token source is made only after the previous request has ended, so a Stop
            // cancels the request that is actually running.
            _requestCancellationSource = new CancellationTokenSource();
            IsRequesting = true;
            try
            {
                // Cancellation ends the request quietly; any other exception reaches the caller's
                // task, and the finally still releases the next request.
                await request(_requestCancellationSource.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                IsRequesting = false;
                // Completing the source in the finally releases the next request even when this
                // one threw; without it every later request would wait forever.
                current.SetResult(true);
            }
        }
    }
}
