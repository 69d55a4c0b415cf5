/*
 * Runs a major self-update through the zone agent instead of the game job pipeline. StartAsync
 * defers while any game is playing, then asks the user. If the user agrees, it hands the
 * launcher's update info to the agent and maps the agent's callbacks onto self-update statuses.
 * SetStatus writes each status to the major update context and raises it through the base class.
 * On Finished it also begins shutting the launcher down.
 */
using System;
using System.Threading.Tasks;
using Formula.Agents.Models;
using ZalvoMex.Events;
using Formula.Core;
using Formula.Core.Handlers;
using Formula.Core.Types;
using Formula.Data;
using Formula.Data.GameServices;
using Formula.Data.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Presenters;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ZalvoMex.Services.SignIn;
using ZalvoMex.PolicyValidator;
using Formula.Data.Game;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Major update path, which deals with the zone agent, the scheduler, dialogs and the game
    /// checker.
    /// </summary>
    public class PurpleMajorUpdateService : PurpleUpdateServiceBase
    {
        #region Private Fields
        private readonly AppManager _appManager;
        private readonly IDialogMessageService _dialogMessageService;
        /// <summary>
        /// Holds the deferred-start subscriptions; each deferral adds one, and all of them are
        /// released in Dispose.
        /// </summary>
        private readonly CompositeDisposable _events;
        private readonly IGameChecker _gameChecker;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
        private readonly ISchedulingService _schedulingService;
        /// <summary>
        /// Set once disposed so the subscriptions in _events are released only once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// True only while the status is Updating; SetStatus keeps it in step.
        /// </summary>
        private bool _isUpdating;
        #endregion

        public PurpleMajorUpdateService(IPresenterServiceProvider presenterServiceProvider, IPurpleLauncherManager purpleLauncherManager, ISelfUpdateLogger selfUpdateLogger,
            ISystemPushMessageService systemPushMessageService, ISelfUpdateTaskHandler selfUpdateTaskHandler, SelfUpdateContext selfUpdateContext,
            AppManager appManager, IDialogMessageService dialogMessageService, IGameChecker gameChecker, IPurpleZoneAgentService purpleZoneAgentService,
            ISchedulingService schedulingService)
            : base(presenterServiceProvider, purpleLauncherManager, selfUpdateLogger, systemPushMessageService, selfUpdateTaskHandler, selfUpdateContext,
                   PresenterType.PurpleMajor, SelfUpdateType.Major)
        {
            _appManager = appManager;
            _dialogMessageService = dialogMessageService;
            _gameChecker = gameChecker;
            _purpleZoneAgentService = purpleZoneAgentService;
            _schedulingService = schedulingService;
            _events = new CompositeDisposable();
        }

        /// <summary>
        /// While a game is played the update waits for the next self-update timer; then the user is
        /// asked, and the agent updates the launcher's folder, its progress in the major update
        /// context. A finished update quits the launcher, so that the new version starts next.
        /// </summary>
        public override async Task StartAsync()
        {
            if (_isUpdating)
            {
                return;
            }

            // Because of ConfigureAwait(false), the method may continue on a pool thread from
            // here, so the dialog call, callbacks and status changes below can run off the UI
            // thread.
            if (await _gameChecker.CheckAnyPlayingAsync().ConfigureAwait(false))
            {
                // Take(1) makes the deferral one-shot: at the next self-update timer StartAsync
                // runs again and repeats the playing check, possibly deferring once more.
                _events.Add(Observable.FromEventPattern(h => _schedulingService.OccurredSelfUpdateTimer += h, h => _schedulingService.OccurredSelfUpdateTimer -= h)
                                      .Take(1)
                                      .SelectMany(_ => Observable.FromAsync(StartAsync))
                                      .Subscribe());
                return;
            }

            // Only an explicit true goes on; false or null ends the attempt without any status
            // change.
            if (await _dialogMessageService.ShowDialogMessageAsync("A new version of the launcher is ready. Update now?", "Update", "Later").ConfigureAwait(false) != true)
            {
                return;
            }

            // Set before the agent call, so from here on a second StartAsync returns at the top.
            _isUpdating = true;
            var majorUpdateContext = SelfUpdateContext.PurpleMajorUpdateContext;
            SetStatus(SelfUpdateStatus.Updating);
            var updateInfo = GameInfo.UpdateInfo;
            // The callbacks come from the agent. Progress writes a percentage into the major
            // context, with 0 when the total is 0 (example: 50 of 200 bytes gives 25.0). Finished,
            // Stopped and Error map to the statuses Finished, Canceled and Error.
            var result = await _purpleZoneAgentService.StartUpdateAsync(new UpdateStartRequestParameter
            {
                CompanyId = (int)updateInfo.CompanyId, Address = updateInfo.Address, GameId = updateInfo.GameId, TargetDirectory = updateInfo.TargetDirectory, Tag = GameInfo.GameId,
                Progress = (updatedBytes, totalBytes) => majorUpdateContext.Progress = totalBytes == 0 ? 0 : updatedBytes * 100.0 / totalBytes,
                Finished = () => SetStatus(SelfUpdateStatus.Finished),
                Stopped = () => SetStatus(SelfUpdateStatus.Canceled),
                Error = (code, message) =>
                {
                    SelfUpdateLogger.WriteLog($"the agent's update failed: {code} {message}");
                    SetStatus(SelfUpdateStatus.Error);
                },
            }).ConfigureAwait(false);
            // A start that the agent refuses ends as Error here, even though no Error callback
            // came.
            if (!result.IsSuccess)
            {
                SetStatus(SelfUpdateStatus.Error);
            }
        }

        public override async Task StopAsync()
        {
            if (_isUpdating)
            {
                // Stops through the agent for the same target folder; nothing is sent while no
                // update runs.
                await _purpleZoneAgentService.StopUpdateAsync(new UpdateRequestParameter { TargetDirectory = GameInfo.UpdateInfo.TargetDirectory }).ConfigureAwait(false);
            }
        }

        public override void Dispose()
        {
            // Repeated Dispose calls do nothing.
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _events.Dispose();
            base.Dispose();
        }

        private void SetStatus(SelfUpdateStatus status)
        {
            // Any status other than Updating clears the flag, which lets a later StartAsync run
            // again.
            _isUpdating = status == SelfUpdateStatus.Updating;
            SelfUpdateContext.PurpleMajorUpdateContext.SelfUpdateStatus = status;
            // Goes through the base class, which on Finished also sets the launcher and sends the
            // completion notice before the shutdown below begins.
            OnCurrentStatusChanged(new SelfUpdateEventArgs(SelfUpdateType.Major, status, false));
            if (status == SelfUpdateStatus.Finished)
            {
                // The shutdown task is discarded, so SetStatus returns before the shutdown ends.
                _ = _appManager.ShutdownAsync();
            }
        }
    }
}
