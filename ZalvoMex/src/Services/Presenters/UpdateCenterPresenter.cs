/*
 * Feeds a game job's progress into the update center item of its build. OnStart resets the item's
 * counters and starts a one-second timer. OnUpdate hands progress to the item, throttled, and
 * keeps the last accepted info. Each tick of the timer reads that info in CheckPerformance and
 * turns it into speed, peak, total and time left. OnPaused and OnCompleted stop the timer, and a
 * failed run leaves an error handler that OnPending or OnPrepare clears. The item is looked up
 * anew on each use, and every step does nothing while the build has none.
 */
using Formula.Updaters.Data;
using log4net.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.UpdateCenter;
using Splat;
using System;
using System.Reactive;
using System.Threading;
using System.Timers;
using System.Windows;

namespace ZalvoMex.Services.Presenters
{
    public class UpdateCenterPresenter : ProgressContextPresenterBase
    {
        #region Const fileds
        /// <summary>
        /// Minimum gap between two progress infos handed to the item; at 200 ms, at most five a
        /// second get through.
        /// </summary>
        private const int ProgressUpdateIntervalMilliseconds = 200;
        /// <summary>
        /// Each tick counts as one second, so the bytes gained between ticks are passed on as bytes
        /// per second.
        /// </summary>
        private const int PerformanceCheckIntervalSeconds = 1;
        #endregion Const

        #region Private Fields
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;
        private readonly UpdateErrorHandlerFactory _updateErrorHandlerFactory;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly IDownloadSpeedDisplayCalculator _downloadSpeedDisplayCalculator;

        /// <summary>
        /// Created by OnStart, disposed and nulled by StopPerformanceCheck; null while no job is
        /// measured.
        /// </summary>
        private System.Timers.Timer _performanceCheckTimer = null;

        /// <summary>
        /// Written by OnUpdate and read by the timer's ticks, which run on thread-pool threads
        /// because the timer has no synchronizing object.
        /// </summary>
        private UpdateProgressInfo _lastProgressInfo = null;

        /// <summary>
        /// MaxValue means nothing accepted since the last start, so the first update of a run
        /// always passes the throttle.
        /// </summary>
        private DateTime _updateTime = DateTime.MaxValue;
        private UpdateCenterMenuItem _updateCenterMenuItem;
        #endregion Private Fields

        public UpdateCenterPresenter(IUpdateCenterContextSupplier updateCenterContextSupplier, UpdateErrorHandlerFactory updateErrorHandlerFactory,
            INavigationViewContext navigationViewContext, IDownloadSpeedDisplayCalculator downloadSpeedDisplayCalculator)
        {
            _updateCenterContextSupplier = updateCenterContextSupplier;
            _updateErrorHandlerFactory = updateErrorHandlerFactory;
            _navigationViewContext = navigationViewContext;
            _downloadSpeedDisplayCalculator = downloadSpeedDisplayCalculator;
        }

        /// <summary>
        /// The build's item in the update center; null while the build is not in it.
        /// </summary>
        private IUpdateCenterContext Context => _updateCenterContextSupplier.GetUpdateContext(BuildId);

        /// <summary>
        /// A job that waits or prepares again clears the item's last error.
        /// </summary>
        public override void OnPending() => OnPrepare();

        /// <summary>
        /// Drops the error handler left by a failed run (see OnCompleted).
        /// </summary>
        public override void OnPrepare()
        {
            if (Context is IUpdateCenterContext context)
            {
                context.LastErrorHandler = null;
            }
        }

        /// <summary>
        /// A started job measures its download anew, once a second, until it pauses or ends.
        /// </summary>
        public override void OnStart(GameJobProgress gameJobProgress)
        {
            // Without this, a second start with no pause or end between would leave the old timer
            // ticking beside the new one.
            StopPerformanceCheck();
            _downloadSpeedDisplayCalculator.Reset();
            _lastProgressInfo = null;
            _updateTime = DateTime.MaxValue;
            if (Context is IUpdateCenterContext context)
            {
                context.UpdateMode = gameJobProgress.UpdateMode;
                // TotalDownloadDeltaBytes must restart at zero because CheckPerformance subtracts
                // it from the job's updated bytes.
                context.TotalDownloadDeltaBytes = context.DeltaCaptureCount = context.DownloadDeltaBytes = context.PeakDownloadDeltaBytes = 0;
                context.RemainingTime = TimeSpan.Zero;
            }

            _performanceCheckTimer = new System.Timers.Timer(TimeSpan.FromSeconds(PerformanceCheckIntervalSeconds).TotalMilliseconds);
            // AutoReset defaults to true, so this repeats every second until the timer is
            // disposed.
            _performanceCheckTimer.Elapsed += (sender, e) => CheckPerformance();
            _performanceCheckTimer.Start();
        }

