/*
 * Shows one build's job progress in the progress context kept by the progress context manager.
 * PresenterServiceProvider calls OnPending, OnPrepare, OnStart, OnUpdate or OnPaused by progress
 * status, OnStateChanged for a service status change, and OnCompleted at the end. Updates and
 * pauses go through Show, which clamps the value, moves the bar only by ProgressInterval or more
 * and picks how the progress is displayed.
 */
using System;
using System.Globalization;
using ZalvoMex.Models;
using ZalvoMex.Services.GameJobs;
using Formula.Data.Game;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Sends progress to the progress context manager.
    /// </summary>
    public class GameProgressContextPresenter : ProgressContextPresenterBase
    {
        private readonly IProgressContextManager _progressContextManager;

        public GameProgressContextPresenter(IProgressContextManager progressContextManager)
        {
            _progressContextManager = progressContextManager;
        }

        /// <summary>
        /// Looked up on each access by the BuildId that Initialize sets, so Initialize must run
        /// before any On method.
        /// </summary>
        private IProgressContext ProgressContext => _progressContextManager.Get(BuildId).ProgressContext;

        public override void OnPending()
        {
            ProgressContext.ProgressDisplayType = ProgressDisplayType.None;
        }

        public override void OnPrepare()
        {
            ProgressContext.ProgressDisplayType = ProgressDisplayType.OnlyProgress;
            ProgressContext.Progress = MinProgress;
        }

        public override void OnStart(GameJobProgress gameJobProgress)
        {
            // A new job starts from MinProgress with the download marked not finished.
            ProgressContext.IsDownloadCompleted = false;
            ProgressContext.Progress = MinProgress;
        }

        public override void OnUpdate(GameJobProgress gameJobProgress) => Show(gameJobProgress.InnerProgress);

        public override void OnPaused(GameJobProgress gameJobProgress) => Show(gameJobProgress.InnerProgress);

        public override void OnStateChanged(GameJobState gameJobState)
        {
            // The status goes on the manager's entry for the build, not on the progress context.
            _progressContextManager.Get(BuildId).GameServiceStatus = gameJobState.GameServiceStatus;
        }

        /// <summary>
        /// A job that succeeded shows full progress.
        /// </summary>
        public override void OnCompleted(GameJobResult gameJobResult)
        {
            // A failed job leaves the progress where the last report put it.
            if (gameJobResult.GameStateResult.IsSuccess)
            {
                ProgressContext.Progress = MaxProgress;
                ProgressContext.IsDownloadCompleted = true;
            }
        }

        /// <summary>
        /// The progress moves by ProgressInterval at least; downloads show their sizes and file
        /// counts, package installs their count.
        /// </summary>
        private void Show(GameStateProgress progress)
        {
            var context = ProgressContext;
            // Download is clamped to the range, so a value below MinProgress shows as MinProgress.
            var value = Math.Max(MinProgress, Math.Min(MaxProgress, progress.Download));
            // Smaller moves are dropped; the comparison is with the last value shown, so several
            // small steps add up until they reach the interval.
            if (Math.Abs(value - context.Progress) >= ProgressInterval)
            {
                context.Progress = value;
            }

            var info = progress.UpdateProgressInfo;
            switch (progress.UpdateProgressType)
            {
                // A Download report without info falls through to the default and shows progress
                // only.
                case UpdateProgressType.Download when info != null:
                    context.ProgressDisplayType = ProgressDisplayType.DownloadCapacity;
                    // Mirrors the shown value, which may lag the reported one by less than
                    // ProgressInterval.
                    context.DownloadProgress = context.Progress;
                    // Bytes to mebibytes: 5242880 / 1048576 = 5; the invariant culture keeps "."
                    // as the decimal separator in every locale.
                    context.DownloadedSizeText = Math.Round(info.UpdatedBytes / 1048576d, DownloadedSizeDecimals).ToString(CultureInfo.InvariantCulture);
                    context.TotalDownloadSizeText = Math.Round(info.TotalBytes / 1048576d, DownloadedSizeDecimals).ToString(CultureInfo.InvariantCulture);
                    context.FileCount = info.CurrentCount;
                    context.TotalFileCount = info.TotalFileCount;
                    break;
                case UpdateProgressType.RequirementPackage:
                    context.ProgressDisplayType = ProgressDisplayType.RequirementPackageCount;
                    context.RequirementPackageCount = (int)info.CurrentCount;
                    context.TotalRequirementPackageCount = (int)info.TotalFileCount;
                    break;
                default:
                    context.ProgressDisplayType = ProgressDisplayType.OnlyProgress;
                    break;
            }
        }
    }
}
