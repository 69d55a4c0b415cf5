/*
 * Passes module run, exit and update requests to the executor or updater that the processor
 * manager keeps for each module, and logs each outcome at debug level. StartUpdateAsync also hooks
 * the caller's handler to the updater's status events for the length of one update.
 */
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.SelfUpdate;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Forwards module calls to the processor manager and logs each result.
    /// </summary>
    public class ModuleController : IModuleController
    {
        private readonly ILogHandler _logHandler;
        private readonly IModuleProcessorManager _moduleProcessorManager;

        public ModuleController(ILogHandler logHandler, IModuleProcessorManager moduleProcessorManager)
        {
            _logHandler = logHandler;
            _moduleProcessorManager = moduleProcessorManager;
        }

        public async Task<bool> ExecuteAsync(ModulePods modulePod, ModuleExecuteContext moduleExecuteContext)
        {
            var executed = await _moduleProcessorManager.GetModuleExecutor(modulePod).ExecuteAsync(moduleExecuteContext);
            _logHandler.Debug($"[ModuleController] execute {modulePod}: {executed}");
            return executed;
        }

        public async Task<bool> ExitAsync(ModulePods modulePod)
        {
            var exited = await _moduleProcessorManager.GetModuleExecutor(modulePod).ExitAsync();
            _logHandler.Debug($"[ModuleController] exit {modulePod}: {exited}");
            return exited;
        }

        /// <summary>
        /// The handler hears the update's status changes until its last one.
        /// </summary>
        public async Task<ModuleUpdateStartResult> StartUpdateAsync(ModulePods modulePod, UpdateMode updateMode, Action<ModuleUpdateEventArgs> eventHandler)
        {
            var updater = _moduleProcessorManager.GetModuleUpdater(modulePod);
            // GetModuleUpdater has already logged the missing updater; the result reports a start
            // that did not happen.
            if (updater == null)
                return new ModuleUpdateStartResult(modulePod, false);

            // Declared before it is assigned so the lambda can refer to itself to unsubscribe.
            EventHandler<ModuleUpdateEventArgs> handler = null;
            handler = (sender, e) =>
            {
                // The first status other than Updating is the update's last, so the handler
                // detaches itself and still passes that status on.
                if (e.Status != ModuleServiceStatus.Updating)
                    updater.ModuleUpdateStatusChanged -= handler;
                eventHandler(e);
            };
            // Subscribed before the start, because ModuleUpdater sends Updating, and FailedUpdate
            // on a refused start, through these events. They are raised on pool threads and may
            // arrive after this method returns.
            updater.ModuleUpdateStatusChanged += handler;
            var started = await updater.StartUpdateAsync(updateMode);
            _logHandler.Debug($"[ModuleController] update {modulePod}: {started}");
            return new ModuleUpdateStartResult(modulePod, started);
        }

        public async Task<bool> StopUpdateAsync(ModulePods modulePod)
        {
            var updater = _moduleProcessorManager.GetModuleUpdater(modulePod);
            // No updater counts as not stopped, and is still logged.
            var stopped = updater != null && await updater.StopUpdateAsync();
            _logHandler.Debug($"[ModuleController] stop update {modulePod}: {stopped}");
            return stopped;
        }
    }
}
