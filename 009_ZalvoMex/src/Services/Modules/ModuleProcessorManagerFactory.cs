using System;
using System.IO.Compression;
using Formula.Data.Game;
using Formula.Data.Modules;
using Formula.Services.Log.Handlers;
using Formula.Updaters;
using Formula.Updaters.Models;
using ZalvoMex.Managers;
using ZalvoMex.Networks;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules.Processers;
using ZalvoMex.Services.Modules.Processers.Models;
using ZalvoMex.Services.PurpleOn;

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
    }
}
