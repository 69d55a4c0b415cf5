/*
 * Builds a module service context from a module configuration, taking its module and game id and
 * logging both at debug level; the log handler is resolved on the first Create.
 */
using System;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Data.Modules;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Builds module service contexts that share a lazy log handler.
    /// </summary>
    public class ModuleServiceContextFactory
    {
        private readonly Lazy<ILogHandler> _lazyLogHandler;

        public ModuleServiceContextFactory(Lazy<ILogHandler> lazyLogHandler)
        {
            _lazyLogHandler = lazyLogHandler;
        }

        public IModuleServiceContext Create(IModuleConfig moduleConfig)
        {
            _lazyLogHandler.Value.Debug($"[ModuleServiceContextFactory] {moduleConfig.ModulePod} ({moduleConfig.GameId})");
            // Each call returns a new context.
            return new ModuleServiceContext(moduleConfig.ModulePod, moduleConfig.GameId);
        }
    }
}
