/*
 * Drives an updater job and turns its event stream into progress reports and a single result.
 * ProcessGameAsync creates the updater, subscribes, reports Preparing, lets the subclass start it,
 * and then awaits a completion source that the event handlers set. Updater events are queued and
 * drained by one worker at a time, so HandleEvent sees them in arrival order, with OnUpdaterEvent
 * first for each. Progress is throttled, and pause and resume repeat the last progress. The first
 * Error or the Finished event decides the result, which carries the byte counts and mode gathered
 * on the way.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Updaters;
using Formula.Updaters.Data;
using Formula.Updaters.Events;
using ZalvoMex.Events;
using ZalvoMex.Exceptions;
using ZalvoMex.Helpers;
using ZalvoMex.Managers;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace ZalvoMex.Services.GameJobs
{
    public abstract class GameUpdaterBase : GameProcessorBase<GameUpdateContext, GameStateProgress, GameStateResult>
    {
        /// <summary>
        /// Minimum gap between two progress reports below 100 percent. Download and file-check
        /// progress share it, since both use _lastEventTime.
        /// </summary>
        private const int ProgressEventIntervalMilliseconds = 200;
        
        private readonly IUpdaterManager _updaterManager;
        
        /// <summary>
        /// Filled from the updater's event callback and emptied by DrainEvents.
        /// </summary>
        private readonly ConcurrentQueue<UpdaterEventArgs> _eventQueue = new ConcurrentQueue<UpdaterEventArgs>();
        /// <summary>
        /// Guards the first-error flag so two errors arriving together produce a single error
        /// result.
        /// </summary>
        private readonly object _errorCompletionLock = new object();
        
        private IUpdater _updater;
        private bool _isGamGuardSupported;
        /// <summary>
        /// True only between a successful start and the end of the await. CancelAsync and
        /// PauseAsync do nothing with the updater while it is false.
        /// </summary>
        private bool _isStarted;
        
        private Stopwatch _stopwatch;
        
        private TinyUpdateMode _tinyUpdateMode;
        private ulong _totalUploadSize;
        /// <summary>
        /// Set from DownloadByte events; it becomes the result's TotalDownloadSize.
        /// </summary>
        private ulong _currentDownloadSize;
        /// <summary>
        /// Set from UpdateInfo events; it becomes the result's TotalSize.
        /// </summary>
        private ulong _totalDownloadSize;

        private GameUpdateContext _lastGameUpdateContext;

        /// <summary>
        /// Last reported download percentage. It, and the file-check one below, start at -1 so the
        /// first value of either kind, even 0, is reported.
        /// </summary>
        private int _lastProgressDegree;
        private int _lastProcessDegree;
        /// <summary>
        /// Kept so Paused and a resume can repeat the last progress with only the status changed.
        /// </summary>
        private GameStateProgress _lastProgress;
        /// <summary>
        /// Shared by both progress kinds; MinValue lets the very first report through.
        /// </summary>
        private DateTime _lastEventTime = DateTime.MinValue;
        
        /// <summary>
        /// 0 when no drain task is scheduled and 1 while one is; it changes only through
        /// Interlocked.
        /// </summary>
        private int _eventDrainScheduled;
        private bool _errorCompletionRaised;
        
        /// <summary>
        /// The updater's last job state: 0 completed, 1 failed, 2 stopped.
        /// </summary>
        private uint _jobState;
        /// <summary>
        /// Created anew for each job with asynchronous continuations, so setting it from the drain
        /// task does not run the awaiting code inline.
        /// </summary>
        private TaskCompletionSource<GameStateResult> _completion;

        protected GameUpdaterBase(IUpdaterManager updaterManager, ILogHandler logHandler)
            : base(logHandler)
        {
            _updaterManager = updaterManager;
        }

        protected abstract ErrorMapperBase ErrorMapper { get; }

        /// <summary>
        /// The status the game is in while the job runs.
        /// </summary>
        protected abstract GameServiceStatus WorkingStatus { get; }

        /// <summary>
        /// Starts the updater's job; false when it did not start.
        /// </summary>
        protected abstract bool StartUpdater(IUpdater updater, GameUpdateContext context);

        /// <summary>
        /// Sees each updater event, in order, before the base does.
        /// </summary>
        protected virtual void OnUpdaterEvent(UpdaterEventArgs e)
        {
        }

        protected override async Task<GameStateResult> ProcessGameAsync(GameUpdateContext context, CancellationToken cancellationToken)
        {
            _lastGameUpdateContext = context;
            _stopwatch = Stopwatch.StartNew();
            // Reset per job so an earlier job's error flag or percentages do not suppress this
            // job's reports.
            _errorCompletionRaised = false;
            _lastProgressDegree = _lastProcessDegree = -1;
            _completion = new TaskCompletionSource<GameStateResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The using disposes the updater when the method returns, a failed start included.
            using (_updater = _updaterManager.CreateUpdater(context.GameInfo.UpdateInfo))
            {
                // Subscribed before the start so no early event is missed.
                _updater.UpdaterEvent += OnUpdaterEventReceived;
                _lastProgress = new GameStateProgress(GameProgressStatus.Preparing, WorkingStatus, UpdateProgressType.Default);
                ReportProgress(_lastProgress);
                // On false the result is a failure with its own message and no event is awaited.
                if (!StartUpdater(_updater, context))
                {
                    return CreateResult(false, "The updater did not start.");
                }

                _isStarted = true;
                try
                {
                    // Cancelling the token asks the updater to stop. The await still ends only
                    // when an Error or Finished event sets the completion.
                    using (cancellationToken.Register(() => _updater.Stop()))
                    {
                        return await _completion.Task.ConfigureAwait(false);
                    }
                }
                finally
                {
                    _isStarted = false;
                }
            }
        }

        /// <summary>
        /// Stops the running job and waits for the updater to say so.
        /// </summary>
        public override async Task CancelAsync()
        {
            // When no job runs, only the base cancel runs.
            if (_isStarted)
            {
                // Either Stopped or Finished counts as done; the invoker waits for one of them
                // only up to its own timeout.
                using (var invoker = new UpdaterActionInvoker(_updater, updater => Task.FromResult(updater.Stop()), UpdaterEventType.Stopped, UpdaterEventType.Finished))
                {
                    await invoker.InvokeAsync().ConfigureAwait(false);
                }
            }

            await base.CancelAsync().ConfigureAwait(false);
        }

        public override async Task<bool> PauseAsync()
        {
            if (!_isStarted)
            {
                return false;
            }

            // Waits for the Paused event. HandleEvent reports the paused progress when that event
            // is drained.
            using (var invoker = new UpdaterActionInvoker(_updater, updater => Task.FromResult(updater.Pause()), UpdaterEventType.Paused))
            {
                return await invoker.InvokeAsync().ConfigureAwait(false);
            }
        }

        public override Task<bool> ResumeAsync()
        {
            // No event is awaited on resume; a true return is reported at once.
            if (!_isStarted || !_updater.Resume())
            {
                return Task.FromResult(false);
            }

            // Built from the last progress, keeping its type, info and download percentage with
            // the status set back to Update.
            ReportProgress(new GameStateProgress(GameProgressStatus.Update, WorkingStatus, _lastProgress.UpdateProgressType, _lastProgress.UpdateProgressInfo, _lastProgress.Download));
            return Task.FromResult(true);
        }

        private void OnUpdaterEventReceived(object sender, UpdaterEventArgs e)
        {
            // Enqueued first so a drain already running can still pick this event up.
            _eventQueue.Enqueue(e);
            // Only the caller that moves the flag from 0 to 1 schedules a drain; any other caller
            // relies on that drain.
            if (Interlocked.CompareExchange(ref _eventDrainScheduled, 1, 0) == 0)
            {
                Task.Run(DrainEvents);
            }
        }

        /// <summary>
        /// Handles the queued events in order; an event queued while the flag was being cleared is
        /// drained by this run or by the one its arrival scheduled.
        /// </summary>
        private void DrainEvents()
        {
            do
            {
                while (_eventQueue.TryDequeue(out var e))
                {
                    HandleEvent(e);
                }

                // The flag is cleared before the emptiness check so a concurrent arrival can
                // schedule its own drain. If nobody did, the loop condition takes the work back.
                Interlocked.Exchange(ref _eventDrainScheduled, 0);
            }
            while (!_eventQueue.IsEmpty && Interlocked.CompareExchange(ref _eventDrainScheduled, 1, 0) == 0);
        }

        private void HandleEvent(UpdaterEventArgs e)
        {
            // The subclass sees the event before the base's own handling, so its logging for
            // Finished or Error happens before the result is set.
            OnUpdaterEvent(e);
            var info = e.ProgressInfo;
            switch (e.Type)
            {
                case UpdaterEventType.UpdateMode:
                    _tinyUpdateMode = info.Mode;
                    break;
                case UpdaterEventType.UpdateInfo:
                    _totalDownloadSize = info.TotalBytes;
                    break;
                case UpdaterEventType.DownloadByte:
                    _currentDownloadSize = info.DownloadedBytes;
                    break;
                case UpdaterEventType.Progress:
                    // For example, Degree(250, 1000) is 25. It is not reported if it equals the
                    // last download degree or if less than 200 ms have passed.
                    ReportDegree(UpdateProgressType.Download, info, Degree(info.UpdatedBytes, info.TotalBytes), ref _lastProgressDegree);
                    break;
                case UpdaterEventType.FileCheckProgress:
                    ReportDegree(UpdateProgressType.Default, info, Degree(info.CheckedFileCount, info.CheckFileTotal), ref _lastProcessDegree);
                    break;
                case UpdaterEventType.Paused:
                    ReportProgress(new GameStateProgress(GameProgressStatus.Pause, WorkingStatus, _lastProgress.UpdateProgressType, _lastProgress.UpdateProgressInfo, _lastProgress.Download));
                    break;
                case UpdaterEventType.JobState:
                    // Remembered until Finished; a later JobState event overwrites it.
                    _jobState = e.Code;
                    break;
                case UpdaterEventType.Error:
                    CompleteWithError(e);
                    break;
                case UpdaterEventType.Finished:
                    // Job state 0 gives success, 2 gives a canceled result and any other value a
                    // plain failure. A Finished after an Error changes nothing, because
                    // TrySetResult keeps the first result.
                    _completion.TrySetResult(CreateResult(_jobState == 0, null, _jobState == 2));
                    break;
            }
        }

        private void CompleteWithError(UpdaterEventArgs e)
        {
            lock (_errorCompletionLock)
            {
                if (_errorCompletionRaised)
                {
                    return;
                }

                _errorCompletionRaised = true;
            }

            // The message joins the mapped text for the code and the updater's own message, with a
            // colon between them.
            _completion.TrySetResult(CreateResult(false, $"{ErrorMapper.GetErrorMessage((int)e.Code)}: {e.Message}"));
        }

        /// <summary>
        /// Reports a step of progress once; a step below 100 waits out the interval since the last report.
        /// </summary>
        private void ReportDegree(UpdateProgressType updateProgressType, UpdateProgressInfo info, int degree, ref int lastDegree)
        {
            var now = DateTime.UtcNow;
            // For example, 99 coming 150 ms after the last report is dropped, while 100 at the
            // same moment is reported.
            if (degree == lastDegree || (degree < 100 && now - _lastEventTime < TimeSpan.FromMilliseconds(ProgressEventIntervalMilliseconds)))
            {
                return;
            }

            lastDegree = degree;
            _lastEventTime = now;
            _lastProgress = new GameStateProgress(GameProgressStatus.Update, WorkingStatus, updateProgressType, info, degree);
            ReportProgress(_lastProgress);
        }

        /// <summary>
        /// A zero total counts as complete and avoids division by zero. Otherwise the product is
        /// taken before dividing, so 1 of 3 gives 33.
        /// </summary>
        private static int Degree(ulong done, ulong total) => total == 0 ? 100 : (int)(done * 100 / total);

        /// <summary>
        /// Reads the event-fed fields at the moment it is called, so a result reflects the last
        /// UpdateMode, UpdateInfo and DownloadByte events handled before it.
        /// </summary>
        private GameStateResult CreateResult(bool isSuccess, string gameServiceError, bool isCanceled = false)
        {
            return new GameStateResult
            {
                IsSuccess = isSuccess,
                IsCanceled = isCanceled,
                GameServiceError = gameServiceError,
                TotalTime = _stopwatch.Elapsed,
                TotalUploadSize = _totalUploadSize,
                TotalDownloadSize = _currentDownloadSize,
                TotalSize = _totalDownloadSize,
                TinyUpdateMode = _tinyUpdateMode,
            };
        }
    }
}
