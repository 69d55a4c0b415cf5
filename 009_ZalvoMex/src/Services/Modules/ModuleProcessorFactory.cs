using System;
using Autofac;
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Handlers;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.PurpleOn;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Creates module updaters and executors, resolving their services only when needed.
    /// </summary>
    public class ModuleProcessorFactory
    {
        private readonly Lazy<ILogHandler> _lazyLogHandler;
        /// <summary>
        /// Each service is lazy, so modules that are never used do not build their dependencies.
        /// </summary>
        private readonly Lazy<IPurpleBoxService> _lazyPurpleBoxService;
        private readonly Lazy<Services.PurpleOn.IPurpleOnService> _lazyPurpleOnService;
        private readonly Lazy<IPurpleZoneAgentService> _lazyPurpleZoneAgentService;
    }
}
