/*
 * Adapts the state-job callbacks of one job to the application's async actions. Each handler has
 * its own job id, and every progress, state and result it emits is tagged with that id, the game,
 * the mode and the request type. OnStartedAsync must run first, because until then OnProgressAsync
 * drops every report. Only a status that differs from the previous one reaches the change action,
 * while every report reaches the progress action when progress is used. Completion and errors wrap
 * the result with the last reported status.
 */
using Formula.Core.Extensions;
using Formula.Infrastructure.LogD;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;
using Formula.States.Configuration;
using Formula.States.Data;
using Formula.States.Jobs;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Turns a job's progress, state changes, completion and errors into the async callbacks.
    /// </summary>
    public class GameJobHandler<TProgress, TResult> : IStateJobHandler<TProgress, TResult>
        where TProgress : GameStateProgress, new()
        where TResult : GameStateResult
    {
        private readonly Func<GameJobState, Task> _changeAction;
        private readonly Func<GameJobResult, Task> _completedAction;
        private readonly Func<GameJobResult, Task> _errorAction;
        /// <summary>
        /// Guards _currentProgress, _isStarted and _lastGameServiceStatus against callbacks that
        /// arrive at the same time.
        /// </summary>
        private readonly object _lock;
        private readonly Func<GameJobProgress, Task> _progressAction;
        /// <summary>
        /// False also suppresses the start report in OnStartedAsync, not only the per-progress
        /// reports.
        /// </summary>
        private readonly bool _useProgress;

        private TProgress _currentProgress;
        private bool _isStarted;
        /// <summary>
        /// Kept so that a status is reported only when it changes.
        /// </summary>
        private Formula.Data.GameServices.GameServiceStatus _lastGameServiceStatus;
        private readonly GameInfo _gameInfo;
        /// <summary>
        /// A new id for each handler, written as 32 hex digits without hyphens, so reports from two
        /// jobs of the same game can be told apart.
        /// </summary>
        private readonly string _jobId;
        private readonly UpdateMode _updateMode;
        private readonly UpdateRequestType _updateRequestType;
        /// <summary>
        /// When set, every state and result of the job carries IgnoreWorkingStatus true, whatever
        /// the progress says.
        /// </summary>
        private readonly bool _ignoreWorkingStatus;

        /// <summary>
        /// Without useProgress, only state changes, completion and errors are passed on.
        /// </summary>
        public GameJobHandler(GameInfo gameInfo, UpdateMode updateMode, UpdateRequestType updateRequestType,
            Func<GameJobProgress, Task> progressAction, Func<GameJobState, Task> changeAction,
            Func<GameJobResult, Task> completedAction, Func<GameJobResult, Task> errorAction,
            bool useProgress = true, bool ignoreWorkingStatus = false)
        {
            _gameInfo = gameInfo;
            _updateMode = updateMode;
            _updateRequestType = updateRequestType;
            _progressAction = progressAction;
            _changeAction = changeAction;
            _completedAction = completedAction;
            _errorAction = errorAction;
            _useProgress = useProgress;
            _ignoreWorkingStatus = ignoreWorkingStatus;
            _jobId = Guid.NewGuid().ToString("N");
            _lock = new object();
        }

        public UpdateRequestType UpdateRequestType => _updateRequestType;

        public Task OnStartedAsync()
        {
            lock (_lock)
            {
                _isStarted = true;
                // _lastGameServiceStatus also starts at the enum default, so a first progress
                // whose status is that default value triggers no change callback.
                _currentProgress = new TProgress { GameProgressStatus = GameProgressStatus.Start };
            }

            // The start report goes only to the progress action; no change action runs for it.
            return _useProgress ? _progressAction(CreateJobProgress(_currentProgress)) : Task.CompletedTask;
        }

        /// <summary>
        /// A new status goes to the change callback first; the progress follows when it is used.
        /// </summary>
        public async Task OnProgressAsync(TProgress progress)
        {
            bool isChanged;
            lock (_lock)
            {
                if (!_isStarted)
                {
                    // Reports that arrive before OnStartedAsync are dropped entirely, along with
                    // any status change they carry.
                    return;
                }

                _currentProgress = progress;
                // Example: after Installing has been reported, another Installing gives no change
                // callback, and a following CheckingFiles gives one.
                isChanged = progress.GameServiceStatus != _lastGameServiceStatus;
                _lastGameServiceStatus = progress.GameServiceStatus;
            }

            if (isChanged)
            {
                // The callbacks run outside the lock, so a slow action does not block other
                // reports. The state is built from this progress rather than from
                // _currentProgress, which a later report may already have replaced.
                await _changeAction(new GameJobState(_jobId, _gameInfo, _updateMode, _updateRequestType, progress.GameServiceStatus,
                    _ignoreWorkingStatus || progress.IgnoreWorkingStatus, progress.SetIsRunningProcess)).ConfigureAwait(false);
            }

            if (_useProgress)
            {
                // The change action completes before the progress action starts, so a listener
                // sees the new status before the progress that brought it.
                await _progressAction(CreateJobProgress(progress)).ConfigureAwait(false);
            }
        }

        public Task OnCompletedAsync(TResult result) => _completedAction(CreateJobResult(result));

        public Task OnErrorAsync(TResult result) => _errorAction(CreateJobResult(result));

        public virtual Task<IStateJobBuilder<StateProgress, StateResult>> GetNextJobAsync(TResult result)
        {
            return Task.FromResult<IStateJobBuilder<StateProgress, StateResult>>(null);
        }

        /// <summary>
        /// The result carries the last status the job reported.
        /// </summary>
        protected GameJobResult CreateJobResult(TResult result)
        {
            lock (_lock)
            {
                // The two flags come from the last progress. With no progress yet, both fall back
                // to false, except that the handler's own ignore flag still applies.
                return new GameJobResult(_jobId, _gameInfo, _updateMode, _updateRequestType, _lastGameServiceStatus, result,
                    _ignoreWorkingStatus || (_currentProgress?.IgnoreWorkingStatus ?? false), _currentProgress?.SetIsRunningProcess ?? false);
            }
        }

        private GameJobProgress CreateJobProgress(TProgress progress)
        {
            // GlobalVersion is cast to int, and a progress without UpdateProgressInfo is tagged
            // with version 0.
            return new GameJobProgress(_jobId, _gameInfo, _updateMode, _updateRequestType, (int)(progress.UpdateProgressInfo?.GlobalVersion ?? 0), progress);
        }
    }
}
