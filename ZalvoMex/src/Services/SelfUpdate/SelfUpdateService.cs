/*
 * Runs the launcher's self-update. StartAsync first checks for a major update and, failing that,
 * for a minor one, starting the update service that fits. It then subscribes to the scheduler's
 * self-update timer so that later ticks check only for a minor update, and only while no game is
 * played and nothing updates. The running service's status changes are copied to every progress
 * context. StopAsync ends the schedule and stops the service, and Dispose releases both.
 */
using System.Threading.Tasks;
using Formula.Core.IoC;
using Formula.Services.Log.Handlers;
using ZalvoMex.Events;
using Formula.Core;
using Formula.Core.Handlers;
using Formula.Data.Game;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Reactive.Linq;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Self Update에 대한 서비스입니다.
    /// 최초에 확인이 필요한 <see cref="StartAsync"/>로 체크를 하여 Minor/Major 업데이트를 체크 합니다.
    /// 그 이후에는 Major/Minor 각각의 요청만 체크하여 업데이트를 합니다.
    /// </summary>
    public sealed class SelfUpdateService : SelfUpdateServiceBase, IDisposable, ISelfUpdateService
	{
        #region Private Fields
        private readonly ISchedulingService _schedulingService;
        private readonly IProgressContextManager _progressContextManager;
        private readonly IGamePlayMonitor _gamePlayMonitor;
        /// <summary>
        /// Timer subscription; replaced by each StartAsync, disposed by StopAsync and Dispose.
        /// </summary>
        private IDisposable _scheduleTimer;
        #endregion

        public SelfUpdateService(SelfUpdateContext selfUpdateContext, ILogHandler logHandler, IRoleOptionProvider roleOptionProvider, IUpdateInfoChecker updateInfoChecker,
            GameInfo gameInfo, ISchedulingService schedulingService, IProgressContextManager progressContextManager, IGamePlayMonitor gamePlayMonitor)
            : base(selfUpdateContext, logHandler, roleOptionProvider, updateInfoChecker, gameInfo)
        {
            _schedulingService = schedulingService;
            _progressContextManager = progressContextManager;
            _gamePlayMonitor = gamePlayMonitor;
        }

        /// <summary>
        /// The first check looks for a major update, then a minor one, and starts the service that
        /// fits; later the self-update timer checks for a minor update alone, while no game is played.
        /// </summary>
        public async Task<IPurpleUpdateService> StartAsync()
        {
            // When no major update exists, StartServiceAsync checks for a minor one, so the result
            // is null when neither is needed.
            var service = await StartServiceAsync(await HasMajorUpdateAsync().ConfigureAwait(false)).ConfigureAwait(false);
            // A second StartAsync replaces the subscription rather than adding one.
            _scheduleTimer?.Dispose();
            // FromAsync starts a check only when Concat subscribes to it, so checks run one after
            // another; a tick arriving during a check waits its turn.
            _scheduleTimer = Observable.FromEventPattern(h => _schedulingService.OccurredSelfUpdateTimer += h, h => _schedulingService.OccurredSelfUpdateTimer -= h)
                                       .Where(_ => !_gamePlayMonitor.IsAnyPlayingGame && PurpleUpdateService?.IsUpdating != true)
                                       .Select(_ => Observable.FromAsync(() => StartServiceAsync(false)))
                                       .Concat()
                                       .Subscribe();
            return service;
        }

        public async Task StopAsync()
        {
            _scheduleTimer?.Dispose();
            _scheduleTimer = null;
            // Before the first start there is no service to stop.
            if (PurpleUpdateService != null)
            {
                await PurpleUpdateService.StopAsync().ConfigureAwait(false);
            }
        }

        public void Dispose()
        {
            _scheduleTimer?.Dispose();
            (PurpleUpdateService as IDisposable)?.Dispose();
        }

        private async Task<IPurpleUpdateService> StartServiceAsync(bool isMajor)
        {
            // The major path skips the minor check and always starts its service.
            if (!isMajor && !await NeedsUpdateAsync().ConfigureAwait(false))
            {
                return null;
            }

            // IoC may hand back the instance already held; then hooks and Init are not repeated.
            IPurpleUpdateService service = isMajor ? (IPurpleUpdateService)IoC.Resolve<PurpleMajorUpdateService>() : IoC.Resolve<PurpleMinorUpdateService>();
            if (PurpleUpdateService != service)
            {
                if (PurpleUpdateService != null)
                {
                    // Unhooking the replaced service keeps its status events from reaching the
                    // contexts.
                    PurpleUpdateService.CurrentStatusChanged -= OnCurrentStatusChanged;
                }

                service.CurrentStatusChanged += OnCurrentStatusChanged;
                PurpleUpdateService = service;
                service.Init(GameInfo);
            }

            await service.StartAsync().ConfigureAwait(false);
            return service;
        }

        /// <summary>
        /// Every game's status context follows the self-update's status.
        /// </summary>
        private void OnCurrentStatusChanged(object sender, SelfUpdateEventArgs e)
        {
            // Takes the contexts as they are when the event fires.
            foreach (var updateStatusContext in _progressContextManager.GetAll())
            {
                updateStatusContext.SelfUpdateStatus = e.Status;
            }
        }
    }
}
