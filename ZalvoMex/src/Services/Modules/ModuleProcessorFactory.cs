/*
 * Builds module updaters and executors. Every updater is a ModuleUpdater that works through the
 * PurpleZone agent in the config's Directory, or in its GameId when Directory is null, under the
 * application's base directory. Executors are chosen by pod: PurpleBox and PurpleOn get their own,
 * and every other pod gets the default, which runs nothing. Services are passed on as lazy values,
 * so none is resolved here.
 */
using System;
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Handlers;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.PurpleOn;
using System.IO;

namespace ZalvoMex.Services.Modules
{
    public class ModuleProcessorFactory
    {
        private readonly Lazy<ILogHandler> _lazyLogHandler;
        private readonly Lazy<IPurpleBoxService> _lazyPurpleBoxService;
        private readonly Lazy<Services.PurpleOn.IPurpleOnService> _lazyPurpleOnService;
        private readonly Lazy<IPurpleZoneAgentService> _lazyPurpleZoneAgentService;

        public ModuleProcessorFactory(Lazy<ILogHandler> lazyLogHandler, Lazy<IPurpleBoxService> lazyPurpleBoxService,
                                      Lazy<Services.PurpleOn.IPurpleOnService> lazyPurpleOnService, Lazy<IPurpleZoneAgentService> lazyPurpleZoneAgentService)
        {
            _lazyLogHandler = lazyLogHandler;
            _lazyPurpleBoxService = lazyPurpleBoxService;
            _lazyPurpleOnService = lazyPurpleOnService;
            _lazyPurpleZoneAgentService = lazyPurpleZoneAgentService;
        }

        /// <summary>
        /// Every module is updated by the agent, in its folder under the launcher's.
        /// </summary>
        public IModuleUpdater CreateModuleUpdater(IModuleConfig moduleConfig) =>
            new ModuleUpdater(moduleConfig, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, moduleConfig.Directory ?? moduleConfig.GameId),
                              _lazyLogHandler, _lazyPurpleZoneAgentService);

        /// <summary>
        /// PurpleBox needs both the agent, for exit and the run check, and the PurpleBox service,
        /// for the run itself.
        /// </summary>
        public IModuleExecutor CreateModuleExecutor(ModulePods modulePod)
        {
            switch (modulePod)
            {
                case ModulePods.PurpleBox:
                    return new PurpleBoxExecutor(modulePod, _lazyLogHandler, _lazyPurpleZoneAgentService, _lazyPurpleBoxService);
                case ModulePods.PurpleOn:
                    return new PurpleOnExecutor(modulePod, _lazyLogHandler, _lazyPurpleOnService);
                default:
                    // Any other pod gets an executor that refuses to run.
                    return new ModuleExecutor(modulePod, _lazyLogHandler);
            }
        }
    }
}
