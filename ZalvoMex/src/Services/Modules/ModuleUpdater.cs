/*
 * Updates one module's folder through the PurpleZone agent and reports the course of the update as
 * status events. StartUpdateAsync claims the single busy slot, subscribes once to the agent's
 * disconnect, reports Updating at 0, and hands the agent callbacks for progress, finish, stop and
 * error. Every ending goes through Finish, which frees the slot and logs any message. Every report
 * goes through Notify, which chains the events so listeners get them in order.
 */
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Updaters;
using Formula.Updaters.Data;
using ZalvoMex.Events;
using ZalvoMex.Helpers;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Formula.Updaters.Events;
using System.Threading;
using Formula.Agents.Models;

namespace ZalvoMex.Services.Modules
{
    public class ModuleUpdater : IModuleUpdater
    {
        private readonly IModuleConfig _moduleConfig;
        private readonly string _installPath;

        /// <summary>
        /// Guards the busy and error flags, which the start and the agent's callbacks share.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Guards only the notification chain.
        /// </summary>
        private readonly object _notifyLock = new object();

        private readonly Lazy<ILogHandler> _lazyLogHandler;
        private readonly Lazy<IPurpleZoneAgentService> _lazyPurpleZoneAgentService;

        /// <summary>
        /// 0 until the first start subscribes to the agent's disconnect; Interlocked keeps that to
        /// a single handler however many starts run.
        /// </summary>
        private int _agentDisconnectedSubscribed;
        /// <summary>
        /// Set when a failure ended the run, so a later Finish is ignored.
        /// </summary>
        private bool _errorHandled;
        private bool _isBusy = false;
        /// <summary>
        /// The tail of the event chain; each Notify appends to it.
        /// </summary>
        private Task _notifyTask;
        /// <summary>
        /// Stamped on every event of the run.
        /// </summary>
        private UpdateMode _updateMode;

        private EventHandler<ModuleUpdateEventArgs> _moduleUpdateStatusChanged;

        public ModuleUpdater(IModuleConfig moduleConfig, string installPath, Lazy<ILogHandler> lazyLogHandler, Lazy<IPurpleZoneAgentService> lazyPurpleZoneAgentService)
        {
            _moduleConfig = moduleConfig;
            _installPath = installPath;
            _lazyLogHandler = lazyLogHandler;
            _lazyPurpleZoneAgentService = lazyPurpleZoneAgentService;
        }

        public ModulePods ModulePod => _moduleConfig.ModulePod;

        public string GameId => _moduleConfig.GameId;

        public event EventHandler<ModuleUpdateEventArgs> ModuleUpdateStatusChanged
        {
            add => _moduleUpdateStatusChanged += value;
            remove => _moduleUpdateStatusChanged -= value;
        }

        /// <summary>
        /// The agent is asked by target folder.
        /// </summary>
        public Task<bool> CheckUpdatingAsync() => _lazyPurpleZoneAgentService.Value.CheckUpdatingAsync(new UpdateRequestParameter { TargetDirectory = _installPath });

        /// <summary>
        /// The agent updates the module's folder; its progress and end come back as status
        /// changes. One update runs at a time.
        /// </summary>
        public async Task<bool> StartUpdateAsync(UpdateMode updateMode)
        {
            lock (_lock)
            {
                // A second start during a run returns false without touching the agent.
                if (_isBusy)
                    return false;
                _isBusy = true;
                _errorHandled = false;
                _updateMode = updateMode;
            }

            var agentService = _lazyPurpleZoneAgentService.Value;
            // The handler stays for the updater's lifetime; Finish's busy check drops a disconnect
            // that comes while no update runs.
            if (Interlocked.Exchange(ref _agentDisconnectedSubscribed, 1) == 0)
                agentService.Disconnected += (sender, e) => Finish(ModuleServiceStatus.FailedUpdate, "agent disconnected");

            // Reported before the agent is asked, so listeners see Updating even if the start then
            // fails.
            Notify(ModuleServiceStatus.Updating, "0");
            // Progress is sent as a whole percentage string: 30 of 120 gives "25", and a zero
            // total gives "0".
            var result = await agentService.StartUpdateAsync(new UpdateStartRequestParameter
            {
                CompanyId = _moduleConfig.CompanyId,
                Address = _moduleConfig.Address,
                GameId = GameId,
                TargetDirectory = _installPath,
                SelectedFolders = string.Empty,
                Tag = GameId,
                Progress = (updated, total) => Notify(ModuleServiceStatus.Updating, (total == 0 ? 0 : updated * 100 / total).ToString()),
                Finished = () => Finish(ModuleServiceStatus.CompletedUpdate, null),
                Stopped = () => Finish(ModuleServiceStatus.CanceledUpdate, null),
                Error = (code, message) => Finish(ModuleServiceStatus.FailedUpdate, $"{code} {message}")
            });
            // A refused start ends the run as a failure, which frees the slot for the next start.
            if (!result.IsSuccess)
                Finish(ModuleServiceStatus.FailedUpdate, "not started");
            return result.IsSuccess;
        }

        public async Task<bool> StopUpdateAsync() =>
            (await _lazyPurpleZoneAgentService.Value.StopUpdateAsync(new UpdateRequestParameter { TargetDirectory = _installPath })).IsSuccess;

        /// <summary>
        /// Ends the running update once with its last status.
        /// </summary>
        private void Finish(ModuleServiceStatus status, string message)
        {
            lock (_lock)
            {
                // Only the first ending of a busy run counts. A stop or finish after an error, or
                // any ending while no run is busy, is ignored.
                if (!_isBusy || _errorHandled)
                    return;
                _isBusy = false;
                _errorHandled = status == ModuleServiceStatus.FailedUpdate;
            }

            // Endings without a message are not logged.
            if (message != null)
                _lazyLogHandler.Value.WriteError($"[ModuleUpdater] {ModulePod}: {message}");
            Notify(status, message);
        }

        /// <summary>
        /// Status changes reach the listeners one after another, in the order they came.
        /// </summary>
        private void Notify(ModuleServiceStatus status, string message)
        {
            var args = new ModuleUpdateEventArgs(ModulePod, status, _updateMode, message);
            lock (_notifyLock)
            {
                // Each handler runs after the previous one. The args are built before the lock,
                // and the handler list is read when the continuation runs, not when it is queued.
                _notifyTask = (_notifyTask ?? Task.CompletedTask).ContinueWith(_ => _moduleUpdateStatusChanged?.Invoke(this, args));
            }
        }
    }
}
