/*
 * Builds one module processor manager per call from a set of module configurations. A single
 * processor factory gets the log handler and the three Lazy services, and two keyed managers share
 * it: one makes executors and the other makes updaters. The manager is then registered with the
 * reload handler, which clears it on reload.
 */
using System;
using System.IO.Compression;
using Formula.Data.Game;
using Formula.Data.Modules;
using Formula.Services.Log.Handlers;
using Formula.Updaters;
using ZalvoMex.Managers;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;
using System.Collections.Generic;
using System.Linq;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// The agent, box and PurpleOn services are Lazy and built only on first Value read. The log
    /// and reload handlers are needed up front.
    /// </summary>
    public class ModuleProcessorManagerFactory
    {
        private readonly ILogHandler _logHandler;
        private readonly Lazy<IPurpleZoneAgentService> _lazyPurpleZoneAgentService;
        private readonly Lazy<IPurpleBoxService> _lazyPurpleBoxService;
        private readonly Lazy<IPurpleOnService> _lazyPurpleOnService;
        private readonly IManagerReloadHandler _managerReloadHandler;

        public ModuleProcessorManagerFactory(ILogHandler logHandler, Lazy<IPurpleZoneAgentService> lazyPurpleZoneAgentService, Lazy<IPurpleBoxService> lazyPurpleBoxService,
                                             Lazy<IPurpleOnService> lazyPurpleOnService, IManagerReloadHandler managerReloadHandler)
        {
            _logHandler = logHandler;
            _lazyPurpleZoneAgentService = lazyPurpleZoneAgentService;
            _lazyPurpleBoxService = lazyPurpleBoxService;
            _lazyPurpleOnService = lazyPurpleOnService;
            _managerReloadHandler = managerReloadHandler;
        }

        /// <summary>
        /// A manager that makes each module's updater (from its configuration) and executor at
        /// first ask; a reload drops them.
        /// </summary>
        public IModuleProcessorManager Create(IEnumerable<IModuleConfig> moduleConfigs)
        {
            // ToDictionary copies the configurations once, so later changes to the caller's
            // sequence have no effect. Two configurations with the same ModulePod make it throw
            // ArgumentException, and a null pod throws ArgumentNullException.
            var configs = moduleConfigs.ToDictionary(x => x.ModulePod);
            // The log handler is already held, so this Lazy only returns that same instance; it
            // exists to match the Lazy parameter that the processor factory and manager take.
            var lazyLogHandler = new Lazy<ILogHandler>(() => _logHandler);
            var processorFactory = new ModuleProcessorFactory(lazyLogHandler, _lazyPurpleBoxService, _lazyPurpleOnService, _lazyPurpleZoneAgentService);
            // Only the updater side looks up configurations. For example, with configs for pods A
            // and B, asking for pod C yields null instead of throwing.
            var manager = new ModuleProcessorManager(lazyLogHandler,
                new ExtendedManager<ModulePods, IModuleExecutor>(processorFactory.CreateModuleExecutor),
                new ExtendedManager<ModulePods, IModuleUpdater>(pod => configs.TryGetValue(pod, out var config) ? processorFactory.CreateModuleUpdater(config) : null));
            // Every call registers its own initializer, so every manager made here stays
            // referenced by the handler and is cleared on each reload.
            _managerReloadHandler.Add(new ManagerInitializer<IModuleProcessorManager>(manager, x => x.Clear()));
            return manager;
        }
    }
}
