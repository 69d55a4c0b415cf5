/*
 * Performs one self-update run at a time. StartAsync compares the local and server versions and,
 * when the launcher is behind, starts UpdateAsync in the background. UpdateAsync checks the
 * installed files' hashes and, when they hold, copies them into the new version's folder. It then
 * drives the updater into that folder and waits for the updater's last event, which OnUpdaterEvent
 * delivers through a completion source. Each phase is timed and announced through StatusChanged,
 * progress goes out through ProgressChanged without repeats, and StopAsync cancels and waits until
 * the run has ended.
 */
using Formula.Core.Types;
using Formula.Services.Log.Handlers;
using Formula.Updaters.Data;
using ZalvoMex.Events;
using ZalvoMex.Exceptions;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Properties;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Notifications;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using Formula.Updaters.Events;
using System.Windows;
using Formula.Services.Log.Models;
using Formula.Core;
using Formula.Services.Log.Models.Logis;
using ZalvoMex.Services.UpdateSystem;
using static System.Net.WebRequestMethods;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Purple의 자체 업데이트 이벤트를 처리하는 Handler를 나타냅니다.
    /// </summary>
    public sealed class SelfUpdateTaskHandler : IDisposable, ISelfUpdateTaskHandler
    {
        #region Private Field
        /// <summary>
        /// Runs one self-update: copy, check and update, timing each phase and reporting progress
        /// and status.
        /// </summary>
        private readonly IDisposable _events;
        private readonly SelfUpdateCopier _selfUpdateCopier;
        private readonly ISelfUpdateLogger _selfUpdateLogger;
        /// <summary>
        /// Its UpdaterEvent stays subscribed for the handler's whole life; each run starts and
        /// closes its own updater.
        /// </summary>
        private readonly SelfUpdateProcessor _selfUpdateProcessor;
        /// <summary>
        /// Measures the phases; the elapsed fields hold each phase's time.
        /// </summary>
        private readonly Stopwatch _stopwatch;
        private readonly IUpdateInfoChecker _updateInfoChecker;
        private TimeSpan _checkFilesElapsed;
        private TimeSpan _copyFilesElapsed;
        /// <summary>
        /// Cancelled by StopAsync.
        /// </summary>
        private CancellationTokenSource _cts;
        private SelfUpdateStatus _currentUpdateStatus;
        /// <summary>
        /// Both versions are kept as text for the run summary, and _targetVersion also names the
        /// new folder.
        /// </summary>
        private string _currentVersion;
        private bool _isLatest;
        /// <summary>
        /// Last reported progress and its status, kept so repeats are not reported again.
        /// </summary>
        private double _lastProgress;
        private SelfUpdateStatus _lastProgressStatus;
        private Formula.Data.Game.GameInfo _launcherGameInfo;
        /// <summary>
        /// Set by the update service's constructor and carried in every status event.
        /// </summary>
        private SelfUpdateType _selfUpdateType;
        private string _targetVersion;
        private TimeSpan _updateElapsed;
        /// <summary>
        /// When true, the copy phase is used.
        /// </summary>
        private bool _useCopyFiles;
        private EventHandler<SelfUpdateProgressEventArgs> _progressChanged;
        private EventHandler<SelfUpdateEventArgs> _statusChanged;
        /// <summary>
        /// Ends with the updater's last event of the run in progress.
        /// </summary>
        private TaskCompletionSource<UpdaterEventArgs> _updaterCompletion;
        #endregion

        public SelfUpdateTaskHandler(SelfUpdateCopier selfUpdateCopier, ISelfUpdateLogger selfUpdateLogger, SelfUpdateProcessor selfUpdateProcessor, IUpdateInfoChecker updateInfoChecker)
        {
            _selfUpdateCopier = selfUpdateCopier;
            _selfUpdateLogger = selfUpdateLogger;
            _selfUpdateProcessor = selfUpdateProcessor;
            _updateInfoChecker = updateInfoChecker;
            _stopwatch = new Stopwatch();
            // Created once here and disposed in Dispose.
            _events = Observable.FromEventPattern<UpdaterEventArgs>(h => _selfUpdateProcessor.UpdaterEvent += h, h => _selfUpdateProcessor.UpdaterEvent -= h)
                                .Subscribe(x => OnUpdaterEvent(x.EventArgs));
        }

        public event EventHandler<SelfUpdateProgressEventArgs> ProgressChanged
        {
            add => _progressChanged += value;
            remove => _progressChanged -= value;
        }

        public event EventHandler<SelfUpdateEventArgs> StatusChanged
        {
            add => _statusChanged += value;
            remove => _statusChanged -= value;
        }

        public bool IsUpdating { get; private set; }

        public void SetSelfUpdateType(SelfUpdateType selfUpdateType)
        {
            _selfUpdateType = selfUpdateType;
        }

        /// <summary>
        /// Compares the installed launcher with the server; when it is behind, the update runs on in
        /// the background into the new version's folder beside the installed one: the installed files
        /// are copied there if their hashes hold, then the updater brings what changed.
        /// </summary>
        public async Task<bool> StartAsync(Formula.Data.Game.GameInfo gameInfo)
        {
            // IsUpdating is set only once the launcher is known to be behind, so a second call
            // during the version check is not refused here.
            if (IsUpdating)
            {
                return false;
            }

            _launcherGameInfo = gameInfo;
            SetStatus(SelfUpdateStatus.CheckVersion);
            var localVersion = await _updateInfoChecker.GetLocalGlobalVersionAsync(gameInfo.UpdateInfo).ConfigureAwait(false);
            var latestVersion = await _updateInfoChecker.GetLatestGlobalVersionAsync(gameInfo.UpdateInfo, true).ConfigureAwait(false);
            _currentVersion = localVersion.ToString();
            _targetVersion = latestVersion.ToString();
            // A failed fetch of the server version ends as Error without touching any folder.
            if (latestVersion == UpdateInfoChecker.ConnectionFailed)
            {
                SetStatus(SelfUpdateStatus.Error);
                return false;
            }

            // Equal versions count as latest and end as Skip.
            _isLatest = latestVersion <= localVersion;
            if (_isLatest)
            {
                _selfUpdateLogger.WriteUpdateLog($"{gameInfo.GameId} is at the latest version {_currentVersion}");
                SetStatus(SelfUpdateStatus.Skip);
                return false;
            }

            IsUpdating = true;
            _cts = new CancellationTokenSource();
            // Not awaited: StartAsync returns true while the run goes on. Example: C:\L\1.2\
            // becomes C:\L\1.2, and its parent C:\L joined with 1.3 gives C:\L\1.3. TrimEnd is
            // needed because GetDirectoryName of a path ending in a separator returns that same
            // folder, which would put the new folder inside the installed one.
            _ = UpdateAsync(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(gameInfo.UpdateInfo.TargetDirectory).TrimEnd(Path.DirectorySeparatorChar)), _targetVersion));
            return true;
        }

        public async Task StopAsync()
        {
            _cts?.Cancel();
            // Polls every 50 ms until UpdateAsync's finally clears IsUpdating; with no run in
            // progress it returns at once.
            while (IsUpdating)
            {
                await Task.Delay(50).ConfigureAwait(false);
            }
        }

        public void Dispose()
        {
            _events.Dispose();
            _cts?.Cancel();
            _selfUpdateProcessor.Close();
        }

        private async Task UpdateAsync(string targetDirectory)
        {
            // Error is the default, so an updater that does not start, or an exception, ends the
            // run as Error.
            var status = SelfUpdateStatus.Error;
            try
            {
                SetStatus(SelfUpdateStatus.CheckFiles);
                _stopwatch.Restart();
                // The copy is used only when the installed files' hashes are valid; otherwise the
                // updater fills the folder without it.
                _useCopyFiles = await _updateInfoChecker.ValidFilesHashAsync(_launcherGameInfo.UpdateInfo).ConfigureAwait(false);
                _checkFilesElapsed = _stopwatch.Elapsed;
                if (_useCopyFiles)
                {
                    SetStatus(SelfUpdateStatus.CopyFiles);
                    _stopwatch.Restart();
                    // A copy of zero total bytes reports 100 percent; for example, 30 of 120 bytes
                    // reports 25. False means the copy was cancelled or another copy was busy, and
                    // the run then ends as Canceled.
                    var copied = await _selfUpdateCopier.CopyAsync(_launcherGameInfo, targetDirectory,
                        (copiedSize, totalSize) => ReportProgress(SelfUpdateStatus.CopyFiles, totalSize == 0 ? 100 : copiedSize * 100.0 / totalSize), _cts.Token).ConfigureAwait(false);
                    _copyFilesElapsed = _stopwatch.Elapsed;
                    if (!copied)
                    {
                        status = SelfUpdateStatus.Canceled;
                        return;
                    }
                }

                SetStatus(SelfUpdateStatus.Updating);
                _stopwatch.Restart();
                // Created before Start so that a last event raised during Start is still caught.
                // RunContinuationsAsynchronously keeps the code after the await from running
                // inline on the updater's event thread.
                _updaterCompletion = new TaskCompletionSource<UpdaterEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
                if (!_selfUpdateProcessor.Start(_launcherGameInfo, targetDirectory))
                {
                    return;
                }

                UpdaterEventArgs end;
                // Cancelling now stops the updater. A token that is already cancelled runs the
                // callback at once, so a stop requested during the earlier phases still takes
                // effect.
                using (_cts.Token.Register(() => _selfUpdateProcessor.Stop()))
                {
                    end = await _updaterCompletion.Task.ConfigureAwait(false);
                }

                _updateElapsed = _stopwatch.Elapsed;
                // Finished maps to Finished, Stopped to Canceled, and any other end to Error.
                status = end.Type == UpdaterEventType.Finished ? SelfUpdateStatus.Finished
                    : end.Type == UpdaterEventType.Stopped ? SelfUpdateStatus.Canceled
                    : SelfUpdateStatus.Error;
                if (status == SelfUpdateStatus.Error)
                {
                    _selfUpdateLogger.WriteUpdateLog($"the update failed: {end.Error} {end.Message}");
                }
            }
            catch (Exception e)
            {
                _selfUpdateLogger.WriteAllErrorLog(e, "the self-update failed");
            }
            finally
            {
                // Runs on every path: the updater is closed, the summary logged, IsUpdating
                // cleared and only then the final status raised, so listeners see the run as over.
                _selfUpdateProcessor.Close();
                _selfUpdateLogger.WriteUpdateLog($"{_currentVersion} -> {_targetVersion}: {status}; check {_checkFilesElapsed}, copy {_copyFilesElapsed}, update {_updateElapsed}");
                IsUpdating = false;
                SetStatus(status);
            }
        }

        private void OnUpdaterEvent(UpdaterEventArgs e)
        {
            switch (e.Type)
            {
                case UpdaterEventType.Progress:
                    var totalBytes = e.ProgressInfo?.TotalBytes ?? 0;
                    // Unlike the copy phase, a zero or missing total here reports 0 percent.
                    ReportProgress(SelfUpdateStatus.Updating, totalBytes == 0 ? 0 : e.ProgressInfo.UpdatedBytes * 100.0 / totalBytes);
                    break;
                case UpdaterEventType.Finished:
                case UpdaterEventType.Stopped:
                case UpdaterEventType.Error:
                    // The first terminal event completes the wait and TrySetResult ignores later
                    // ones; before the first run the source is null.
                    _updaterCompletion?.TrySetResult(e);
                    break;
            }
        }

        private void ReportProgress(SelfUpdateStatus status, double progress)
        {
            // Only exact repeats of both status and value are dropped; a status change with the
            // same value is still reported.
            if (status == _lastProgressStatus && progress == _lastProgress)
            {
                return;
            }

            _lastProgressStatus = status;
            _lastProgress = progress;
            _progressChanged?.Invoke(this, new SelfUpdateProgressEventArgs(status, progress, false, false));
        }

        private void SetStatus(SelfUpdateStatus status)
        {
            _currentUpdateStatus = status;
            _statusChanged?.Invoke(this, new SelfUpdateEventArgs(_selfUpdateType, status, false));
        }
    }
}
