/*
 * Runs the launcher's self-update as a game job: it starts the context's self-update task handler,
 * turns its progress events into progress reports and waits for a final status to build the
 * result. The shared SelfUpdateContext's minor status follows every status the task reports.
 * ModuleService watches that status to disable module updates while the launcher checks or updates
 * itself. Both event handlers are attached before the task starts and removed when the job ends,
 * whether it returns or throws.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using ZalvoMex.Events;
using Formula.Infrastructure.LogD.Enums;
using Formula.Services.Log.Enums;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Drives the launcher's own update as a game job.
    /// </summary>
    public class PurpleUpdater : GameProcessorBase<PurpleUpdateContext, GameStateProgress, GameStateResult>
    {
        /// <summary>
        /// Shared context whose MinorSelfUpdateStatus is written from the status handler below.
        /// </summary>
        private readonly SelfUpdateContext _selfUpdateContext;

        /// <summary>
        /// Guards against starting a second self-update while one is running.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Last progress value reported, kept so unchanged values can be skipped.
        /// </summary>
        private double _lastProgress;
        private ISelfUpdateTaskHandler _selfUpdateTaskHandler;

        public PurpleUpdater(SelfUpdateContext selfUpdateContext, ILogHandler logHandler)
            : base(logHandler)
        {
            _selfUpdateContext = selfUpdateContext;
        }

        /// <summary>
        /// Runs the context's self-update task to its end, passing on its progress; the minor
        /// self-update status follows the task's.
        /// </summary>
        protected override async Task<GameStateResult> ProcessGameAsync(PurpleUpdateContext context, CancellationToken cancellationToken)
        {
            if (_isUpdating)
            {
                // A second call while one runs returns at once with this error text; the running
                // update is left alone.
                return new GameStateResult { GameServiceError = "A self-update is already running." };
            }

            _isUpdating = true;
            // -1 is below any percentage, so the first progress event, even one of 0, is reported.
            _lastProgress = -1;
            _selfUpdateTaskHandler = context.SelfUpdateTaskHandler;
            // RunContinuationsAsynchronously keeps the awaiting code from running inside the
            // status handler's call when the result is set.
            var completion = new TaskCompletionSource<GameStateResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            EventHandler<SelfUpdateProgressEventArgs> onProgress = (sender, e) =>
            {
                if (e.Progress != _lastProgress)
                {
                    _lastProgress = e.Progress;
                    // The value is cut to an int, so 42.7 shows as 42; events of 42.2 and then
                    // 42.7 both pass the check above and report 42 twice.
                    ReportProgress(new GameStateProgress(GameProgressStatus.Update, GameServiceStatus.Updating, UpdateProgressType.OnlyProgress, download: (int)e.Progress));
                }
            };
            EventHandler<SelfUpdateEventArgs> onStatus = (sender, e) =>
            {
                _selfUpdateContext.MinorSelfUpdateStatus = e.Status;
                // Finished and Skip count as success, Canceled as canceled and Error as neither;
                // any other status only updates the minor status. TrySetResult keeps the first
                // final status if more follow.
                if (e.Status == SelfUpdateStatus.Finished || e.Status == SelfUpdateStatus.Skip || e.Status == SelfUpdateStatus.Error || e.Status == SelfUpdateStatus.Canceled)
                {
                    completion.TrySetResult(new GameStateResult
                    {
                        IsSuccess = e.Status == SelfUpdateStatus.Finished || e.Status == SelfUpdateStatus.Skip,
                        IsCanceled = e.Status == SelfUpdateStatus.Canceled,
                    });
                }
            };
            // Attached before StartAsync, so no event raised while the task starts is missed.
            _selfUpdateTaskHandler.ProgressChanged += onProgress;
            _selfUpdateTaskHandler.StatusChanged += onStatus;
            try
            {
                // A task that does not start ends the job as a success without waiting for a
                // status.
                if (!await _selfUpdateTaskHandler.StartAsync(context.GameInfo).ConfigureAwait(false))
                {
                    return new GameStateResult { IsSuccess = true };
                }

                // Cancelling calls StopAsync without awaiting it; the job then ends when the task
                // reports a final status such as Canceled.
                using (cancellationToken.Register(() => _selfUpdateTaskHandler.StopAsync()))
                {
                    return await completion.Task.ConfigureAwait(false);
                }
            }
            finally
            {
                _selfUpdateTaskHandler.ProgressChanged -= onProgress;
                _selfUpdateTaskHandler.StatusChanged -= onStatus;
                // Cleared last, so a new self-update can start only after both handlers are
                // removed.
                _isUpdating = false;
            }
        }
    }
}
