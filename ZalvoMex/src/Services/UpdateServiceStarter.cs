/*
 * Starts and stops, as one unit, the services that keep the launcher and its games up to date:
 * self-update, scheduling timers, module updates, reserved installs, game requests, the play
 * manager, the status refresh and the update center. StartServicesAsync and StopServicesAsync only
 * change state under a lock. They launch StartAsync or StopAsync in the background and return task
 * completion sources that those methods complete. A stop cancels the start's token and waits for
 * the start to settle before stopping the services, all within three seconds. Dispose cancels a
 * running start and refuses any later start.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.Modules;
using Formula.Services.Log.Handlers;
using JetBrains.Annotations;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Models;
using ZalvoMex.Services.SignIn;
using ReactiveUI;
using static Formula.Core.Extensions.TaskExtensions;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 런처 업데이트 서비스를 시작하는 Class
    /// </summary>
    public class UpdateServiceStarter : IDisposable
    {
        private readonly GameAutoService _gameAutoService;

        private readonly IGameRequestService _gameRequestService;

        private readonly IGamePlayManager _gamePlayManager;

        private readonly IGameStatusRefreshService _gameStatusRefreshService;

        private readonly object _lock;

        private readonly ILogHandler _logHandler;

        private readonly IModuleService _moduleService;

        private readonly IModuleStateHandler _moduleStateHandler;

        private readonly ModuleUpdateHandlerManager _moduleUpdateHandlerManager;

        private readonly ISchedulingService _schedulingService;

        private readonly SelfUpdateContext _selfUpdateContext;

        private readonly ISelfUpdateService _selfUpdateService;

        private readonly IUpdateCenterTaskHandler _updateCenterTaskHandler;

        private bool _disposed;

        /// <summary>
        /// Set by the first start and never cleared. Together with a completed stop task, it lets
        /// the next start run.
        /// </summary>
        private bool _isStarted;

        /// <summary>
        /// Subscription to the major update's status, made in StartAsync and disposed both by the
        /// stop and by Dispose.
        /// </summary>
        private IDisposable _purpleMajorUpdateDisposable;

        /// <summary>
        /// Created anew for each start. A stop or Dispose cancels it, which ends that start's
        /// remaining steps and its module-update subscription.
        /// </summary>
        private CancellationTokenSource _startCancellationSource;

        /// <summary>
        /// Result of the current start: true when every step ran, false on any exception, including
        /// cancellation.
        /// </summary>
        private TaskCompletionSource<bool> _startTaskCompletionSource;

        /// <summary>
        /// Null while no stop has been asked since the last start, and completed once a stop
        /// finishes.
        /// </summary>
        private TaskCompletionSource<bool> _stopTaskCompletionSource;

        [SuppressMessage("ReSharper", "LocalizableElement")]
        private const int WaitStopServiceTimeout = 3;

        public UpdateServiceStarter(GameAutoService gameAutoService, IGameRequestService gameRequestService, IGamePlayManager gamePlayManager,
                                    IGameStatusRefreshService gameStatusRefreshService, ILogHandler logHandler, IModuleService moduleService,
                                    IModuleStateHandler moduleStateHandler, ModuleUpdateHandlerManager moduleUpdateHandlerManager, ISchedulingService schedulingService, SelfUpdateContext selfUpdateContext,
                                    ISelfUpdateService selfUpdateService, IUpdateCenterTaskHandler updateCenterTaskHandler)
        {
            _gameAutoService = gameAutoService;
            _gameRequestService = gameRequestService;
            _gamePlayManager = gamePlayManager;
            _gameStatusRefreshService = gameStatusRefreshService;
            _lock = new object();
            _logHandler = logHandler;
            _moduleService = moduleService;
            _moduleStateHandler = moduleStateHandler;
            _moduleUpdateHandlerManager = moduleUpdateHandlerManager;
            _schedulingService = schedulingService;
            _selfUpdateContext = selfUpdateContext;
            _selfUpdateService = selfUpdateService;
            _updateCenterTaskHandler = updateCenterTaskHandler;
        }

        /// <summary>
        /// Starts the launcher's self-update, the module updates, the game services, the scheduling
        /// timers and the update center, once until they are stopped; a later call gets that start's
        /// result. Once stopped (the main shell's logout), the next main shell's start runs anew.
        /// </summary>
        public Task<bool> StartServicesAsync()
        {
            lock (_lock)
            {
                // && binds before ||. A first call runs the start. A second call before any stop
                // gets the first call's task, as does a call while a stop is still running. After
                // a stop completes, a new start runs. Once disposed, the old task is returned, or
                // false when there was none.
                if (_isStarted && _stopTaskCompletionSource?.Task.IsCompleted != true || _disposed)
                {
                    return _startTaskCompletionSource?.Task ?? Task.FromResult(false);
                }

                _isStarted = true;
                // Clearing the stop lets a later StopServicesAsync stop this new start.
                _stopTaskCompletionSource = null;
                _startCancellationSource = new CancellationTokenSource();
                // RunContinuationsAsynchronously keeps awaiting callers' continuations off the
                // thread that sets the result.
                _startTaskCompletionSource = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            }

            // Not awaited; callers observe the start only through the completion source.
            _ = StartAsync(_startCancellationSource.Token);
            return _startTaskCompletionSource.Task;
        }

        /// <summary>
        /// Ends a start in progress and stops what it started, once a start, waiting at most
        /// <see cref="WaitStopServiceTimeout"/> seconds.
        /// </summary>
        public Task<bool> StopServicesAsync()
        {
            lock (_lock)
            {
                // When nothing has started, false is returned. When a stop was already asked for,
                // that stop's task is returned.
                if (!_isStarted || _stopTaskCompletionSource != null)
                {
                    return _stopTaskCompletionSource?.Task ?? Task.FromResult(false);
                }

                _stopTaskCompletionSource = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Cancelled inside the lock, so the running start ends at its next cancellation
                // check.
                _startCancellationSource.Cancel();
            }

            _ = StopAsync();
            return _stopTaskCompletionSource.Task;
        }

        public void Dispose()
        {
            lock (_lock)
            {
                if (_disposed)
                {
                    return;
                }

                _disposed = true;
                // Only the start's token is cancelled here; services already started are not
                // stopped by Dispose.
                _startCancellationSource?.Cancel();
            }

            _purpleMajorUpdateDisposable?.Dispose();
        }

        private async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                // While the launcher's major update runs, the modules are not updated.
                _purpleMajorUpdateDisposable = _selfUpdateContext.PurpleMajorUpdateContext.WhenAnyValue(x => x.SelfUpdateStatus).Subscribe(status =>
                {
                    // Every module's disabled status follows the major update. Any major status
                    // other than None is passed on; otherwise the minor update's status is.
                    foreach (var modulePod in ModuleService.AllModulePods)
                    {
                        _moduleStateHandler.ModuleDisabledStatusChanged(modulePod, status != SelfUpdateStatus.None ? status : _selfUpdateContext.MinorSelfUpdateStatus);
                    }
                });
                // The timers repeat the status refresh and the self-update check, and raise the maintenance
                // check, even when a first check below fails.
                _schedulingService.StartTimer();
                // Returns the update service in use. A null result, or a type other than Minor,
                // means the module updates do not wait for a minor update.
                var purpleUpdateService = await _selfUpdateService.StartAsync().ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();

                // Modules are initialized before the gate below can start their updates. Gate
                // example: during a minor self-update, a minor status of Updating keeps the gate
                // closed. Once the minor status is Error or a later status and the major one is
                // not Updating, the updates start, once per start.
                _moduleService.Initialize();
                // The modules update once the launcher's own update has ended: the minor one's job is
                // only queued (its end: Error, Canceled, Finished or Skip), the major one runs in the agent.
                _selfUpdateContext.WhenAnyValue(x => x.MinorSelfUpdateStatus, x => x.PurpleMajorUpdateContext.SelfUpdateStatus,
                                       (minor, major) => (purpleUpdateService?.SelfUpdateType != SelfUpdateType.Minor || minor >= SelfUpdateStatus.Error) && major != SelfUpdateStatus.Updating)
                                  .Where(ended => ended).Take(1)
                                  .Subscribe(_ => StartModulesAutoUpdate(cancellationToken), cancellationToken);

                // A stop takes effect between the awaited steps. Only the status refresh receives
                // the token itself.
                await _gameAutoService.InstallReservedGamesAsync().ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();
                _gameRequestService.Start();
                await _gamePlayManager.StartAsync().ConfigureAwait(false);
                await _gameStatusRefreshService.RefreshGameStatusAllAsync(cancellationToken).ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();

                // The update center is enabled only after every earlier step has succeeded.
                _updateCenterTaskHandler.IsEnabled = true;
                _startTaskCompletionSource.TrySetResult(true);
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[UpdateServiceStarter] start: {e.Message}");
                // Cancellation also lands here, as OperationCanceledException, so a stopped start
                // reports false.
                _startTaskCompletionSource.TrySetResult(false);
            }
        }

        /// <summary>
        /// The modules' automatic update; the overlay agent runs on its own once its update has succeeded, with
        /// the context's auto-run option (in the background), and its proxy connects to it.
        /// </summary>
        private void StartModulesAutoUpdate(CancellationToken cancellationToken)
        {
            foreach (var modulePod in ModuleService.AllModulePods)
            {
                _moduleStateHandler.AutoUpdateStarted(modulePod, modulePod == ModulePods.PurpleOn);
            }

            // Not awaited. Each module's end is reported through the handler, and the start's
            // token is passed through to the update.
            _moduleService.StartUpdateAllAsync(completeHandler: result =>
            {
                _moduleStateHandler.AutoUpdateCompleted(result.Pod);
                // PurpleOn is the only pod flagged when the auto-update starts, and the only one
                // run after a successful update.
                if (result.IsSucceeded && result.Pod == ModulePods.PurpleOn)
                {
                    _ = _moduleService.ExecuteAsync(result.Pod, new ModuleExecuteContext(_moduleService.GetModuleServiceContext(result.Pod).AutoRunOption, true));
                }
            }, cancellationToken: cancellationToken);
        }

        private async Task StopAsync()
        {
            try
            {
                // Anything thrown, including by the timeout wrapper, ends in the catch and reports
                // false.
                await StopServicesCoreAsync().WithTimeout(TimeSpan.FromSeconds(WaitStopServiceTimeout)).ConfigureAwait(false);
                _stopTaskCompletionSource.TrySetResult(true);
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[UpdateServiceStarter] stop: {e.Message}");
                _stopTaskCompletionSource.TrySetResult(false);
            }
        }

        private async Task StopServicesCoreAsync()
        {
            // Waiting for the start first means no start step runs while services are being
            // stopped. The start's result is not checked, so a failed start is stopped as well.
            await _startTaskCompletionSource.Task.ConfigureAwait(false);
            // Ends the module-disabled updates; Dispose may dispose this subscription again later.
            _purpleMajorUpdateDisposable?.Dispose();
            _gameRequestService.Stop();
            _schedulingService.StopTimer();
            // Only modules whose status is Updating have their update stopped. These stops run in
            // parallel with the self-update, play manager and update center stops.
            await Task.WhenAll(ModuleService.AllModulePods.Where(x => _moduleService.GetModuleServiceContext(x)?.ServiceStatus == ModuleServiceStatus.Updating)
                                                          .Select(x => _moduleUpdateHandlerManager.Get(x).StopUpdateAsync(x))
                                                          .Concat(new[] { _selfUpdateService.StopAsync(), _gamePlayManager.StopAsync(), _updateCenterTaskHandler.StopUpdateCenterTaskAsync() }))
                      .ConfigureAwait(false);
        }
    }
}
