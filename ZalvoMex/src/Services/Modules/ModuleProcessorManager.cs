/*
 * Looks up per-pod module updaters and executors in two keyed managers and empties both on Clear.
 * A missing updater is logged as an error and returned as null, which ModuleChecker treats as not
 * updating. An executor is returned as the manager gives it, without a log.
 */
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using System;
using Formula.Updaters;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Modules
{
    public class ModuleProcessorManager: IModuleProcessorManager
    {
        private readonly Lazy<ILogHandler> _lazyLogHandler;
        private readonly IExtendedManager<ModulePods, IModuleExecutor> _moduleExecutorManager;
        private readonly IExtendedManager<ModulePods, IModuleUpdater> _moduleUpdaterManager;

        public ModuleProcessorManager(Lazy<ILogHandler> lazyLogHandler, IExtendedManager<ModulePods, IModuleExecutor> moduleExecutorManager,
                                      IExtendedManager<ModulePods, IModuleUpdater> moduleUpdaterManager)
        {
            _lazyLogHandler = lazyLogHandler;
            _moduleExecutorManager = moduleExecutorManager;
            _moduleUpdaterManager = moduleUpdaterManager;
        }

        /// <summary>
        /// Null for a module the configuration does not name.
        /// </summary>
        public IModuleUpdater GetModuleUpdater(ModulePods modulePod)
        {
            var updater = _moduleUpdaterManager.Get(modulePod);
            if (updater == null)
                _lazyLogHandler.Value.WriteError($"[ModuleProcessorManager] no updater for {modulePod}");
            return updater;
        }

        public IModuleExecutor GetModuleExecutor(ModulePods modulePod) => _moduleExecutorManager.Get(modulePod);

        public void Clear()
        {
            // Updaters are emptied before executors.
            _moduleUpdaterManager.RemoveAll();
            _moduleExecutorManager.RemoveAll();
        }
    }
}