        /// <summary>
        /// The item takes the job's progress at most every ProgressUpdateIntervalMilliseconds.
        /// </summary>
        public override void OnUpdate(GameJobProgress gameJobProgress)
        {
            var info = gameJobProgress.InnerProgress.UpdateProgressInfo;
            var now = DateTime.UtcNow;
            // Example: infos at 0, 150 and 210 ms; the first and third pass, the second is dropped
            // and not kept for the timer either.
            if (info == null || (_updateTime != DateTime.MaxValue && now - _updateTime < TimeSpan.FromMilliseconds(ProgressUpdateIntervalMilliseconds)))
            {
                return;
            }

            _updateTime = now;
            _lastProgressInfo = info;
            if (Context is IUpdateCenterContext context)
            {
                context.ProgressInfo = info;
            }
        }

        public override void OnPaused(GameJobProgress gameJobProgress)
        {
            StopPerformanceCheck();
            if (Context is IUpdateCenterContext context)
            {
                // A pause that carries no info keeps the last one shown.
                context.ProgressInfo = gameJobProgress.InnerProgress.UpdateProgressInfo ?? context.ProgressInfo;
                // Speed reads zero while paused; peak and total keep their values.
                context.DownloadDeltaBytes = 0;
            }
        }

        public override void OnStateChanged(GameJobState gameJobState)
        {
            if (Context is IUpdateCenterContext context)
            {
                context.ServiceStatus = gameJobState.GameServiceStatus;
            }
        }

        /// <summary>
        /// A job that failed leaves its error handler on the item. The update center's jobs run for
        /// no user, and the result carries no updater error code.
        /// </summary>
        public override void OnCompleted(GameJobResult gameJobResult)
        {
            StopPerformanceCheck();
            // Successful and cancelled runs leave no handler, so only failures show an error.
            if (Context is IUpdateCenterContext context && !gameJobResult.GameStateResult.IsSuccess && !gameJobResult.GameStateResult.IsCanceled)
            {
                context.LastErrorHandler = _updateErrorHandlerFactory.Create(null, gameJobResult.GameInfo.GameId, gameJobResult.UpdateMode, UpdateError.None);
            }
        }

        /// <summary>
        /// The bytes downloaded since the last check are the second's delta: the item shows them
        /// averaged, keeps their peak and total, and the time left at that speed.
        /// </summary>
        private void CheckPerformance()
        {
            // Read once into a local so an OnUpdate on another thread cannot swap it
            // mid-calculation.
            var info = _lastProgressInfo;
            if (info == null || !(Context is IUpdateCenterContext context))
            {
                return;
            }

            // Example: total 5,000,000 and updated 7,500,000 give delta 2,500,000 and a new total
            // of 7,500,000; Max keeps the delta at 0 if updated bytes fall below the total.
            var delta = Math.Max(0, info.UpdatedBytes - context.TotalDownloadDeltaBytes);
            context.TotalDownloadDeltaBytes += delta;
            context.DeltaCaptureCount++;
            context.DownloadDeltaBytes = _downloadSpeedDisplayCalculator.GetDisplayBytesPerSecond(delta);
            context.PeakDownloadDeltaBytes = Math.Max(context.PeakDownloadDeltaBytes, context.DownloadDeltaBytes);
            // Example: 40,000,000 bytes left at 2,000,000 a second gives 20 seconds; zero speed
            // gives zero instead of dividing by zero.
            context.RemainingTime = context.DownloadDeltaBytes > 0 ? TimeSpan.FromSeconds((info.TotalBytes - info.UpdatedBytes) / context.DownloadDeltaBytes) : TimeSpan.Zero;
        }

        private void StopPerformanceCheck()
        {
            // Does nothing when no timer exists.
            _performanceCheckTimer?.Dispose();
            _performanceCheckTimer = null;
        }
    }
}
