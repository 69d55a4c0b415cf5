using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Autofac;
using System;
using Formula.Updaters;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Keeps one updater and one executor per ModulePods value.
    /// </summary>
    public class ModuleProcessorManager: IModuleProcessorManager
    {
        private readonly Lazy<ILogHandler> _lazyLogHandler;
        /// <summary>
        /// Keyed by module, so each module shares a single instance.
        /// </summary>
        private readonly IExtendedManager<ModulePods, IModuleExecutor> _moduleExecutorManager;
        private readonly IExtendedManager<ModulePods, IModuleUpdater> _moduleUpdaterManager;
    }
}
