using System;
using Formula.Data.Modules;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Base executor for one module.
    /// </summary>
    public class ModuleExecutor : IModuleExecutor
    {
        /// <summary>
        /// Lazy, so creating an executor does not resolve the log handler.
        /// </summary>
        private readonly Lazy<ILogHandler> _lazyLogHandler;
        private readonly ModulePods _modulePod;
    }
}
